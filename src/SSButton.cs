/*
 * Turns a tk2dSprite into a tap target: each frame Update checks whether the mouse or touch was
 * released inside the sprite's screen rectangle and, if so, raises TouchDown_Click_Event for any
 * subscribers. Press-down inside the rectangle does nothing, and the release is not tied to where
 * the press began.
 */
using UnityEngine;
using System;

public class SSButton : MonoBehaviour
{
		tk2dSprite sprite;
		private iTween.EaseType easeType; 
		public event Action TouchDown_Click_Event;

		public Sprite texture1;
		public Sprite texture2;


		private float speed = 10;
		GameObject obj;

		MeshRenderer render;

		// Use this for initialization
		void Start ()
		{
				Debug.Log ("Second");
				sprite = GetComponent<tk2dSprite> ();

		}

		// Update is called once per frame
		void Update ()
		{

				// Flips y so the point uses a top-left origin, matching the rectangle built by
				// createRect.
				Vector2 touchPoint = new Vector2 (Input.mousePosition.x, Screen.height - Input.mousePosition.y);

				if (Input.GetMouseButtonDown (0)) {
						if (createRect ().Contains (touchPoint)) {

						}
				} else if (Input.GetMouseButtonUp (0)) {
						if (createRect ().Contains (touchPoint)) {
								if (TouchDown_Click_Event != null) {
										TouchDown_Click_Event ();
								}

						}
				}
		}


		/// <summary>
		/// Centres a rectangle on the sprite's screen position, using the bounds scaled by 100 and
		/// passed through Utils.getX and getY as width and height; the y of the position is flipped
		/// to a top-left origin like touchPoint.
		/// </summary>
		Rect createRect ()
		{
				return new Rect (Camera.main.WorldToScreenPoint (this.transform.position).x - Utils.getX (sprite.GetBounds ().size.x * 100) / 2,
		                              Screen.height - Camera.main.WorldToScreenPoint (this.transform.position).y - Utils.getY (sprite.GetBounds ().size.y * 100) / 2,
						      Utils.getX (sprite.GetBounds ().size.x * 100),
						      Utils.getY (sprite.GetBounds ().size.y * 100));
		}
		

}
