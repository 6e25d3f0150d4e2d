/*
 * Wanders the object forever. Each iTween move goes to a random point inside the configured
 * rectangle over moveTime seconds. Its completion callback then starts the next move.
 */
using UnityEngine;

public class RandomMovement : MonoBehaviour {
	public float minWidth;
	public float maxWidth;
	public float minHeight;
	public float maxHeight;
	public float moveTime;
	// Use this for initialization
	void Start () {
	
		iTween.MoveTo(gameObject, iTween.Hash("x",GetRandomNumber(minWidth,maxWidth),"y", GetRandomNumber(minHeight,maxHeight),"time",moveTime,"onComplete", "changePositon","onCompleteTarget", gameObject,"easeType", iTween.EaseType.linear));
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// iTween calls this by name through onComplete, so renaming it breaks the loop.
	/// </summary>
	private void changePositon()
	{
		iTween.MoveTo(gameObject, iTween.Hash("x",GetRandomNumber(minWidth,maxWidth),"y", GetRandomNumber(minHeight,maxHeight),"time",moveTime,"onComplete", "changePositon","onCompleteTarget", gameObject,"easeType", iTween.EaseType.linear));
	}
	
	public float GetRandomNumber(float minimum, float maximum)
	{
		// The float overload of Range can return either bound.
		return UnityEngine.Random.Range(minimum, maximum);
	}
}
