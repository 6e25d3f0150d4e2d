/*
 * Runs a Unity store scene in which the player refills stocked sweets with saved coins. When
 * GameManager raises playStoreScene, Update switches to this script's camera and startGame drives
 * the bus across the street view. The showInsideView coroutine then swaps in the shop interior,
 * animates the salesman in and opens the store dialog, where setInfo shows each item's missing
 * count and caches a refill price for each of the five groups. Each refill method checks its
 * cached price against the coinsEarned balance in PlayerPrefs. On success it spends the coins,
 * saves every item in the group back to five and shows a success dialog; otherwise it shows a
 * failure dialog. moveToGamePlay restores the street view, resets the bus, sets pauseStoreScene
 * and hands the camera back.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// Candy store script
/// </summary>
public class CandyStore : MonoBehaviour
{

    /// <summary>
    /// myCam is this scene's camera and otherCam the one it replaces; Update and moveToGamePlay
    /// always switch them as a pair, so only one of them is active after either runs.
    /// </summary>
    public GameObject myCam;
    public GameObject otherCam;
    /// <summary>
    /// bg, shopsBg and bus make up the street view and are toggled by renderer, while birds and
    /// clouds are toggled as whole objects; all five are hidden together when the interior opens
    /// and shown together when leaving.
    /// </summary>
    public GameObject bg;
    public GameObject shopsBg;
    /// <summary>
    /// sceneObj holds the shop interior; Start deactivates it and only showInsideView turns it on,
    /// after the bus ride.
    /// </summary>
    public GameObject sceneObj;
    public GameObject clouds;
    public GameObject bus;
    public GameObject birds;
    /// <summary>
    /// saleMan is hidden by renderer in startGame and shown and animated into place in
    /// showInsideView.
    /// </summary>
    public GameObject saleMan;
    public GameObject storeDialog;
    /// <summary>
    /// purchaseDialog shows the result of every refill attempt; its sprite and the text of the
    /// object named info are swapped for success or failure.
    /// </summary>
    public GameObject purchaseDialog;
    /// <summary>
    /// Cached refill prices per group, each the missing item count times the unit price (10 for
    /// candy and chocolate, 15 for lollipops, 5 for jelly and gummy). Zero means nothing is
    /// missing, and that group's refill method then does nothing.
    /// </summary>
    private int candyTotal;
    private int chocoTotal;
    private int lollyPopTotal;
    private int gummyTotal;
    private int jellyTotal;
    /// <summary>
    /// Set by a successful refill and cleared only by ClosePurchaseDialog; while true, every refill
    /// method returns without acting.
    /// </summary>
    private bool isDialog;

    void Start()
    {
        // Birds2 and Cloud2 are looked up by name and slide linearly to x 13.22 on a loop, so they
        // keep drifting across the view; the bird pass takes 5.5 seconds and the cloud pass 15.5.
        iTween.MoveTo(GameObject.Find("Birds2"), iTween.Hash("x", 13.22f, "time", 5.5f, "easetype", iTween.EaseType.linear, "looptype", iTween.LoopType.loop));
        iTween.MoveTo(GameObject.Find("Cloud2"), iTween.Hash("x", 13.22f, "time", 15.5f, "easetype", iTween.EaseType.linear, "looptype", iTween.LoopType.loop));
        // The interior stays hidden until showInsideView enables it once the bus has arrived.
        sceneObj.SetActive(false);
    }
    /// <summary>
    /// Sets the total and number of items left
    /// </summary>
    void setInfo()
    {
        //candy items
        int item1 = PlayerPrefs.GetInt("candy1");
        // Each saved count is the stock of one item, with five as full, so 5 minus it is the
        // number missing. PlayerPrefs.GetInt returns 0 for a key never saved, so an untouched item
        // shows 5 missing. Example: candy1 saved as 3 gives 2 and the text "2 X 10".
        item1 = 5 - item1;
        GameObject.Find("Candy1Info").GetComponent<tk2dTextMesh>().text = "" + item1 + " X 10";
        int item2 = PlayerPrefs.GetInt("candy2");
        item2 = 5 - item2;
        GameObject.Find("Candy2Info").GetComponent<tk2dTextMesh>().text = "" + item2 + " X 10";
        int item3 = PlayerPrefs.GetInt("candy3");
        item3 = 5 - item3;
        GameObject.Find("Candy3Info").GetComponent<tk2dTextMesh>().text = "" + item3 + " X 10";
        int item4 = PlayerPrefs.GetInt("candy4");
        item4 = 5 - item4;
        GameObject.Find("Candy4Info").GetComponent<tk2dTextMesh>().text = "" + item4 + " X 10";
        int item5 = PlayerPrefs.GetInt("candy5");
        item5 = 5 - item5;
        GameObject.Find("Candy5Info").GetComponent<tk2dTextMesh>().text = "" + item5 + " X 10";
        int item6 = PlayerPrefs.GetInt("candy6");
        item6 = 5 - item6;
        GameObject.Find("Candy6Info").GetComponent<tk2dTextMesh>().text = "" + item6 + " X 10";
        int item7 = PlayerPrefs.GetInt("candy7");
        item7 = 5 - item7;
        GameObject.Find("Candy7Info").GetComponent<tk2dTextMesh>().text = "" + item7 + " X 10";
        int item8 = PlayerPrefs.GetInt("candy8");
        item8 = 5 - item8;
        GameObject.Find("Candy8Info").GetComponent<tk2dTextMesh>().text = "" + item8 + " X 10";
        int item9 = PlayerPrefs.GetInt("candy9");
        item9 = 5 - item9;
        GameObject.Find("Candy9Info").GetComponent<tk2dTextMesh>().text = "" + item9 + " X 10";
        // The group price is the missing count times the unit price. If candy1 is at 3 and the
        // other eight are at 5, the sum is 2 and candyTotal becomes 20. candyRefill reads this
        // cached value, so it is only current after setInfo or a candy refill has run.
        candyTotal = item1 + item2 + item3 + item4 + item5 + item6 + item7 + item8 + item9;
        candyTotal = candyTotal * 10;
        GameObject.Find("TotalCandy").GetComponent<tk2dTextMesh>().text = "" + candyTotal;


        //choco items
        int chocoItem1 = PlayerPrefs.GetInt("choco1");
        // Chocolates follow the same layout: six saved keys, five as full stock, priced 10 per
        // missing piece.
        chocoItem1 = 5 - chocoItem1;
        GameObject.Find("Choco1Info").GetComponent<tk2dTextMesh>().text = "" + chocoItem1 + " X 10";
        int chocoItem2 = PlayerPrefs.GetInt("choco2");
        chocoItem2 = 5 - chocoItem2;
        GameObject.Find("Choco2Info").GetComponent<tk2dTextMesh>().text = "" + chocoItem2 + " X 10";
        int chocoItem3 = PlayerPrefs.GetInt("choco3");
        chocoItem3 = 5 - chocoItem3;
        GameObject.Find("Choco3Info").GetComponent<tk2dTextMesh>().text = "" + chocoItem3 + " X 10";
        int chocoItem4 = PlayerPrefs.GetInt("choco4");
        chocoItem4 = 5 - chocoItem4;
        GameObject.Find("Choco4Info").GetComponent<tk2dTextMesh>().text = "" + chocoItem4 + " X 10";
        int chocoItem5 = PlayerPrefs.GetInt("choco5");
        chocoItem5 = 5 - chocoItem5;
        GameObject.Find("Choco5Info").GetComponent<tk2dTextMesh>().text = "" + chocoItem5 + " X 10";
        int chocoItem6 = PlayerPrefs.GetInt("choco6");
        chocoItem6 = 5 - chocoItem6;
        GameObject.Find("Choco6Info").GetComponent<tk2dTextMesh>().text = "" + chocoItem6 + " X 10";
        // Example: six empty chocolate keys give 30 missing and a chocoTotal of 300.
        chocoTotal = chocoItem1 + chocoItem2 + chocoItem3 + chocoItem4 + chocoItem5 + chocoItem6;
        chocoTotal = chocoTotal * 10;
        GameObject.Find("TotalChoco").GetComponent<tk2dTextMesh>().text = "" + chocoTotal;


        //lollypo items
        int lollypopoItem1 = PlayerPrefs.GetInt("lollypopo1");
        // The saved keys are lollypopo1 to lollypopo6 while the text objects are lollypop1Info to
        // lollypop6Info. A key read under any other spelling returns 0 and shows 5 missing.
        lollypopoItem1 = 5 - lollypopoItem1;
        GameObject.Find("lollypop1Info").GetComponent<tk2dTextMesh>().text = "" + lollypopoItem1 + " X 15";
        int lollypopoItem2 = PlayerPrefs.GetInt("lollypopo2");
        lollypopoItem2 = 5 - lollypopoItem2;
        GameObject.Find("lollypop2Info").GetComponent<tk2dTextMesh>().text = "" + lollypopoItem2 + " X 15";
        int lollypopoItem3 = PlayerPrefs.GetInt("lollypopo3");
        lollypopoItem3 = 5 - lollypopoItem3;
        GameObject.Find("lollypop3Info").GetComponent<tk2dTextMesh>().text = "" + lollypopoItem3 + " X 15";
        int lollypopoItem4 = PlayerPrefs.GetInt("lollypopo4");
        lollypopoItem4 = 5 - lollypopoItem4;
        GameObject.Find("lollypop4Info").GetComponent<tk2dTextMesh>().text = "" + lollypopoItem4 + " X 15";
        int lollypopoItem5 = PlayerPrefs.GetInt("lollypopo5");
        lollypopoItem5 = 5 - lollypopoItem5;
        GameObject.Find("lollypop5Info").GetComponent<tk2dTextMesh>().text = "" + lollypopoItem5 + " X 15";
        int lollypopoItem6 = PlayerPrefs.GetInt("lollypopo6");
        lollypopoItem6 = 5 - lollypopoItem6;
        GameObject.Find("lollypop6Info").GetComponent<tk2dTextMesh>().text = "" + lollypopoItem6 + " X 15";
        lollyPopTotal = lollypopoItem1 + lollypopoItem2 + lollypopoItem3 + lollypopoItem4 + lollypopoItem5 + lollypopoItem6;
        // Lollipops cost 15 each, so three missing give a lollyPopTotal of 45.
        lollyPopTotal = lollyPopTotal * 15;
        GameObject.Find("TotalLollypop").GetComponent<tk2dTextMesh>().text = "" + lollyPopTotal;


        //jelly items
        int jellyItem1 = PlayerPrefs.GetInt("jelly1");
        // Jelly uses five keys priced 5 per missing piece.
        jellyItem1 = 5 - jellyItem1;
        GameObject.Find("Jelly1Info").GetComponent<tk2dTextMesh>().text = "" + jellyItem1 + " X 5";
        int jellyItem2 = PlayerPrefs.GetInt("jelly2");
        jellyItem2 = 5 - jellyItem2;
        GameObject.Find("Jelly2Info").GetComponent<tk2dTextMesh>().text = "" + jellyItem2 + " X 5";
        int jellyItem3 = PlayerPrefs.GetInt("jelly3");
        jellyItem3 = 5 - jellyItem3;
        GameObject.Find("Jelly3Info").GetComponent<tk2dTextMesh>().text = "" + jellyItem3 + " X 5";
        int jellyItem4 = PlayerPrefs.GetInt("jelly4");
        jellyItem4 = 5 - jellyItem4;
        GameObject.Find("Jelly4Info").GetComponent<tk2dTextMesh>().text = "" + jellyItem4 + " X 5";
        int jellyItem5 = PlayerPrefs.GetInt("jelly5");
        jellyItem5 = 5 - jellyItem5;
        GameObject.Find("Jelly5Info").GetComponent<tk2dTextMesh>().text = "" + jellyItem5 + " X 5";
        jellyTotal = jellyItem1 + jellyItem2 + jellyItem3 + jellyItem4 + jellyItem5;
        // Example: all five jelly keys empty give 25 missing and a jellyTotal of 125.
        jellyTotal = jellyTotal * 5;
        GameObject.Find("TotalJelly").GetComponent<tk2dTextMesh>().text = "" + jellyTotal;


        //gummy items
        int gummyItem1 = PlayerPrefs.GetInt("gummy1");
        // Gummy has only three keys, also priced 5 per missing piece.
        gummyItem1 = 5 - gummyItem1;
        GameObject.Find("Gummy1Info").GetComponent<tk2dTextMesh>().text = "" + gummyItem1 + " X 5";
        int gummyItem2 = PlayerPrefs.GetInt("gummy2");
        gummyItem2 = 5 - gummyItem2;
        GameObject.Find("Gummy2Info").GetComponent<tk2dTextMesh>().text = "" + gummyItem2 + " X 5";
        int gummyItem3 = PlayerPrefs.GetInt("gummy3");
        gummyItem3 = 5 - gummyItem3;
        GameObject.Find("Gummy3Info").GetComponent<tk2dTextMesh>().text = "" + gummyItem3 + " X 5";
        gummyTotal = gummyItem1 + gummyItem2 + gummyItem3;
        // Example: one gummy missing and the other two full give a gummyTotal of 5.
        gummyTotal = gummyTotal * 5;
        GameObject.Find("TotalGummy").GetComponent<tk2dTextMesh>().text = "" + gummyTotal;
    }
    /// <summary>
    /// scene Start function
    /// </summary>
    void startGame()
    {
        GSSdk.Instance.ShowSequence(2);
        // Turns the street view back on and hides the salesman and store dialog, so every visit
        // starts from the same outside state and the interior pieces appear only when
        // showInsideView brings them in.
        bg.renderer.enabled = true;
        shopsBg.renderer.enabled = true;
        bus.renderer.enabled = true;
        birds.SetActive(true);
        clouds.SetActive(true);
        saleMan.renderer.enabled = false;
        storeDialog.SetActive(false);
        // The bus slides to x 0.63 over 5.5 seconds. showInsideView waits 6 seconds before hiding
        // it, so the ride finishes just before the interior appears.
        iTween.MoveTo(bus, iTween.Hash("x", 0.63f, "time", 5.5f, "easetype", iTween.EaseType.linear));
        // The coroutine runs across later frames; startGame itself returns at once.
        StartCoroutine(showInsideView());
    }
    void ClosePurchaseDialog()
    {
        // Clearing isDialog lets the refill methods act again after a success. The failure
        // branches never set the flag, so this only matters after a successful purchase.
        isDialog = false;
        purchaseDialog.SetActive(false);
    }
    /// <summary>
    /// CandyRefill function
    /// </summary>
    void candyRefill()
    {
        // Does nothing while a success dialog is open or when no candy is missing. candyTotal is
        // the cached value from the last setInfo or candy refill.
        if (!isDialog && candyTotal > 0)
        {
            int coins = PlayerPrefs.GetInt("coinsEarned");
            // The balance must be strictly greater than the price: with 20 coins and a candyTotal
            // of 20 the failure branch runs.
            if (coins > candyTotal)
            {
                for (int i = 1; i <= 9; i++)
                {
                    // Tags the scene objects Candy1 to Candy9 as full. GameObject.Find returns
                    // null for an object that is missing or inactive, and setting a tag on null
                    // throws, so all nine must be present and active.
                    GameObject.Find("Candy" + i).tag = "full";
                }
                GSSdk.Instance.LogScreen("candy Refill Button");
                // Example: 100 coins and a candyTotal of 20 leave 80 saved under coinsEarned.
                coins -= candyTotal;
                PlayerPrefs.SetInt("coinsEarned", coins);
                // Blocks every refill method until ClosePurchaseDialog runs.
                isDialog = true;
                // Saving five for every candy key marks the whole group as full stock.
                PlayerPrefs.SetInt("candy1", 5);
                PlayerPrefs.SetInt("candy2", 5);
                PlayerPrefs.SetInt("candy3", 5);
                PlayerPrefs.SetInt("candy4", 5);
                PlayerPrefs.SetInt("candy5", 5);
                PlayerPrefs.SetInt("candy6", 5);
                PlayerPrefs.SetInt("candy7", 5);
                PlayerPrefs.SetInt("candy8", 5);
                PlayerPrefs.SetInt("candy9", 5);


                //candy items
                int item1 = PlayerPrefs.GetInt("candy1");
                // Rereading the counts just saved makes every line show "0 X 10" and candyTotal
                // become 0. A second press is then ignored by the candyTotal > 0 guard until
                // counts drop again and setInfo runs.
                item1 = 5 - item1;
                GameObject.Find("Candy1Info").GetComponent<tk2dTextMesh>().text = "" + item1 + " X 10";
                int item2 = PlayerPrefs.GetInt("candy2");
                item2 = 5 - item2;
                GameObject.Find("Candy2Info").GetComponent<tk2dTextMesh>().text = "" + item2 + " X 10";
                int item3 = PlayerPrefs.GetInt("candy3");
                item3 = 5 - item3;
                GameObject.Find("Candy3Info").GetComponent<tk2dTextMesh>().text = "" + item3 + " X 10";
                int item4 = PlayerPrefs.GetInt("candy4");
                item4 = 5 - item4;
                GameObject.Find("Candy4Info").GetComponent<tk2dTextMesh>().text = "" + item4 + " X 10";
                int item5 = PlayerPrefs.GetInt("candy5");
                item5 = 5 - item5;
                GameObject.Find("Candy5Info").GetComponent<tk2dTextMesh>().text = "" + item5 + " X 10";
                int item6 = PlayerPrefs.GetInt("candy6");
                item6 = 5 - item6;
                GameObject.Find("Candy6Info").GetComponent<tk2dTextMesh>().text = "" + item6 + " X 10";
                int item7 = PlayerPrefs.GetInt("candy7");
                item7 = 5 - item7;
                GameObject.Find("Candy7Info").GetComponent<tk2dTextMesh>().text = "" + item7 + " X 10";
                int item8 = PlayerPrefs.GetInt("candy8");
                item8 = 5 - item8;
                GameObject.Find("Candy8Info").GetComponent<tk2dTextMesh>().text = "" + item8 + " X 10";
                int item9 = PlayerPrefs.GetInt("candy9");
                item9 = 5 - item9;
                GameObject.Find("Candy9Info").GetComponent<tk2dTextMesh>().text = "" + item9 + " X 10";
                candyTotal = item1 + item2 + item3 + item4 + item5 + item6 + item7 + item8 + item9;
                candyTotal = candyTotal * 10;
                GameObject.Find("TotalCandy").GetComponent<tk2dTextMesh>().text = "" + candyTotal;
                // Shows the success sprite and message. The punch-scale tween briefly bounces the
                // dialog, and the POP UP sound plays with it.
                purchaseDialog.SetActive(true);
                purchaseDialog.GetComponent<tk2dSprite>().SetSprite("success-1");
                GameObject.Find("info").GetComponent<tk2dTextMesh>().text = "You have \nsuccessfully \nbought \n Candies.";

                iTween.PunchScale(purchaseDialog, iTween.Hash("x", 1.0f, "y", 1.0f));
                GameObject.Find("POP UP").GetComponent<AudioSource>().Play();
            }
            else
            {
                // Coins, saved counts, tags and isDialog are all left unchanged here; only the
                // failure dialog is shown.
                GameObject.Find("POP UP").GetComponent<AudioSource>().Play();
                purchaseDialog.SetActive(true);
                purchaseDialog.GetComponent<tk2dSprite>().SetSprite("Failed-1");
                GameObject.Find("info").GetComponent<tk2dTextMesh>().text = "\nSorry!You don't \nhave enough \n   coins.";
                iTween.PunchScale(purchaseDialog, iTween.Hash("x", 1.0f, "y", 1.0f));
            }
        }
    }
    /// <summary>
    /// LollyPopRefill function
    /// </summary>
    void lollypopRefill()
    {
        // Follows the same pattern as candyRefill for the six lollipop items priced 15.
        if (!isDialog && lollyPopTotal > 0)
        {
            int coins = PlayerPrefs.GetInt("coinsEarned");
            // Example: 45 coins against a lollyPopTotal of 45 fail, while 46 succeed and leave 1.
            if (coins > lollyPopTotal)
            {
                for (int i = 1; i <= 6; i++)
                {
                    // The tagged scene objects are lollypop1 to lollypop6; each must exist and be
                    // active for Find to return it.
                    GameObject.Find("lollypop" + i).tag = "full";
                }
                // The screen is logged only on a successful purchase, after the coin check.
                GSSdk.Instance.LogScreen("lollypop Refill Button");
                coins -= lollyPopTotal;
                PlayerPrefs.SetInt("coinsEarned", coins);
                isDialog = true;
                // These are the same lollypopo keys setInfo reads, so the next setInfo sees the
                // group as full.
                PlayerPrefs.SetInt("lollypopo1", 5);
                PlayerPrefs.SetInt("lollypopo2", 5);
                PlayerPrefs.SetInt("lollypopo3", 5);
                PlayerPrefs.SetInt("lollypopo4", 5);
                PlayerPrefs.SetInt("lollypopo5", 5);
                PlayerPrefs.SetInt("lollypopo6", 5);

                //lollypo items
                int lollypopoItem1 = PlayerPrefs.GetInt("lollypopo1");
                // The recomputed counts are all 0, so lollyPopTotal becomes 0 and a repeat press
                // is ignored.
                lollypopoItem1 = 5 - lollypopoItem1;
                GameObject.Find("lollypop1Info").GetComponent<tk2dTextMesh>().text = "" + lollypopoItem1 + " X 15";
                int lollypopoItem2 = PlayerPrefs.GetInt("lollypopo2");
                lollypopoItem2 = 5 - lollypopoItem2;
                GameObject.Find("lollypop2Info").GetComponent<tk2dTextMesh>().text = "" + lollypopoItem2 + " X 15";
                int lollypopoItem3 = PlayerPrefs.GetInt("lollypopo3");
                lollypopoItem3 = 5 - lollypopoItem3;
                GameObject.Find("lollypop3Info").GetComponent<tk2dTextMesh>().text = "" + lollypopoItem3 + " X 15";
                int lollypopoItem4 = PlayerPrefs.GetInt("lollypopo4");
                lollypopoItem4 = 5 - lollypopoItem4;
                GameObject.Find("lollypop4Info").GetComponent<tk2dTextMesh>().text = "" + lollypopoItem4 + " X 15";
                int lollypopoItem5 = PlayerPrefs.GetInt("lollypopo5");
                lollypopoItem5 = 5 - lollypopoItem5;
                GameObject.Find("lollypop5Info").GetComponent<tk2dTextMesh>().text = "" + lollypopoItem5 + " X 15";
                int lollypopoItem6 = PlayerPrefs.GetInt("lollypopo6");
                lollypopoItem6 = 5 - lollypopoItem6;
                GameObject.Find("lollypop6Info").GetComponent<tk2dTextMesh>().text = "" + lollypopoItem6 + " X 15";
                lollyPopTotal = lollypopoItem1 + lollypopoItem2 + lollypopoItem3 + lollypopoItem4 + lollypopoItem5 + lollypopoItem6;
                lollyPopTotal = lollyPopTotal * 15;
                GameObject.Find("TotalLollypop").GetComponent<tk2dTextMesh>().text = "" + lollyPopTotal;

                purchaseDialog.SetActive(true);
                purchaseDialog.GetComponent<tk2dSprite>().SetSprite("success-1");
                GameObject.Find("info").GetComponent<tk2dTextMesh>().text = "You have \nsuccessfully \nbought Lollypop \n Pack.";

                iTween.PunchScale(purchaseDialog, iTween.Hash("x", 1.0f, "y", 1.0f));
                GameObject.Find("POP UP").GetComponent<AudioSource>().Play();
            }
            else
            {
                // Failure leaves the balance, saved counts and isDialog unchanged.
                GameObject.Find("POP UP").GetComponent<AudioSource>().Play();
                purchaseDialog.SetActive(true);
                purchaseDialog.GetComponent<tk2dSprite>().SetSprite("Failed-1");
                GameObject.Find("info").GetComponent<tk2dTextMesh>().text = "\nSorry!You don't \nhave enough \n   coins.";
                iTween.PunchScale(purchaseDialog, iTween.Hash("x", 1.0f, "y", 1.0f));
            }
        }
    }
    /// <summary>
    /// GummyRefill function
    /// </summary>
    void gummyRefill()
    {
        // Follows the candyRefill pattern for the three gummy items priced 5.
        if (!isDialog && gummyTotal > 0)
        {
            int coins = PlayerPrefs.GetInt("coinsEarned");
            // Example: a gummyTotal of 15 with 30 coins succeeds and leaves 15.
            if (coins > gummyTotal)
            {
                for (int i = 1; i <= 3; i++)
                {
                    // Tags Gummy1 to Gummy3 as full; each must be an active scene object.
                    GameObject.Find("Gummy" + i).tag = "full";
                }
                GSSdk.Instance.LogScreen("gummy Refill Button");
                coins -= gummyTotal;
                PlayerPrefs.SetInt("coinsEarned", coins);
                isDialog = true;
                PlayerPrefs.SetInt("gummy1", 5);
                PlayerPrefs.SetInt("gummy2", 5);
                PlayerPrefs.SetInt("gummy3", 5);


                //gummy items
                int gummyItem1 = PlayerPrefs.GetInt("gummy1");
                // After the keys are saved as five, every line reads "0 X 5" and gummyTotal drops
                // to 0.
                gummyItem1 = 5 - gummyItem1;
                GameObject.Find("Gummy1Info").GetComponent<tk2dTextMesh>().text = "" + gummyItem1 + " X 5";
                int gummyItem2 = PlayerPrefs.GetInt("gummy2");
                gummyItem2 = 5 - gummyItem2;
                GameObject.Find("Gummy2Info").GetComponent<tk2dTextMesh>().text = "" + gummyItem2 + " X 5";
                int gummyItem3 = PlayerPrefs.GetInt("gummy3");
                gummyItem3 = 5 - gummyItem3;
                GameObject.Find("Gummy3Info").GetComponent<tk2dTextMesh>().text = "" + gummyItem3 + " X 5";
                gummyTotal = gummyItem1 + gummyItem2 + gummyItem3;
                gummyTotal = gummyTotal * 5;
                GameObject.Find("TotalGummy").GetComponent<tk2dTextMesh>().text = "" + gummyTotal;

                purchaseDialog.SetActive(true);
                purchaseDialog.GetComponent<tk2dSprite>().SetSprite("success-1");
                GameObject.Find("info").GetComponent<tk2dTextMesh>().text = "You have \nsuccessfully \nbought Gummy \n Pack.";

                iTween.PunchScale(purchaseDialog, iTween.Hash("x", 1.0f, "y", 1.0f));
                GameObject.Find("POP UP").GetComponent<AudioSource>().Play();
            }
            else
            {
                GameObject.Find("POP UP").GetComponent<AudioSource>().Play();
                purchaseDialog.SetActive(true);
                purchaseDialog.GetComponent<tk2dSprite>().SetSprite("Failed-1");
                GameObject.Find("info").GetComponent<tk2dTextMesh>().text = "\nSorry!You don't \nhave enough \n   coins.";
                iTween.PunchScale(purchaseDialog, iTween.Hash("x", 1.0f, "y", 1.0f));
            }
        }
    }
    /// <summary>
    /// JellyRefill function
    /// </summary>
    void jellyRefill()
    {
        // Follows the candyRefill pattern for the five jelly items priced 5.
        if (!isDialog && jellyTotal > 0)
        {
            int coins = PlayerPrefs.GetInt("coinsEarned");
            // Example: a jellyTotal of 125 needs at least 126 coins; with 200 coins, 75 remain.
            if (coins > jellyTotal)
            {
                for (int i = 1; i <= 5; i++)
                {
                    // Tags Jelly1 to Jelly5 as full; each must be an active scene object.
                    GameObject.Find("Jelly" + i).tag = "full";
                }
                GSSdk.Instance.LogScreen("jelly Refill Button");
                coins -= jellyTotal;
                PlayerPrefs.SetInt("coinsEarned", coins);
                isDialog = true;
                PlayerPrefs.SetInt("jelly1", 5);
                PlayerPrefs.SetInt("jelly2", 5);
                PlayerPrefs.SetInt("jelly3", 5);
                PlayerPrefs.SetInt("jelly4", 5);
                PlayerPrefs.SetInt("jelly5", 5);


                //jelly items
                int jellyItem1 = PlayerPrefs.GetInt("jelly1");
                // The recomputed counts are all 0, so jellyTotal becomes 0 and the guard blocks a
                // repeat.
                jellyItem1 = 5 - jellyItem1;
                GameObject.Find("Jelly1Info").GetComponent<tk2dTextMesh>().text = "" + jellyItem1 + " X 5";
                int jellyItem2 = PlayerPrefs.GetInt("jelly2");
                jellyItem2 = 5 - jellyItem2;
                GameObject.Find("Jelly2Info").GetComponent<tk2dTextMesh>().text = "" + jellyItem2 + " X 5";
                int jellyItem3 = PlayerPrefs.GetInt("jelly3");
                jellyItem3 = 5 - jellyItem3;
                GameObject.Find("Jelly3Info").GetComponent<tk2dTextMesh>().text = "" + jellyItem3 + " X 5";
                int jellyItem4 = PlayerPrefs.GetInt("jelly4");
                jellyItem4 = 5 - jellyItem4;
                GameObject.Find("Jelly4Info").GetComponent<tk2dTextMesh>().text = "" + jellyItem4 + " X 5";
                int jellyItem5 = PlayerPrefs.GetInt("jelly5");
                jellyItem5 = 5 - jellyItem5;
                GameObject.Find("Jelly5Info").GetComponent<tk2dTextMesh>().text = "" + jellyItem5 + " X 5";
                jellyTotal = jellyItem1 + jellyItem2 + jellyItem3 + jellyItem4 + jellyItem5;
                jellyTotal = jellyTotal * 5;
                GameObject.Find("TotalJelly").GetComponent<tk2dTextMesh>().text = "" + jellyTotal;

                purchaseDialog.SetActive(true);
                purchaseDialog.GetComponent<tk2dSprite>().SetSprite("success-1");
                GameObject.Find("info").GetComponent<tk2dTextMesh>().text = "You have \nsuccessfully \nbought Jelly \n Pack.";

                iTween.PunchScale(purchaseDialog, iTween.Hash("x", 1.0f, "y", 1.0f));
                GameObject.Find("POP UP").GetComponent<AudioSource>().Play();
            }
            else
            {
                GameObject.Find("POP UP").GetComponent<AudioSource>().Play();
                purchaseDialog.SetActive(true);
                purchaseDialog.GetComponent<tk2dSprite>().SetSprite("Failed-1");
                GameObject.Find("info").GetComponent<tk2dTextMesh>().text = "\nSorry!You don't \nhave enough \n   coins.";
                iTween.PunchScale(purchaseDialog, iTween.Hash("x", 1.0f, "y", 1.0f));
            }
        }
    }
    /// <summary>
    /// chocoRefill function
    /// </summary>
    void chocoRefill()
    {
        // Follows the candyRefill pattern for the six chocolate items priced 10.
        if (!isDialog && chocoTotal > 0)
        {
            // Unlike the other refill methods, the log call comes before the coin check, so failed
            // chocolate purchases are logged too.
            GSSdk.Instance.LogScreen("choco Refill Button");
            int coins = PlayerPrefs.GetInt("coinsEarned");
            // Example: a chocoTotal of 300 needs at least 301 coins.
            if (coins > chocoTotal)
            {
                for (int i = 1; i <= 6; i++)
                {
                    // The tagged scene objects are named Chocolates1 to Chocolates6, while the
                    // saved keys and text objects use choco and Choco.
                    GameObject.Find("Chocolates" + i).tag = "full";
                }
                coins -= chocoTotal;
                PlayerPrefs.SetInt("coinsEarned", coins);
                isDialog = true;
                PlayerPrefs.SetInt("choco1", 5);
                PlayerPrefs.SetInt("choco2", 5);
                PlayerPrefs.SetInt("choco3", 5);
                PlayerPrefs.SetInt("choco4", 5);
                PlayerPrefs.SetInt("choco5", 5);
                PlayerPrefs.SetInt("choco6", 5);

                //choco items
                int chocoItem1 = PlayerPrefs.GetInt("choco1");
                // Every line reads "0 X 10" afterwards and chocoTotal drops to 0.
                chocoItem1 = 5 - chocoItem1;
                GameObject.Find("Choco1Info").GetComponent<tk2dTextMesh>().text = "" + chocoItem1 + " X 10";
                int chocoItem2 = PlayerPrefs.GetInt("choco2");
                chocoItem2 = 5 - chocoItem2;
                GameObject.Find("Choco2Info").GetComponent<tk2dTextMesh>().text = "" + chocoItem2 + " X 10";
                int chocoItem3 = PlayerPrefs.GetInt("choco3");
                chocoItem3 = 5 - chocoItem3;
                GameObject.Find("Choco3Info").GetComponent<tk2dTextMesh>().text = "" + chocoItem3 + " X 10";
                int chocoItem4 = PlayerPrefs.GetInt("choco4");
                chocoItem4 = 5 - chocoItem4;
                GameObject.Find("Choco4Info").GetComponent<tk2dTextMesh>().text = "" + chocoItem4 + " X 10";
                int chocoItem5 = PlayerPrefs.GetInt("choco5");
                chocoItem5 = 5 - chocoItem5;
                GameObject.Find("Choco5Info").GetComponent<tk2dTextMesh>().text = "" + chocoItem5 + " X 10";
                int chocoItem6 = PlayerPrefs.GetInt("choco6");
                chocoItem6 = 5 - chocoItem6;
                GameObject.Find("Choco6Info").GetComponent<tk2dTextMesh>().text = "" + chocoItem6 + " X 10";
                chocoTotal = chocoItem1 + chocoItem2 + chocoItem3 + chocoItem4 + chocoItem5 + chocoItem6;
                chocoTotal = chocoTotal * 10;
                GameObject.Find("TotalChoco").GetComponent<tk2dTextMesh>().text = "" + chocoTotal;

                purchaseDialog.SetActive(true);
                purchaseDialog.GetComponent<tk2dSprite>().SetSprite("success-1");
                GameObject.Find("info").GetComponent<tk2dTextMesh>().text = "You have \nsuccessfully \nbought  Chocolates.";

                iTween.PunchScale(purchaseDialog, iTween.Hash("x", 1.0f, "y", 1.0f));
                GameObject.Find("POP UP").GetComponent<AudioSource>().Play();
            }
            else
            {
                GameObject.Find("POP UP").GetComponent<AudioSource>().Play();
                purchaseDialog.SetActive(true);
                purchaseDialog.GetComponent<tk2dSprite>().SetSprite("Failed-1");
                GameObject.Find("info").GetComponent<tk2dTextMesh>().text = "\nSorry!You don't \nhave enough \n   coins.";
                iTween.PunchScale(purchaseDialog, iTween.Hash("x", 1.0f, "y", 1.0f));
            }
        }
    }
    /// <summary>
    /// start inside scene function
    /// </summary>
    /// <returns></returns>
    IEnumerator showInsideView()
    {
        GSSdk.Instance.LogScreen("Store Scene");
        // The 6 second wait outlasts the bus tween of 5.5 seconds started in startGame, so the bus
        // reaches its stop before the view switches.
        yield return new WaitForSeconds(6);
        // Hides the whole street view before the interior object is enabled.
        bus.renderer.enabled = false;
        bg.renderer.enabled = false;
        shopsBg.renderer.enabled = false;
        birds.SetActive(false);
        clouds.SetActive(false);
        sceneObj.SetActive(true);
        // Keeps the interior opening without a purchase result on screen.
        purchaseDialog.SetActive(false);
        // currencyCounter2 is set only here; the refill methods change coinsEarned without
        // updating this text.
        int current = PlayerPrefs.GetInt("coinsEarned");
        GameObject.Find("currencyCounter2").GetComponent<tk2dTextMesh>().text = "" + current;
        saleMan.renderer.enabled = true;
        // The salesman starts at 0.7 scale and slightly higher, then over one second grows to full
        // size and moves down to its resting position.
        saleMan.transform.localScale = new Vector3(0.7f, 0.7f, 1f);
        saleMan.transform.localPosition = new Vector3(-0.52f, 0.62f, 1f);
        iTween.ScaleTo(saleMan, iTween.Hash("scale", new Vector3(1f, 1f, 1f), "islocal", true, "time", 1f, "easetype", iTween.EaseType.linear));
        iTween.MoveTo(saleMan, iTween.Hash("position", new Vector3(-0.5797701f, 0.1418371f, 1f), "islocal", true, "time", 1f, "easetype", iTween.EaseType.linear));
        // Waiting 1.1 seconds, just over the one second tweens, lets the salesman settle before
        // the dialog opens.
        yield return new WaitForSeconds(1.1f);
        showDialog();
    }
    /// <summary>
    /// ShowDialog function
    /// </summary>
    void showDialog()
    {
        // Opens the store dialog with the POP UP sound.
        GameObject.Find("POP UP").GetComponent<AudioSource>().Play();
        storeDialog.SetActive(true);
        // GameObject.Find only returns active objects, so setInfo runs after the dialog is
        // activated rather than before.
        setInfo();
        // Tweens the dialog to full scale over two seconds from whatever scale it currently has.
        iTween.ScaleTo(storeDialog, iTween.Hash("scale", new Vector3(1f, 1f, 1f), "islocal", true, "time", 2f, "easetype", iTween.EaseType.linear));
    }
    void Update()
    {
        // Polls GameManager's flag every frame. Resetting it at once makes startGame run a single
        // time per request, and the camera swap happens before the scene setup.
        if (GameManager.Instance.playStoreScene)
        {
            Debug.Log("inside scene2");
            GameManager.Instance.playStoreScene = false;
            otherCam.SetActive(false);
            myCam.SetActive(true);
            startGame();
        }
    }
    /// <summary>
    /// functin called to move to scene1
    /// </summary>
    /// <returns></returns>
    IEnumerator moveToGamePlay()
    {
        Debug.Log("goto scene1");
        // Waits 0.1 seconds, then restores the street view and hides the interior.
        yield return new WaitForSeconds(0.1f);
        bus.renderer.enabled = true;
        bg.renderer.enabled = true;
        shopsBg.renderer.enabled = true;
        // Puts the bus back at x -7.73, left of its 0.63 stop, so the next startGame drives it in
        // again. The Vector2 converts to a Vector3 with z set to 0.
        bus.transform.localPosition = new Vector2(-7.732271f, -0.9351792f);
        birds.SetActive(true);
        clouds.SetActive(true);
        sceneObj.SetActive(false);
        // Sets GameManager's pauseStoreScene flag, then gives control back to otherCam and
        // disables this scene's camera.
        GameManager.Instance.pauseStoreScene = true;
        otherCam.SetActive(true);
        myCam.SetActive(false);
    }
}
