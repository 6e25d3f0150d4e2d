/*
 * Lets the player drag this object with the mouse and records a black world-space trail of its
 * positions. Awake creates the LineRenderer and an empty point list. OnMouseDown hides the cursor
 * and stores the offset between object and pointer. Each OnMouseDrag moves the object and appends
 * any new position to the shared list and line. OnMouseUp shows the cursor again. Each handler
 * raises its matching event last, after its own state changes.
 */
using UnityEngine;
using System.Collections.Generic; 

[RequireComponent(typeof(BoxCollider))]
public class DragLine : MonoBehaviour 
{
	/// <summary>
	/// Private and never assigned here, so screenPoint.z stays 0 and is the depth given to every
	/// ScreenToWorldPoint call.
	/// </summary>
	Vector3 screenPoint;
	Vector3 offset;
	LineRenderer line;

	public event System.Action ActionDownEvent;
	public event System.Action ActionMoveEvent;
	public event System.Action ActionUpEvent;

	private bool isMousePressed;
	List<Vector3> pointsList;
	Vector3 mousePos;
	bool operationDone=true;

	void Awake ()
	{
		// Sorting order 9 and world-space points keep the trail in scene coordinates rather than
		// relative to the moving object.
		line = gameObject.AddComponent<LineRenderer>();
		line.material = new Material(Shader.Find("Sprites/Default"));
		line.material.color=Color.black;
		line.SetVertexCount(0);
		line.SetWidth(0.05f,0.05f);
		line.sortingOrder=9;
		line.useWorldSpace=true;
		isMousePressed = false;
		pointsList = new List<Vector3>();
	}

	void OnMouseDown()
	{
		isMousePressed = true;
		// The list is never cleared, so a new drag keeps the earlier trail and extends it.
		line.SetVertexCount(pointsList.Count);
		offset = gameObject.transform.position -
			Camera.main.ScreenToWorldPoint( new Vector3(Input.mousePosition.x, Input.mousePosition.y, screenPoint.z) ); 
		Screen.showCursor=false;

		if (ActionDownEvent != null)
		{
			ActionDownEvent ();
		}
	}
	
	void OnMouseDrag()
	{
		Vector3 curScreenPoint = new Vector3(Input.mousePosition.x, Input.mousePosition.y, screenPoint.z);
		Vector3 curPosition = Camera.main.ScreenToWorldPoint(curScreenPoint) + offset;
		// Converting the Vector2 back to a position sets z to 0, with fixed x and y shifts added
		// to the pointer position.
		transform.position= new Vector2(curPosition.x+0.19f,curPosition.y-0.32f);

		mousePos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
		mousePos.z = 0;
		//If the line does not contains the point add it!
		if(!pointsList.Contains(curPosition))
		{
			pointsList.Add(curPosition);
			line.SetVertexCount(pointsList.Count);
			line.SetPosition(pointsList.Count - 1, pointsList[pointsList.Count - 1]);
		}

		if (ActionMoveEvent != null)
		{
			ActionMoveEvent ();
		}

	}
	
	void OnMouseUp()
	{
		isMousePressed = false;
		Screen.showCursor=true;

		if (ActionUpEvent != null)
		{
			ActionUpEvent ();
		}
	}
}
