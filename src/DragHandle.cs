/*
 * Drags a handle along a vertical track. The pointer's world position, kept at its grab offset,
 * moves the handle only while y is strictly between -3.030296 and -1.380335. While it moves, x is
 * pinned to 0.09928334. Down, move and up events go to listeners.
 */
using UnityEngine;
[RequireComponent(typeof(BoxCollider))]
public class DragHandle : MonoBehaviour {
	     
		public event System.Action ActionDownEvent;
		public event System.Action ActionMoveEvent;
		public event System.Action ActionUpEvent;
		 
 
     private Vector3 screenPoint;
     private Vector3 offset;
     
     private int currentposx;
     private int currentposy;
      
	 void OnMouseDown() {
        offset = gameObject.transform.position - Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y,screenPoint.z));
          Screen.showCursor = false;
         
         if ( ActionDownEvent != null )
            ActionDownEvent();
     }

     void OnMouseDrag(){
     
	 	Vector3 mousepos = new Vector3(Input.mousePosition.x , Input.mousePosition.y , screenPoint.z); 
	 	Vector3 curpos = Camera.main.ScreenToWorldPoint(mousepos) + offset;
	 	
	 	// Outside this range the handle stays at its last position, but ActionMoveEvent still
	 	// fires.
	 	if(curpos.y < -1.380335f && curpos.y > -3.030296f ){ 
	 	// The Vector2 is widened to a Vector3 with z 0.
	 	transform.position = new Vector2(0.09928334f , curpos.y) ;
	 	} 
	 	if ( ActionMoveEvent != null )
            ActionMoveEvent();
     }
     void OnMouseUp() {
     	 Screen.showCursor = true;
		if ( ActionUpEvent != null )
            ActionUpEvent();
     } 
}
