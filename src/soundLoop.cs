using UnityEngine;

public class soundLoop : MonoBehaviour {

	static GameObject sound;
	
	// Use this for initialization
	void Start () {
		GameObject found = GameObject.Find("OPERATE - DELIVERY SCENE");
		// A copy that a later visit to this scene brings is destroyed, so only one plays.
		if (sound != null && sound != found) {
			Destroy (found);
			return;
		}
		sound = found;
		// Keeps the music object alive across scene loads so playback continues.
		DontDestroyOnLoad (sound);
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
