/*
 * Runs the gameplay scene: customers arrive at three counter slots, wait while a life bar runs
 * down, then leave and are replaced. Start clears GameManager state, collects the item objects by
 * name, fills a pool of character ids and starts the background loops and callCustomers.
 * callCharacter draws an id, puts the character into the first slot tagged "unfilled" and starts
 * decreaseLifeBar. That coroutine ticks every lifeBarTime seconds while the character is tagged
 * "play", and when its counter passes 10 it frees the slot, sends the character off, counts a miss
 * if one is pending and calls a new character. Pause, store and close retag every character
 * "pause", which freezes those ticks; resume and the store return in Update retag them "play". All
 * shared state lives on GameManager.Instance.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;


public class Gameplay : MonoBehaviour
{

    public GameObject settingGroup;
    private bool isSettingGroup;
    public float charcaterMoveSpeed;
    public float lifeBarTime;
    private bool isPause;
    private bool isMute;
    private float savedTimeScale;
    /// <summary>
    /// Inside this class, name refers to this static field. falseCondition sets it from
    /// GameManager.Instance.objectName and checkRender reads it.
    /// </summary>
    public static string name;




    public void falseCondition()
    {
        name = GameManager.Instance.objectName;
        Debug.Log("Inside Condition: " + name);
        // Only a child of Objects tagged "full" is changed, to "refill" and hidden; any other tag
        // leaves it untouched.
        if (GameObject.Find("Objects").transform.FindChild(name).gameObject.tag == "full")
        {
            GameObject.Find("Objects").transform.FindChild(name).gameObject.tag = "refill";
            GameObject.Find("Objects").transform.FindChild(name).renderer.enabled = false;
        }
    }

    private int checkCount;

    IEnumerator checkRender()
    {
        yield return new WaitForSeconds(0.5f);
        Debug.Log("rendere the object" + name + " " + GameObject.Find("Objects").transform.FindChild(name).renderer.enabled);
        // Starts a fresh copy of itself every 0.5 s instead of looping, so the log continues for
        // as long as this component runs coroutines.
        StartCoroutine(checkRender());
    }

    void Start()
    {

        GSSdk.Instance.LogScreen("GamePlay Scene");
        // New lists replace any left from an earlier run, so each load starts with empty lists and
        // a full id pool.
        GameManager.Instance.resetValues();
        GameManager.Instance.setCounter();
        GameManager.Instance.candyItemList = new List<GameObject>();
        GameManager.Instance.chocoItemList = new List<GameObject>();
        GameManager.Instance.lollyPopItemList = new List<GameObject>();
        GameManager.Instance.jellyItemList = new List<GameObject>();
        GameManager.Instance.gummyItemList = new List<GameObject>();
        GameManager.Instance.characterArr = new List<Character>();
        GameManager.Instance.characterNumbers = new List<int>();
        // Adds character ids 1 to 10 to the pool. callCharacter removes an id when it is drawn and
        // destroyCharacter returns it.
        for (int i = 1; i <= 9; i++)
        {
            // Looks objects up by numbered name: Candy1 to Candy9, then 6 chocolates, 6 lollipops,
            // 5 jellies and 3 gummies. A missing name adds null to its list.
            GameManager.Instance.candyItemList.Add(GameObject.Find("Candy" + i));
        }
        for (int i = 1; i <= 6; i++)
        {
            GameManager.Instance.chocoItemList.Add(GameObject.Find("Chocolates" + i));
        }
        for (int i = 1; i <= 6; i++)
        {
            GameManager.Instance.lollyPopItemList.Add(GameObject.Find("lollypop" + i));
        }
        for (int i = 1; i <= 5; i++)
        {
            GameManager.Instance.jellyItemList.Add(GameObject.Find("Jelly" + i));
        }
        for (int i = 1; i <= 3; i++)
        {
            GameManager.Instance.gummyItemList.Add(GameObject.Find("Gummy" + i));
        }
        for (int i = 1; i <= 10; i++)
        {
            GameManager.Instance.characterNumbers.Add(i);
        }


        // LoopType.loop jumps back to the start after each pass, so cars, cloud and birds cross
        // endlessly at different speeds.
        iTween.MoveTo(GameObject.Find("Cars"), iTween.Hash("x", 14.6f, "islocal", true, "time", 5.5f, "easetype", iTween.EaseType.linear, "looptype", iTween.LoopType.loop));
        iTween.MoveTo(GameObject.Find("cloud"), iTween.Hash("x", 1.88f, "islocal", true, "time", 15.5f, "easetype", iTween.EaseType.linear, "looptype", iTween.LoopType.loop));
        iTween.MoveTo(GameObject.Find("Birds"), iTween.Hash("x", 3.91f, "islocal", true, "time", 27.5f, "easetype", iTween.EaseType.linear, "looptype", iTween.LoopType.loop));
        StartCoroutine(roadGirl1());
        StartCoroutine(callCustomers());
    }


    IEnumerator attatchCollider()
    {
        GameObject obj = GameManager.Instance.DragableObj;
        Vector3 pos = GameManager.Instance.DragableObjPos;
        // The dragged object is shown with its collider and sorting order 32 only while tagged
        // "full"; otherwise it is hidden and cannot be hit.
        if (obj.tag == "full")
        {
            obj.renderer.enabled = true;
            obj.GetComponent<BoxCollider>().enabled = true;
            obj.renderer.sortingOrder = 32;
        }
        else
        {
            obj.renderer.enabled = false;
            obj.GetComponent<BoxCollider>().enabled = false;
        }
        // Converting through Vector2 drops the saved z, so the object returns to z 0.
        obj.transform.position = new Vector2(pos.x, pos.y);
        yield return new WaitForSeconds(1.0f);

        yield return new WaitForSeconds(2.0f);
        // The coin particles are pushed behind the scene 3 s after the reset.
        GameObject.Find("coinParticle1").renderer.sortingOrder = -40;
        GameObject.Find("coinParticle2").renderer.sortingOrder = -40;
        GameObject.Find("coinParticle3").renderer.sortingOrder = -40;

    }

    IEnumerator callCustomers()
    {
        yield return new WaitForSeconds(1.0f);
        callCharacter();
        // The int overload of Random.Range excludes its max, so the second customer follows after
        // 1 or 2 s and the third after 1 to 5 s.
        yield return new WaitForSeconds(UnityEngine.Random.Range(1, 3));
        callCharacter();
        yield return new WaitForSeconds(UnityEngine.Random.Range(1, 6));
        callCharacter();
    }

    void callCharacter()
    {
        Character chDataObj = new Character();
        // The int range (0, Count) excludes its max, so any index of the pool can be drawn.
        int index = UnityEngine.Random.Range(0, GameManager.Instance.characterNumbers.Count);
        GameObject currentCharacter = chDataObj.setCharacter(GameManager.Instance.characterNumbers[index]);
        // Removing the drawn id keeps a character from appearing twice at once, until
        // destroyCharacter returns the id.
        GameManager.Instance.characterNumbers.RemoveAt(index);
        currentCharacter.transform.parent = gameObject.transform;
        currentCharacter.tag = "play";
        // Slots are filled in the order pos1, pos2, pos3. The tag marks occupancy, and xPos
        // records the slot so decreaseLifeBar can free it.
        if (GameObject.Find("pos1").tag == "unfilled")
        {
            GameObject.Find("pos1").tag = "filled";
            chDataObj.xPos = 1;
            // When the move ends, iTween calls increaseZOrder on this object with the character,
            // raising it once it reaches the counter.
            iTween.MoveTo(currentCharacter, iTween.Hash("x", GameObject.Find("pos1").transform.position.x, "oncomplete", "increaseZOrder", "oncompletetarget", gameObject, "oncompleteparams", currentCharacter, "time", charcaterMoveSpeed, "easetype", iTween.EaseType.linear));
        }
        else if (GameObject.Find("pos2").tag == "unfilled")
        {
            GameObject.Find("pos2").tag = "filled";
            chDataObj.xPos = 2;
            iTween.MoveTo(currentCharacter, iTween.Hash("x", GameObject.Find("pos2").transform.position.x, "oncomplete", "increaseZOrder", "oncompletetarget", gameObject, "oncompleteparams", currentCharacter, "time", charcaterMoveSpeed, "easetype", iTween.EaseType.linear));
        }
        else if (GameObject.Find("pos3").tag == "unfilled")
        {
            GameObject.Find("pos3").tag = "filled";
            chDataObj.xPos = 3;
            iTween.MoveTo(currentCharacter, iTween.Hash("x", GameObject.Find("pos3").transform.position.x, "oncomplete", "increaseZOrder", "oncompletetarget", gameObject, "oncompleteparams", currentCharacter, "time", charcaterMoveSpeed, "easetype", iTween.EaseType.linear));
        }
        GameManager.Instance.characterArr.Add(chDataObj);
        StartCoroutine(decreaseLifeBar(chDataObj, currentCharacter));
    }

    void increaseZOrder(GameObject chObj)
    {
        // Pre-increment from 21 gives the body order 22 and children 0 to 2 orders 23 to 25.
        // Children of child 2 follow from 26, so the character needs at least three children.
        int orderIndex = 21;
        chObj.renderer.sortingOrder = ++orderIndex;

        for (int i = 0; i < 3; i++)
        {
            chObj.transform.GetChild(i).renderer.sortingOrder = ++orderIndex;

        }
        for (int i = 0; i < chObj.transform.GetChild(2).gameObject.transform.childCount; i++)
        {
            chObj.transform.GetChild(2).gameObject.transform.GetChild(i).renderer.sortingOrder = ++orderIndex;

        }
    }

    void decreaseZOrder(GameObject chObj)
    {
        // The same layout from 16: body 17, children 18 to 20, and the children of child 2 from
        // 21. A leaving character drops below the arriving ones.
        int orderIndex = 16;
        chObj.renderer.sortingOrder = ++orderIndex;

        for (int i = 0; i < 3; i++)
        {
            chObj.transform.GetChild(i).renderer.sortingOrder = ++orderIndex;

        }
        for (int i = 0; i < chObj.transform.GetChild(2).gameObject.transform.childCount; i++)
        {
            chObj.transform.GetChild(2).gameObject.transform.GetChild(i).renderer.sortingOrder = ++orderIndex;
        }
    }


    private void updateMissedCounter()
    {

    }


    IEnumerator decreaseLifeBar(Character obj, GameObject ch)
    {
        // The tag is checked before the wait, so a character paused during the wait still gets one
        // more tick.
        if (ch.tag == "play")
        {
            yield return new WaitForSeconds(lifeBarTime);
            // The chain keeps rescheduling itself until lifeCounter is over 10 at a check; only
            // then does the character leave.
            if (obj.lifeCounter <= 10)
            {
                obj.animateLifeBar();
                StartCoroutine(decreaseLifeBar(obj, ch));

            }
            else
            {
                // The slot is freed at once, so the replacement called below can take it while
                // this character is still walking off.
                GameObject.Find("pos" + obj.xPos).tag = "unfilled";
                decreaseZOrder(ch);
                iTween.MoveTo(ch, iTween.Hash("x", 13.0f, "time", charcaterMoveSpeed, "easetype", iTween.EaseType.linear));
                // isCheckMiss is cleared before counting, so one character adds at most one miss.
                // Range(1, 4) picks failed1 to failed3.
                if (obj.isCheckMiss)
                {
                    obj.isCheckMiss = false;
                    checkCount++;
                    GameManager.Instance.missedCount++;
                    Debug.Log("Count : " + checkCount + " missed Count" + GameManager.Instance.missedCount);
                    int rand = UnityEngine.Random.Range(1, 4);
                    GameObject.Find("failed" + rand).GetComponent<AudioSource>().Play();
                }
                StartCoroutine(destroyCharacter(obj, ch));


                callCharacter();

            }
        }
        else
        {
            // A paused character skips animateLifeBar but keeps polling at the same interval, so
            // its bar resumes where it stopped.
            yield return new WaitForSeconds(lifeBarTime);
            StartCoroutine(decreaseLifeBar(obj, ch));
        }

    }

    IEnumerator destroyCharacter(Character ch, GameObject obj)
    {
        // The wait equals the duration of the exit move, so the object is destroyed after it
        // reaches x 13. Only then does its id return to the pool.
        yield return new WaitForSeconds(charcaterMoveSpeed);
        GameManager.Instance.characterNumbers.Add(ch.idNo);
        GameManager.Instance.characterArr.Remove(ch);
        Destroy(obj);
    }



    IEnumerator roadGirl1()
    {
        yield return new WaitForSeconds(UnityEngine.Random.Range(0f, 5f));
        // The reset sets local position, but the move targets world x because islocal is not
        // passed.
        GameObject.Find("RoadGirl1").transform.localPosition = new Vector2(0.111f, 0);
        // Each walk names the other coroutine as its oncomplete, so the two girls alternate with
        // random gaps of 0 to 5 s and 0 to 7 s.
        iTween.MoveTo(GameObject.Find("RoadGirl1"), iTween.Hash("x", -2.89f, "time", 5.5f, "easetype", iTween.EaseType.linear, "oncomplete", "roadGirl2", "oncompletetarget", gameObject));

    }

    IEnumerator roadGirl2()
    {
        yield return new WaitForSeconds(UnityEngine.Random.Range(0f, 7f));
        GameObject.Find("RoadGirl2").transform.localPosition = new Vector2(-0.2f, 0);
        iTween.MoveTo(GameObject.Find("RoadGirl2"), iTween.Hash("x", 3.363f, "time", 5.5f, "easetype", iTween.EaseType.linear, "oncomplete", "roadGirl1", "oncompletetarget", gameObject));
    }

    void SettingBtn()
    {
        if (!isSettingGroup)
        {
            isSettingGroup = true;
            settingGroup.SetActive(true);
            // On opening, the sound sprite is matched to the stored IS_MUTE flag.
            if (PlayerPrefsX.GetBool("IS_MUTE"))
            {
                GameObject.Find("soundBtn").GetComponent<tk2dSprite>().SetSprite("sound-off");
            }
            else
            {
                GameObject.Find("soundBtn").GetComponent<tk2dSprite>().SetSprite("sound");
            }
        }
        else
        {
            isSettingGroup = false;
            settingGroup.SetActive(false);
        }
    }

    void soundPressed()
    {
        // Ignored while paused. btnSound plays only on unmute, since a mute has just paused the
        // listener.
        if (!isPause)
        {
            if (!PlayerPrefsX.GetBool("IS_MUTE"))
            {
                PlayerPrefsX.SetBool("IS_MUTE", true);
                GameObject.Find("soundBtn").GetComponent<tk2dSprite>().SetSprite("sound-off");
                AudioListener.pause = true;
            }
            else
            {
                PlayerPrefsX.SetBool("IS_MUTE", false);
                GameObject.Find("soundBtn").GetComponent<tk2dSprite>().SetSprite("sound");
                AudioListener.pause = false;
                GameObject.Find("btnSound").GetComponent<AudioSource>().Play();
            }
        }
    }

    /// <summary>
    /// Unlike mainMenuPressed, this leaves AudioListener.pause unchanged.
    /// </summary>
    void homePressed()
    {
        if (!isPause)
        {
            Application.LoadLevel("MainMenu");
            GameObject.Find("btnSound").GetComponent<AudioSource>().Play();
        }
    }

    /// <summary>
    /// No pause guard, so a replay works from any state; GameManager is reset before the current
    /// level reloads.
    /// </summary>
    void replayPressed()
    {
        GameObject.Find("btnSound").GetComponent<AudioSource>().Play();
        GameManager.Instance.resetValues();
        Application.LoadLevel(Application.loadedLevel);
    }

    /// <summary>
    /// Characters are frozen and the store is requested through playStoreScene. The return is
    /// handled in Update through pauseStoreScene, and audio is not touched here.
    /// </summary>
    void storePressed()
    {
        if (!isPause)
        {
            GameObject.Find("btnSound").GetComponent<AudioSource>().Play();
            isPause = true;
            GameManager.Instance.isPauseGame = true;
            for (int i = 0; i < GameManager.Instance.characterArr.Count; i++)
            {
                Character chdetailObj = GameManager.Instance.characterArr[i];
                chdetailObj.newCharacter.tag = "pause";
            }
            GameManager.Instance.playStoreScene = true;
        }
    }

    void ClosePressed()
    {
        if (!isPause)
        {
            // isPause stays set and nothing shown clears it, so from here the player can only
            // leave through mainMenuPressed. showCloseDialog runs after the 2 s shutter drop.
            GSSdk.Instance.ShowSequence(3);
            GameObject.Find("btnSound").GetComponent<AudioSource>().Play();
            GameManager.Instance.isPauseGame = true;
            isPause = true;
            iTween.MoveTo(GameObject.Find("Shutter"), iTween.Hash("y", 0, "time", 2.0f, "easetype", iTween.EaseType.linear, "oncomplete", "showCloseDialog", "oncompletetarget", gameObject));
            // Concatenating with string.Empty turns the counts into text. coinsEarned reads as 0
            // when it was never stored.
            GameObject.Find("servedCount").GetComponent<tk2dTextMesh>().text = string.Empty + GameManager.Instance.servedCount;
            GameObject.Find("missedCount").GetComponent<tk2dTextMesh>().text = string.Empty + GameManager.Instance.missedCount;
            GameObject.Find("TotalCount").GetComponent<tk2dTextMesh>().text = string.Empty + PlayerPrefs.GetInt("coinsEarned");
        }
    }
    void mainMenuPressed()
    {
        // AudioListener.pause is global, so it is cleared before leaving; otherwise the next scene
        // would start silent after a pause.
        AudioListener.pause = false;
        GameObject.Find("btnSound").GetComponent<AudioSource>().Play();
        Application.LoadLevel("MainMenu");
    }

    void showCloseDialog()
    {
        GameObject.Find("POP UP").GetComponent<AudioSource>().Play();
        iTween.MoveTo(GameObject.Find("closeDialog"), iTween.Hash("x", 0, "time", 2.0f, "easetype", iTween.EaseType.linear));
    }

    void resume()
    {
        // Resuming puts back the mute choice that pausePressed saved before muting.
        AudioListener.pause = isMute;
        PlayerPrefsX.SetBool("IS_MUTE", isMute);
        GameObject.Find("btnSound").GetComponent<AudioSource>().Play();
        isPause = false;
        // Slides the pause dialog off to x -12. Retagging every character "play" restarts their
        // life bar ticks.
        iTween.MoveTo(GameObject.Find("pauseDialog"), iTween.Hash("x", -12.0f, "time", 2.0f, "easetype", iTween.EaseType.linear));
        GameManager.Instance.isPauseGame = false;
        for (int i = 0; i < GameManager.Instance.characterArr.Count; i++)
        {
            Character chdetailObj = GameManager.Instance.characterArr[i];
            chdetailObj.newCharacter.tag = "play";
        }
    }

    void pausePressed()
    {
        if (!isPause)
        {
            GSSdk.Instance.ShowSequence(1);
            // Pausing saves the player's mute choice, stores IS_MUTE as true and pauses all audio,
            // so the btnSound played next is also silenced.
            isMute = PlayerPrefsX.GetBool("IS_MUTE");
            PlayerPrefsX.SetBool("IS_MUTE", true);
            AudioListener.pause = true;
            GameObject.Find("btnSound").GetComponent<AudioSource>().Play();
            GameManager.Instance.isPauseGame = true;
            isPause = true;
            for (int i = 0; i < GameManager.Instance.characterArr.Count; i++)
            {
                Character chdetailObj = GameManager.Instance.characterArr[i];
                chdetailObj.newCharacter.tag = "pause";
            }
            // Played while the listener is still paused.
            GameObject.Find("POP UP").GetComponent<AudioSource>().Play();
            iTween.MoveTo(GameObject.Find("pauseDialog"), iTween.Hash("x", 0.0f, "time", 2.0f, "easetype", iTween.EaseType.linear));
        }
    }

    void Update()
    {

        // The flag is polled every frame and cleared first, so each store return is handled once.
        // setCounter runs once per character and not at all when none are present.
        if (GameManager.Instance.pauseStoreScene)
        {
            GameManager.Instance.pauseStoreScene = false;
            for (int i = 0; i < GameManager.Instance.characterArr.Count; i++)
            {
                Character chdetailObj = GameManager.Instance.characterArr[i];
                chdetailObj.newCharacter.tag = "play";
                GameManager.Instance.setCounter();

            }
            GameManager.Instance.isPauseGame = false;
            isPause = false;
        }


    }



}
