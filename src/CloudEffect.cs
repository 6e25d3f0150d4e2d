/*
 * Slides the object linearly to (finalx, finaly), then back to (initialx, initialy), each leg
 * lasting time seconds, then removes this component.
 */
using UnityEngine;
using System.Collections;

public class CloudEffect : MonoBehaviour {

	public float time = 1.5f;
	public float initialx = 0.1683205f;
	public float initialy = -5.829978f;
	public float finalx = 0.1683205f;
	public float finaly = -0.41f;

	// Use this for initialization
	void Start () {
		moveLeft();
	}
	
	void moveLeft(){
		StartCoroutine( reposition() );
		iTween.MoveTo(gameObject, iTween.Hash("x",finalx ,"y",finaly ,"time",time ,"easeType",iTween.EaseType.linear));
	}

	IEnumerator reposition(){
		print ("reposition");
		yield return new WaitForSeconds(time);
		print ("reposition22");
		iTween.MoveTo(gameObject, iTween.Hash("x",initialx ,"y",initialy ,"time",time ,"easeType",iTween.EaseType.linear));	
		yield return new WaitForSeconds(time);
		// Only the component is removed, so the object stays where the return move left it.
		Destroy(gameObject.GetComponent<CloudEffect>() );	
	}

	// Update is called once per frame
	void Update () {
		 
	}
}
