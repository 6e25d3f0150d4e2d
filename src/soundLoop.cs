using UnityEngine;

public class soundLoop : MonoBehaviour {

	GameObject sound;
	
	// Use this for initialization
	void Start () {
		sound = GameObject.Find("OPERATE - DELIVERY SCENE");
		// Keeps the music object alive across scene loads so playback continues.
		DontDestroyOnLoad (sound);
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
