/*
 * Blinks the sprite forever: the coroutine makes it fully transparent, waits time seconds, makes
 * it opaque, waits again, then restarts itself.
 */
using UnityEngine;
using System.Collections;

public class BlinkEffect : MonoBehaviour {

	public float time = 0f;
	// Use this for initialization
	void Start () {
		StartCoroutine( blinkEffect() );
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
	IEnumerator blinkEffect(){
			gameObject.GetComponent<tk2dSprite>().color = new Color(1f,1f, 1f, 0f);
			yield return new WaitForSeconds(time);
			gameObject.GetComponent<tk2dSprite>().color = new Color(1f,1f, 1f, 1f);
			yield return new WaitForSeconds(time);
			// Each cycle starts a fresh coroutine instead of looping.
			StartCoroutine( blinkEffect() );	
	}
}
