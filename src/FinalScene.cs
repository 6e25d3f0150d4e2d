/*
 * Runs the final scene's menu. On start it may show a rating dialog, and its handlers toggle a
 * settings group, return home or ask for confirmation before a replay.
 * GameManager.Instance.isRatingDialog is raised while the rating dialog is shown, and it makes
 * homeBtnPressed and replayBtnPressed do nothing beyond their first sound. The replay confirmation
 * is a manual swap of state: replayBtnPressed shows the black sheet, the dialog and the yes and no
 * buttons and disables the four main tk2dButtons, and replayYes and replayNo undo exactly those
 * changes. An object added to one of the three must be added to all of them.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class FinalScene : MonoBehaviour
{

    private GameObject finalHair2;
    private GameObject settingBtn;
    public GameObject finalBtns;
    private bool isSettingMenu;

    void Start()
    {
        Debug.Log("in finaaaaaaal scene");
        GSSdk.Instance.LogScreen("On Final Scene");
        StartCoroutine(ShowRateUsDialog());
    }


    public IEnumerator ShowRateUsDialog()
    {
        // The dialog appears only while the RatingDialogs flag is false. isRatingDialog is raised
        // at once, before the 1 s delay, so the buttons are blocked during the wait too.
        if (!PlayerPrefsX.GetBool("RatingDialogs"))
        {
            GameObject.Find("DIALOGUE BOX POP").GetComponent<AudioSource>().Play();
            GameManager.Instance.isRatingDialog = true;
            yield return new WaitForSeconds(1.0f);
            // Bounces RatingDialog to the origin over 1 s.
            iTween.MoveTo(GameObject.Find("RatingDialog"), iTween.Hash("position", new Vector3(0, 0, 0), "easeType", iTween.EaseType.easeOutBounce, "time", 1.0f, "oncompletetarget", gameObject));

        }
        // Set on every run of the coroutine, whether or not the dialog was shown.
        PlayerPrefsX.SetBool("isRatingFirstTime", true);
    }
  


	// Update is called once per frame
	void Update () {
	}

    void SettingButtonUp()
    {
        GameObject.Find("DIALOGUE BOX POP").GetComponent<AudioSource>().Play();
        // isSettingMenu starts false, so the first press shows finalBtns and the next press hides
        // them.
        if (!isSettingMenu)
        {
            isSettingMenu = true;
            finalBtns.SetActive(true);
        }
        else
        {
            isSettingMenu = false;
            finalBtns.SetActive(false);
        }
        
    }

    public void homeBtnPressed()
    {
        GameObject.Find("btnSound").GetComponent<AudioSource>().Play();
        if (!GameManager.Instance.isRatingDialog)
        {
            GameObject.Find("btnSound").GetComponent<AudioSource>().Play();
            GSSdk.Instance.LogScreen("Home Button Clicked");
            Debug.Log("homeBtnPressed");
            // GameManager values are reset before build index 1 loads, so the next scene starts
            // from them.
            GameManager.Instance.resetValues();
            Application.LoadLevel(1);
        }
    }

    public void replayBtnPressed()
    {
        GameObject.Find("DIALOGUE BOX POP").GetComponent<AudioSource>().Play();
        if (!GameManager.Instance.isRatingDialog)
        {
            GameObject.Find("btnSound").GetComponent<AudioSource>().Play();
            Debug.Log("replayBtnPressed");
            GameObject.Find("blackSheet").renderer.enabled = true;
            // With the main buttons disabled, only yes and no can respond while the dialog is up.
            GameObject.Find("Btn_camera").GetComponent<tk2dButton>().enabled = false;
            GameObject.Find("Btn_facebook").GetComponent<tk2dButton>().enabled = false;
            GameObject.Find("Btn_Home").GetComponent<tk2dButton>().enabled = false;
            GameObject.Find("Btn_replay").GetComponent<tk2dButton>().enabled = false;
            GameObject.Find("replayDialog").renderer.enabled = true;
            GameObject.Find("noBtn").renderer.enabled = true;
            GameObject.Find("yesBtn").renderer.enabled = true;
            iTween.PunchScale(GameObject.Find("replayDialog"), iTween.Hash("x", 0.3, "y", 0.3, "time", 1f, "oncompletetarget", gameObject));
            GameObject.Find("noBtn").GetComponent<tk2dButton>().enabled = true;
            GameObject.Find("yesBtn").GetComponent<tk2dButton>().enabled = true;
        }
    }

    void replayYes()
    {
        GameObject.Find("btnSound").GetComponent<AudioSource>().Play();
        GSSdk.Instance.LogScreen("Replay Button Clicked");
        GameObject.Find("noBtn").GetComponent<tk2dButton>().enabled = false;
        GameObject.Find("yesBtn").GetComponent<tk2dButton>().enabled = false;
        GameObject.Find("noBtn").renderer.enabled = false;
        GameObject.Find("yesBtn").renderer.enabled = false;
        GameObject.Find("replayDialog").renderer.enabled = false;
        GameObject.Find("Btn_camera").GetComponent<tk2dButton>().enabled = true;
        GameObject.Find("Btn_facebook").GetComponent<tk2dButton>().enabled = true;
        GameObject.Find("Btn_Home").GetComponent<tk2dButton>().enabled = true;
        GameObject.Find("Btn_replay").GetComponent<tk2dButton>().enabled = true;
        GameObject.Find("blackSheet").renderer.enabled = false;
        // After restoring the screen, replayYes resets GameManager and loads build index 2.
        // replayNo makes the same restore without leaving the scene.
        GameManager.Instance.resetValues();
        Application.LoadLevel(2);
    }

    void replayNo()
    { 
        GameObject.Find("btnSound").GetComponent<AudioSource>().Play();
        GameObject.Find("noBtn").GetComponent<tk2dButton>().enabled = false;
        GameObject.Find("yesBtn").GetComponent<tk2dButton>().enabled = false;
        GameObject.Find("noBtn").renderer.enabled = false;
        GameObject.Find("yesBtn").renderer.enabled = false;
        GameObject.Find("replayDialog").renderer.enabled = false;
        GameObject.Find("Btn_camera").GetComponent<tk2dButton>().enabled = true;
        GameObject.Find("Btn_facebook").GetComponent<tk2dButton>().enabled = true;
        GameObject.Find("Btn_Home").GetComponent<tk2dButton>().enabled = true;
        GameObject.Find("Btn_replay").GetComponent<tk2dButton>().enabled = true;
        GameObject.Find("blackSheet").renderer.enabled = false;
    }
    
 

}
