/*
 * Drags order items onto customers with the same press, move, match and release flow as Drag.cs.
 * Here a customer accepts items only while its isCheckMiss is true, and a served order updates the
 * servedCount label. After serving, customers with idNo 5 or higher slide off to x = 13 and
 * deleteCharacter removes them. Lower ids walk back to their idle spot through
 * moveCharacterBackward and destroyCharacter. Either tween ends by calling changeFlag to free the
 * slot, and the coroutine then asks GamePlay for the next customer.
 */
using System.Collections;
using System.Collections.Generic;
using System;
using UnityEngine;
[RequireComponent(typeof(BoxCollider))]
public class DragBeach : UnityEngine.MonoBehaviour {

	Vector3 initialPos;
	Vector3 screenPoint;
	Vector3 offset;
	bool canDrag;
	int sortingOrder;
	bool canCount=true;
	int i = 13;
	
	public event Action ActionDownEvent;
	
	public event Action ActionMoveEvent;
	
	public event Action ActionUpEvent;
	
	
	
	void OnMouseDown(){
		initialPos.x =transform.position.x;
		initialPos.y =transform.position.y;
		sortingOrder = gameObject.renderer.sortingOrder;
		// Subtracting the cursor's world point keeps the grabbed spot under the cursor;
		// OnMouseDrag adds this offset back each frame.
		offset = gameObject.transform.position - UnityEngine.Camera.main.ScreenToWorldPoint(new Vector3(UnityEngine.Input.mousePosition.x,UnityEngine.Input.mousePosition.y,screenPoint.z));
		UnityEngine.Screen.showCursor=false;
		
		if(ActionDownEvent!=null) {
			ActionDownEvent();
		}
		// Only the five order item names enable dragging and reset the once-only counter flag;
		// other objects keep whatever canDrag already holds.
		if(this.gameObject.name.Contains("slush") ||
			this.gameObject.name.Contains("fries") ||
			this.gameObject.name.Contains("lime") ||
			this.gameObject.name.Contains("icecream") ||
			this.gameObject.name.Contains("sunblock")
		)
		{
		canDrag= true;
		canCount=true;
		}
		// Order 33 lifts the held item over customer parts, whose orders stay far lower; OnMouseUp
		// restores the saved value.
		gameObject.renderer.sortingOrder =33;
	}
	
	private void OnMouseDrag(){
		if(canDrag)
		{
			Vector3 curscreenPoint = new Vector3(UnityEngine.Input.mousePosition.x,UnityEngine.Input.mousePosition.y,screenPoint.z);
			
			Vector3 curpos = UnityEngine.Camera.main.ScreenToWorldPoint(curscreenPoint) + offset;
			transform.position = curpos;
			
			if(ActionMoveEvent!=null) {
				ActionMoveEvent();
			}	
			
			
			for(int i=0; i<GameManager.Instance.characterArr.Count; i++)
			{
				var obj = GameManager.Instance.characterArr[i];
				for(int j=0; j < obj.newCharacter.transform.GetChild(2).gameObject.transform.childCount; j++)
				{
					var charObj=	obj.newCharacter.transform.GetChild(2).transform.GetChild(j).gameObject;
					// orderCompleted clears isCheckMiss, so a customer who is leaving no longer
					// accepts items.
					if(obj.isCheckMiss)
					{
					if(charObj.collider)
					{
						if(gameObject.collider.bounds.Intersects(charObj.collider.bounds) && !GameManager.Instance.isPauseGame && gameObject.name == charObj.name)
						{	
							canDrag =false;
							// Count is read before Remove, so 1 means this was the last item.
							// Otherwise the tray sound plays, and the object, with its collider
							// disabled, is handed through GameManager to GamePlay.
							if(obj.orderList.Count <=1)
							{
								updateCounter();
								obj.orderList.Remove(charObj.name);
								
								UnityEngine.Object.Destroy(charObj);
								StartCoroutine(orderCompleted(obj));
							}
							else
							{
								GameObject.Find("gameplay_order_itemplacementontray").GetComponent<UnityEngine.AudioSource>().Play();
								updateCounter();
								obj.orderList.Remove(charObj.name);
								UnityEngine.Object.Destroy(charObj);
								this.gameObject.GetComponent<BoxCollider>().enabled=false;
								GameManager.Instance.DragableObj=gameObject;
								GameManager.Instance.DragableObjPos =initialPos;
								GameObject.Find("GamePlay").SendMessage("attatchCollider");
							}
						}
					}
				}
			}
		}
		}
	}
	void updateCounter()
	{
		if(canCount)
		{canCount =false;
			GameManager.Instance.updateCounter(this.gameObject.name);
			GameManager.Instance.myObjects=this.gameObject;
		}
	}
	
	private void OnMouseUp(){
		if (this.gameObject != GameObject.Find ("machine")) {
			transform.position = new Vector2 (initialPos.x, initialPos.y);
		}
		UnityEngine.Screen.showCursor=true;
		
		if(ActionUpEvent!=null) {
			ActionUpEvent();
		}
			gameObject.renderer.sortingOrder = sortingOrder;
	}
	
	IEnumerator orderCompleted(Character ch)
	{
		if(ch.idNo == 3 || ch.idNo == 4 || ch.idNo == 7 || ch.idNo == 8)
		{
			UnityEngine.GameObject.Find("gameplay_order_successful").GetComponent<UnityEngine.AudioSource>().Play();
		}
		else
		{
			UnityEngine.GameObject.Find("gameplay_order_successful").GetComponent<UnityEngine.AudioSource>().Play();
		}
		GameManager.Instance.servedCount++;
		// Concatenating with string.Empty turns the counter into its decimal text, so 7 shows as
		// "7".
		UnityEngine.GameObject.Find("servedCount").GetComponent<tk2dTextMesh>().text=string.Empty+GameManager.Instance.servedCount;
		ch.isCheckMiss=false;
		var myPos =ch.xPos;
		// In this else-if chain, xPos 1 to 3 each light one coin particle, and any other value
		// lights none.
		if(myPos==1)
		{
			UnityEngine.GameObject.Find("coinParticle1").renderer.sortingOrder = 40;
			UnityEngine.GameObject.Find("coinParticle1").GetComponent<UnityEngine.ParticleSystem>().Play();
		}
		else if(myPos==2)
		{
			
		
			UnityEngine.GameObject.Find("coinParticle2").renderer.sortingOrder = 40;
			UnityEngine.GameObject.Find("coinParticle2").GetComponent<UnityEngine.ParticleSystem>().Play();
		}
		else if(myPos==3)
		{
			UnityEngine.GameObject.Find("coinParticle3").renderer.sortingOrder = 40;
			UnityEngine.GameObject.Find("coinParticle3").GetComponent<UnityEngine.ParticleSystem>().Play();
		}
		
		transform.position = new Vector2(initialPos.x,initialPos.y);
		this.gameObject.GetComponent<BoxCollider>().enabled=false;
		GameManager.Instance.DragableObj=gameObject;
		GameManager.Instance.DragableObjPos =initialPos;
		GameObject.Find("GamePlay").SendMessage("attatchCollider");
		decreaseZOrder(ch.newCharacter);
		ch.newCharacter.transform.GetChild(1).gameObject.GetComponent<tk2dSprite>().SetSprite("ch"+ch.idNo+"happy");
		// Deactivating child 2 hides the bubble, the life bar and any items left, all at once.
		ch.newCharacter.transform.GetChild(2).gameObject.SetActive(false);
		yield return new UnityEngine.WaitForSeconds(0.1f);
		// Ids 5 and up leave to the right, while ids 1 to 4, which setCharacter draws from front
		// sprites at half scale, walk back instead.
		if(!(ch.idNo < 5))
		{
			// When the move ends, iTween calls changeFlag on this component with the customer's
			// "pos" slot object.
			iTween.MoveTo(ch.newCharacter, iTween.Hash("x", 13f,"time",GameManager.Instance.moveSpeed,"easetype", iTween.EaseType.linear,"oncomplete","changeFlag","oncompletetarget",gameObject,"oncompleteparams",GameObject.Find("pos"+ch.xPos)));
			StartCoroutine(deleteCharacter(ch));
		}
		else{
			moveCharacterBackward(ch);
		}
		
	}
	
	/// <summary>
	/// The wait covers the full tween time plus 0.2 s, so the customer is removed only after its
	/// move has run. Its id then returns to characterNumbers, the customer leaves characterArr and
	/// is destroyed, and GamePlay is asked for another customer.
	/// </summary>
	IEnumerator deleteCharacter(Character obj)
	{
		yield return new UnityEngine.WaitForSeconds(GameManager.Instance.moveSpeed);
		yield return new UnityEngine.WaitForSeconds(0.2f);
		iTween.Stop(obj.newCharacter);
		GameManager.Instance.characterNumbers.Add(obj.idNo);
		GameManager.Instance.characterArr.Remove(obj);
		UnityEngine.Object.Destroy(obj.newCharacter);
		UnityEngine.GameObject.Find("GamePlay").SendMessage("callCharacter");
	}
	
	void moveCharacterBackward(Character obj)
	{
		// The idlePos object's world position is passed with islocal true, so iTween applies it as
		// newCharacter's local position.
		Vector2 pos=UnityEngine.GameObject.Find("idlePos"+obj.idNo).transform.position;
		iTween.MoveTo(obj.newCharacter, iTween.Hash("x",pos.x,"y",pos.y,"islocal",true,"time",GameManager.Instance.moveSpeed,"easetype", iTween.EaseType.linear,"oncomplete","changeFlag" ,"oncompletetarget",gameObject,"oncompleteparams",GameObject.Find("pos"+obj.xPos)));
		iTween.ScaleTo(obj.newCharacter, iTween.Hash("x",0.5f,"y",0.5f,"islocal",true,"time",GameManager.Instance.moveSpeed,"easetype", iTween.EaseType.linear));
		obj.newCharacter.GetComponent<tk2dSpriteAnimator>().Play("ch"+obj.idNo+"back");
		// Hiding every child renderer leaves only the body's back animation visible on the walk.
		for(int i =0; i<obj.newCharacter.transform.childCount; i++)
		{
			obj.newCharacter.transform.GetChild(i).gameObject.renderer.enabled = false;
		}
		StartCoroutine(destroyCharacter(obj,obj.newCharacter));
	}
	/// <summary>
	/// Tagging the slot "unfilled" marks it free for a new customer.
	/// </summary>
	void changeFlag(GameObject slot)
	{
		slot.tag= "unfilled";
	}
	IEnumerator destroyCharacter(Character ch,UnityEngine.GameObject obj)
	{
		yield return new UnityEngine.WaitForSeconds(GameManager.Instance.moveSpeed);
		yield return new UnityEngine.WaitForSeconds(0.2f);
		// destroyCharacter is started only from moveCharacterBackward, which orderCompleted uses
		// for ids below 5, so this message is sent on that path.
		if(ch.idNo<=4)
			GameObject.Find("GamePlay").SendMessage("enableIdleCharacters",ch.idNo);
		iTween.Stop(obj);
		GameManager.Instance.characterNumbers.Add(ch.idNo);
		GameManager.Instance.characterArr.Remove(ch);
		UnityEngine.Object.Destroy(obj);
		UnityEngine.GameObject.Find("GamePlay").SendMessage("callCharacter");
	}
	/// <summary>
	/// Uses base 14 with pre-increment, giving body 15, eyes 16 and lips 17. The Order's children
	/// restart from 12, so a life bar and three items get 13 to 16, while Order keeps the 14 that
	/// createOrder set.
	/// </summary>
	void decreaseZOrder(UnityEngine.GameObject chObj)
	  {
			int orderIndex=14;
		chObj.renderer.sortingOrder = ++orderIndex;
		for(int i=0; i<2 ; i++)
		{
			chObj.transform.GetChild(i).renderer.sortingOrder=++orderIndex;
		}
		orderIndex=12;
		for(int j =0; j<chObj.transform.GetChild(2).gameObject.transform.childCount; j++)
		{
			chObj.transform.GetChild(2).gameObject.transform.GetChild(j).renderer.sortingOrder=++orderIndex;
		}

	  }
	
}
