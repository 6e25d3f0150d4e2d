/*
 * Animates the splash scene and then moves on. Start sets looping tweens for the birds, cloud,
 * plants and ship rocking, plus one-way moves for the moon and ship, then starts two coroutines.
 * dolphin repeats a short jump at random intervals for as long as the scene is alive. playScene
 * loads build index 1 after 5.3 s, which ends every tween and coroutine here.
 */
using UnityEngine;
using System.Collections;

public class Splash : MonoBehaviour
{
		
		// Use this for initialization
		void Start ()
		{
				iTween.MoveTo (GameObject.Find ("Birds"), iTween.Hash ("x", -10.26f, "time", 8.5f, "easetype", iTween.EaseType.linear, "looptype", iTween.LoopType.loop));
				iTween.MoveTo (GameObject.Find ("Cloud"), iTween.Hash ("x", 12.6f, "time", 15.5f, "easetype", iTween.EaseType.linear, "looptype", iTween.LoopType.loop));
				iTween.MoveTo (GameObject.Find ("moon"), iTween.Hash ("x", -0.81f, "time", 25.5f, "easetype", iTween.EaseType.linear));
				iTween.RotateTo (GameObject.Find ("plant1"), iTween.Hash ("z", -10.21f, "time", 2.5f, "easetype", iTween.EaseType.linear, "looptype", iTween.LoopType.pingPong));
				iTween.RotateTo (GameObject.Find ("plant2"), iTween.Hash ("z", -4.12f, "time", 2.5f, "easetype", iTween.EaseType.linear, "looptype", iTween.LoopType.pingPong));
				iTween.MoveTo (GameObject.Find ("ship"), iTween.Hash ("x", -2.47f, "time", 15.5f, "easetype", iTween.EaseType.linear));
				iTween.RotateTo (GameObject.Find ("ship"), iTween.Hash ("z", -6.33f, "time", 2.5f, "easetype", iTween.EaseType.linear, "looptype", iTween.LoopType.pingPong));
				StartCoroutine (dolphin ());
				StartCoroutine (playScene ());
		}
		
		IEnumerator dolphin ()
		{
				// Random.Range with int arguments excludes the maximum, so the dolphin appears 1,
				// 2 or 3 units right of where it last rested.
				GameObject.Find ("dolphin").transform.position = new Vector2 (GameObject.Find ("dolphin").transform.position.x + Random.Range (1, 4), GameObject.Find ("dolphin").transform.position.y);
				GameObject.Find ("dolphin").renderer.enabled = true;
				GameObject.Find ("dolphin").GetComponent<tk2dSpriteAnimator> ().Play ();
				yield return new WaitForSeconds (0.7f);
				GameObject.Find ("dolphin").GetComponent<tk2dSpriteAnimator> ().Stop ();
				GameObject.Find ("dolphin").renderer.enabled = false;
				// Resets to a fixed spot after each jump so the random offsets do not add up
				// across repeats.
				GameObject.Find ("dolphin").transform.position = new Vector2 (-0.81f, 1.63f);
				// Waits 1 to 3 whole seconds, then starts a fresh coroutine instead of looping, so
				// one new coroutine begins per jump.
				yield return new WaitForSeconds (Random.Range (1, 4));
				StartCoroutine (dolphin ());
		}

		// Update is called once per frame
		void Update ()
		{
		
		}
		
		IEnumerator playScene ()
		{
				yield return new WaitForSeconds (5.3f);
				// Loads by build index, so the splash depends on the next scene sitting at index 1
				// in the build settings.
				Application.LoadLevel (1);
		}
		
		public void buttonPressed ()
		{
				Debug.Log ("button pressed");
		}
}
