/*
 * Keeps this object across scene loads and applies the IS_MUTE preference to all audio each frame.
 */
using UnityEngine;

public class MusicHandler : MonoBehaviour {

	void Start () {

		DontDestroyOnLoad(gameObject);
	}

	void Update () {
		// Reading the flag every frame means a mute toggle elsewhere takes effect on the next
		// frame without any notification.
		if(PlayerPrefsX.GetBool("IS_MUTE"))
		{
			AudioListener.pause=true;
		}
		else
		{
			AudioListener.pause=false;
		}
	}
}
