/*
 * Animates a menu scene and routes its button presses. Start raises some effect layers, sets two
 * plants swaying and springs three buttons into place; the dressUp tween takes longest and then
 * calls buttonEffect, which loops the buttons. Each press handler plays the shared click sound,
 * logs the choice, resets GameManager, stores a character number and loads a scene.
 */
using UnityEngine;

public class selection : MonoBehaviour
{
    void buttonEffect()
    {
        // Each pingPong tween runs to its target and back forever, starting from wherever the
        // spring entrance left the object.
        iTween.MoveTo(GameObject.Find("dressUp"), iTween.Hash("x", 1.553459f, "y", -2.769373f, "time", 5.4f, "easetype", iTween.EaseType.linear, "looptype", iTween.LoopType.pingPong));
        iTween.MoveTo(GameObject.Find("feed"), iTween.Hash("x", -1.138554f, "y", -0.4895567f, "time", 4.4f, "easetype", iTween.EaseType.linear, "looptype", iTween.LoopType.pingPong));
        // Speed is given instead of time, so the swing's duration depends on how far cleanUp must
        // turn.
        iTween.RotateTo(GameObject.Find("cleanUp"), iTween.Hash("z", -2f, "loopType", iTween.LoopType.pingPong, "speed", 5f, "easeType", iTween.EaseType.linear));
    }
    
    // Use this for initialization
    void Start()
    {
        Debug.Log("on start");
        GameObject.Find("waterDrops").renderer.sortingOrder = 12;
        GameObject.Find("foodSmoke").renderer.sortingOrder = 12;
        GameObject.Find("Water Fountain").renderer.sortingOrder = 12;
        // The string concatenation looks up the object named Water Fountain3, which is placed
        // below the other layers.
        GameObject.Find("Water Fountain" + 3).renderer.sortingOrder = 1;
        iTween.RotateTo(GameObject.Find("plant1"), iTween.Hash("z", 5.15f, "time", 0.5f, "easetype", iTween.EaseType.linear, "looptype", iTween.LoopType.pingPong));
        iTween.RotateTo(GameObject.Find("plant2"), iTween.Hash("z", 3.29f, "time", 0.5f, "easetype", iTween.EaseType.linear, "looptype", iTween.LoopType.pingPong));
        // An empty oncomplete string gives this tween no callback.
        iTween.MoveTo(GameObject.Find("cleanUp"), iTween.Hash("x", 2.03f, "time", 1.4f, "easetype", iTween.EaseType.spring, "oncomplete", string.Empty, "oncompletetarget", gameObject));
        iTween.MoveTo(GameObject.Find("feed"), iTween.Hash("x", -1.043194f, "time", 3.4f, "easetype", iTween.EaseType.spring, "oncomplete", string.Empty, "oncompletetarget", gameObject));
        iTween.MoveTo(GameObject.Find("dressUp"), iTween.Hash("x", 1.978464f, "time", 5.4f, "easetype", iTween.EaseType.spring, "oncomplete", "buttonEffect", "oncompletetarget", gameObject));

        // Sequence 1 is shown only while the REMOVEADS_LOCKED preference reads true.
        if (PlayerPrefsX.GetBool("REMOVEADS_LOCKED"))
        {
            GSSdk.Instance.ShowSequence(1);
        }
        GSSdk.Instance.LogScreen("Selection Scene");
    }

    void BackBtn()
    {
        GameObject.Find("btnSound").GetComponent<AudioSource>().Play();
        Application.LoadLevel("MainMenu");
    }

    void cleanUpPressed()
    {
        GameObject.Find("btnSound").GetComponent<AudioSource>().Play();
        GSSdk.Instance.LogScreen("cleanUp selected");
        // resetValues runs before selectedCharacter is set, so the reset cannot overwrite the new
        // choice.
        GameManager.Instance.resetValues();
        // Numbers 1, 2 and 3 go with CleanScene, FeedScene and DressUpScene.
        GameManager.Instance.selectedCharacter = 1;
        Application.LoadLevel("CleanScene");
    }

    void feedUpPressed()
    {
        GameObject.Find("btnSound").GetComponent<AudioSource>().Play();
        GSSdk.Instance.LogScreen("girl selected");
        GameManager.Instance.resetValues();
        GameManager.Instance.selectedCharacter = 2;
        Application.LoadLevel("FeedScene");
    }

    void dressUpPressed()
    {
        GameObject.Find("btnSound").GetComponent<AudioSource>().Play();
        GSSdk.Instance.LogScreen("girl selected");
        GameManager.Instance.resetValues();
        GameManager.Instance.selectedCharacter = 3;
        Application.LoadLevel("DressUpScene");
    }

}
