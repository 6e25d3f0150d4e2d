/*
 * Pulses a tk2dSprite's alpha between about 0 and 1 forever, stepping it by speed once per frame,
 * so the cycle time depends on frame rate; it fades out first because alphaVal starts at 1 with
 * decAlpha true.
 */
using UnityEngine;

public class GlowEffect : MonoBehaviour {

	public float speed;
	float alphaVal=1f;
	bool decAlpha=true;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		if(decAlpha)
		{
			decreaseAlpha();
		}else{
			increaseAlpha();
		}
	}
	
	void decreaseAlpha()
	{
		// Reaching a bound only flips direction, so each turn costs one frame with no change; with
		// speed 0.25 the alpha runs 1, 0.75, 0.5, 0.25, 0, then climbs back.
		if(alphaVal<=0f)
		{
			decAlpha=false;
		}else{
			alphaVal-=speed;
			gameObject.GetComponent<tk2dSprite>().color=new Color(1f,1f,1f,alphaVal);
		}
	}
	
	void increaseAlpha()
	{
		if(alphaVal>=1f)
		{
			decAlpha=true;
		}else{
			alphaVal+=speed;
			gameObject.GetComponent<tk2dSprite>().color=new Color(1f,1f,1f,alphaVal);
		}
	}
}
