/*
 * Spins the object endlessly around its z axis using a looping linear iTween rotation.
 */
using UnityEngine;

public class RotateTyre : MonoBehaviour {

	void Start () {

		iTween.RotateBy(gameObject,iTween.Hash("z",-10,"easetype",iTween.EaseType.linear,"looptype",iTween.LoopType.loop));
	}

}
