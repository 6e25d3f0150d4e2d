/*
 * Blinks the sprite on a fixed rhythm: hidden for 3 seconds, shown for 0.08 seconds, repeated by
 * the coroutine restarting itself.
 */
using UnityEngine;
using System.Collections;

public class Blinkeye : MonoBehaviour {
	private float time = 0f;
	// Use this for initialization
	void Start () {
		StartCoroutine( blinkEffect() );
	}
		
	IEnumerator blinkEffect(){
			gameObject.GetComponent<tk2dSprite>().color = new Color(1f,1f, 1f, 0f);
			yield return new WaitForSeconds(3f);
			gameObject.GetComponent<tk2dSprite>().color = new Color(1f,1f, 1f, 1f);
			yield return new WaitForSeconds(0.08f);
			StartCoroutine( blinkEffect() );	
	}
}
