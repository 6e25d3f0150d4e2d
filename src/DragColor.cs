/*
 * Lets the player drag the object with the pointer. On every drag frame it places a copy of
 * DepthMask under the pointer, parented to MaskClone, so the path is traced. It raises down, move
 * and up events for listeners.
 */
using UnityEngine;
/// <summary>
/// The OnMouse callbacks below need a collider to fire.
/// </summary>
[RequireComponent(typeof(BoxCollider))]
public class DragColor : MonoBehaviour {
	     
		public event System.Action ActionDownEvent;
		public event System.Action ActionMoveEvent;
		public event System.Action ActionUpEvent; 
 
     /// <summary>
     /// Its z is the depth given to ScreenToWorldPoint; nothing here sets it, so it stays 0.
     /// </summary>
     private Vector3 screenPoint;
     private Vector3 offset;
 	
 	 public GameObject MaskClones;
	 public GameObject MaskObject;
	 
	 void OnMouseDown() { 
	 	// These are found again on each press and used by OnMouseDrag, so both must exist in the
	 	// scene before a drag starts.
	 	MaskClones = GameObject.Find ("MaskClone");
		MaskObject = GameObject.Find ("DepthMask"); 
        // The offset keeps the grab point fixed, so the object follows the pointer without its
        // centre jumping to it.
        offset = gameObject.transform.position - Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y,screenPoint.z));
          Screen.showCursor = false;
         
         if ( ActionDownEvent != null )
            ActionDownEvent();
     }

     void OnMouseDrag(){
     
	 	Vector3 mousepos = new Vector3(Input.mousePosition.x , Input.mousePosition.y , screenPoint.z);
	 	Vector3 curpos = Camera.main.ScreenToWorldPoint(mousepos) + offset; 
	 	transform.position =  curpos;
	 	// The copy is spawned at x − 0.55 and then moved on the next line, so it ends exactly at
	 	// curpos with z 0.
	 	GameObject place = (GameObject)Instantiate(MaskObject, new Vector3(curpos.x - 0.55f , curpos.y, 0), Quaternion.identity); 
	 	place.transform.parent = MaskClones.transform;
	 	place.transform.position = new Vector3(curpos.x  ,curpos.y, 0); 
		
		if ( ActionMoveEvent != null )
            ActionMoveEvent();
     }
     void OnMouseUp() {
     	 Screen.showCursor = true;
		if ( ActionUpEvent != null )
            ActionUpEvent();
     } 
}
