/*
 * Swings the object between 25 and -25 degrees on x forever, with each one-second tween starting
 * the other when it completes.
 */
using UnityEngine;

public class rotation : MonoBehaviour {

    // Use this for initialization
    void Start () {
        rotate1();
    }
    
    // Update is called once per frame
    void Update () {
    
    }

    public void rotate1(){
        // The oncomplete callback names rotate2 by string, so renaming that method silently breaks
        // the loop.
        iTween.RotateTo(gameObject, iTween.Hash("x", 25, "time", 1.0f, "oncomplete", "rotate2", "oncompletetarget", transform.gameObject));

    }
    public void rotate2(){
        iTween.RotateTo(gameObject, iTween.Hash("x", -25, "time", 1.0f, "oncomplete", "rotate1", "oncompletetarget", transform.gameObject));

    }
}
