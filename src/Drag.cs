/*
 * Moves a pressed sprite with the cursor and serves it to waiting customers by matching its name
 * against their order items. OnMouseDown saves the start position, grab offset and sorting order.
 * OnMouseDrag follows the cursor and tests bounds overlap against each customer in
 * GameManager.Instance.characterArr. A match destroys that item, counts it once through
 * updateCounter, and then either hands this object to GamePlay or, for a customer's last item,
 * runs orderCompleted. OnMouseUp snaps the object back and restores its sorting order.
 */
using System.Collections;
using System.Collections.Generic;
using System;
using UnityEngine;
[RequireComponent(typeof(BoxCollider))]
public class Drag : UnityEngine.MonoBehaviour {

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
			// The offset is the object's position minus the cursor's world point, and OnMouseDrag
			// adds it back, so the grabbed spot stays under the cursor instead of the object's
			// centre jumping to it.
			offset = gameObject.transform.position - UnityEngine.Camera.main.ScreenToWorldPoint(new Vector3(UnityEngine.Input.mousePosition.x,UnityEngine.Input.mousePosition.y,screenPoint.z));
		UnityEngine.Screen.showCursor=false;

		if(ActionDownEvent!=null) {
			ActionDownEvent();
		}
		// A press lets the item move and its next match count once, as in DragBeach.
		canDrag= true;
		canCount=true;
		// Raising the object to 33 draws the held item over the customer parts, which setCharacter
		// and decreaseZOrder keep far below 33; OnMouseUp restores the saved value.
		gameObject.renderer.sortingOrder =33;
		}
		
		private void OnMouseDrag(){
		// Dragging only moves the item while canDrag is true.
		if(canDrag)
		{
			Vector3 curscreenPoint = new Vector3(UnityEngine.Input.mousePosition.x,UnityEngine.Input.mousePosition.y,screenPoint.z);

			Vector3 curpos = UnityEngine.Camera.main.ScreenToWorldPoint(curscreenPoint) + offset;
			transform.position = curpos;
			
			if(ActionMoveEvent!=null) {
				ActionMoveEvent();
			}	
				

			// In a customer built by setCharacter, child 2 is the Order bubble, whose children are
			// the life bar and the order items. A child counts as a match only if it has a
			// collider, overlaps this object, carries the same name, and the game is not paused.
			for(int i=0; i<GameManager.Instance.characterArr.Count; i++)
			{
				var obj = GameManager.Instance.characterArr[i];
				for(int j=0; j < obj.newCharacter.transform.GetChild(2).gameObject.transform.childCount; j++)
				{
					var charObj=	obj.newCharacter.transform.GetChild(2).transform.GetChild(j).gameObject;
								if(charObj.collider)
								{
									if(gameObject.collider.bounds.Intersects(charObj.collider.bounds) && !GameManager.Instance.isPauseGame && gameObject.name == charObj.name)
									{	
									// Integer Random.Range excludes its maximum, so ran is 1, 2 or
									// 3.
									var ran=UnityEngine.Random.Range(1,4);
									UnityEngine.GameObject.Find("SPARKLE"+ran).GetComponent<UnityEngine.AudioSource>().Play();
									// Clearing canDrag stops movement and matching on later frames
									// until the next press.
									canDrag =false;
										// Count is read before Remove, so Count <= 1 means the
										// matched item is the customer's last; with two items
										// left, the else branch runs and the customer keeps
										// waiting.
										if(obj.orderList.Count <=1)
										{
											updateCounter();
										UnityEngine.Debug.Log("update counter"+UnityEngine.GameObject.Find("Gummy1").renderer.enabled);

										obj.orderList.Remove(charObj.name);
								    	UnityEngine.Object.Destroy(charObj);
										StartCoroutine(orderCompleted(obj));
										}
										else
										{
											updateCounter();
										obj.orderList.Remove(charObj.name);
								    	UnityEngine.Object.Destroy(charObj);
										// Disabling this collider stops new presses on the object,
										// and GameManager gets the object and its start position
										// before GamePlay receives attatchCollider.
										this.gameObject.GetComponent<BoxCollider>().enabled=false;
										GameManager.Instance.DragableObj=gameObject;
										GameManager.Instance.DragableObjPos =initialPos;
										GameObject.Find("GamePlay").SendMessage("attatchCollider");
										UnityEngine.Debug.Log("update counter"+UnityEngine.GameObject.Find("Gummy1").renderer.enabled);
										}
									}
								}
				}
				}

		}
		}
	void updateCounter()
	{
		// canCount makes GameManager.updateCounter run at most once until it is set true again.
		if(canCount)
		{canCount =false;
			GameManager.Instance.updateCounter(this.gameObject.name);
			GameManager.Instance.myObjects=this.gameObject;
		}
	}
		
		/// <summary>
		/// Puts the object back at its press position unless it is the scene's "machine" object;
		/// assigning a Vector2 sets z to 0. Three named buttons then get their own sprite resets
		/// before the saved sorting order returns.
		/// </summary>
		private void OnMouseUp(){
		if (this.gameObject != GameObject.Find ("machine")) {
			transform.position = new Vector2 (initialPos.x, initialPos.y);
		}
		UnityEngine.Screen.showCursor=true;

		if(ActionUpEvent!=null) {
			ActionUpEvent();
		}

		if(this.gameObject == UnityEngine.GameObject.Find("capBtn"))
		{
			GameObject.Find("capBtn").GetComponent<tk2dSprite>().SetSprite("cap");
		}

		if(this.gameObject == UnityEngine.GameObject.Find("spongBtn"))
		{
			this.gameObject.transform.GetChild(0).gameObject.renderer.sortingOrder = -30;
		}

		if(this.gameObject == UnityEngine.GameObject.Find("toothBrushBtn"))
		{
			GameObject.Find("toothBrushBtn").GetComponent<tk2dSprite>().SetSprite("brush");
			GameObject.Find("lips").GetComponent<tk2dSprite>().SetSprite("lip_");
			GameObject.Find("lips").transform.localPosition =new Vector2(0.02755165f,-2.879682f);
			GameObject.Find("teethDirt").renderer.enabled = false;
		}
			gameObject.renderer.sortingOrder = sortingOrder;
		}

	/// <summary>
	/// Switches obj's alpha between 1 and 0 every 0.3 s, ending transparent after 1.5 s of waits.
	/// </summary>
	IEnumerator indicatorBlinking(GameObject obj)
	{
			obj.GetComponent<tk2dSprite>().color=new Color(1,1,1,1);
			yield return new UnityEngine.WaitForSeconds(0.3f);
			obj.GetComponent<tk2dSprite>().color=new Color(1,1,1,0);
			yield return new UnityEngine.WaitForSeconds(0.3f);
			obj.GetComponent<tk2dSprite>().color=new Color(1,1,1,1);
			yield return new UnityEngine.WaitForSeconds(0.3f);
			obj.GetComponent<tk2dSprite>().color=new Color(1,1,1,0);
			yield return new UnityEngine.WaitForSeconds(0.3f);
			obj.GetComponent<tk2dSprite>().color=new Color(1,1,1,1);
			yield return new UnityEngine.WaitForSeconds(0.3f);
			obj.GetComponent<tk2dSprite>().color=new Color(1,1,1,0);

	}


	/// <summary>
	/// Plays a thank-you voice chosen by idNo and counts the serve. It then plays the coin burst
	/// for the customer's slot, resets this object as the multi-item branch does, and shows the
	/// happy face with the bubble hidden before the customer leaves after 0.3 s.
	/// </summary>
	IEnumerator orderCompleted(Character ch)
	{
		if(ch.idNo == 1 || ch.idNo == 5 || ch.idNo == 7 || ch.idNo == 10)
		{
			UnityEngine.GameObject.Find("female THANK YOU").GetComponent<UnityEngine.AudioSource>().Play();
		}
		else
		{
			UnityEngine.GameObject.Find("male THANK - U").GetComponent<UnityEngine.AudioSource>().Play();
		}
		GameManager.Instance.servedCount++;
		// With isCheckMiss false, Character.animateLifeBar stops advancing this customer's life
		// bar.
		ch.isCheckMiss=false;
		var myPos =ch.xPos;
		// Only xPos values 1 to 3 have a coin particle; any other slot plays none.
		if(myPos==1)
		{
			UnityEngine.GameObject.Find("coinParticle1").renderer.sortingOrder = 40;
			UnityEngine.GameObject.Find("coinParticle1").GetComponent<UnityEngine.ParticleSystem>().Play();
		}
		if(myPos==2)
		{


			UnityEngine.GameObject.Find("coinParticle2").renderer.sortingOrder = 40;
			UnityEngine.GameObject.Find("coinParticle2").GetComponent<UnityEngine.ParticleSystem>().Play();
		}
		if(myPos==3)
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
		// Child 1 is the lips sprite that setCharacter set to the sad face, and child 2's child 0
		// is the life bar.
		ch.newCharacter.transform.GetChild(1).gameObject.GetComponent<tk2dSprite>().SetSprite("ch"+ch.idNo+"happy");
		ch.newCharacter.transform.GetChild(2).renderer.enabled=false;
		ch.newCharacter.transform.GetChild(2).transform.GetChild(0).renderer.enabled=false;
		yield return new UnityEngine.WaitForSeconds(0.3f);
		// The customer slides to x = 13 over 2 s and leaves the list, the id goes back to
		// characterNumbers for reuse, and the slot frees for the next customer, as on a miss.
		iTween.MoveTo(ch.newCharacter, iTween.Hash("x", 13f,"time",2f,"easetype", iTween.EaseType.linear));
		GameManager.Instance.characterArr.Remove(ch);
		GameManager.Instance.characterNumbers.Add(ch.idNo);
		GameObject.Find("pos"+ch.xPos).tag = "unfilled";
		GameObject.Find("GamePlay").SendMessage("callCharacter");

	}

	/// <summary>
	/// Rewrites sorting orders from base 16 with pre-increment. The body gets 17, eyes, lips and
	/// Order get 18 to 20, and the Order's children follow from 21; for example, a life bar and two
	/// items get 21, 22 and 23.
	/// </summary>
	void decreaseZOrder(UnityEngine.GameObject chObj)
	{
			int orderIndex=16;
		chObj.renderer.sortingOrder = ++orderIndex;
		for(int i=0; i<3 ; i++)
		{
			chObj.transform.GetChild(i).renderer.sortingOrder=++orderIndex;
		}
		for(int j =0; j<chObj.transform.GetChild(2).gameObject.transform.childCount; j++)
		{
			chObj.transform.GetChild(2).gameObject.transform.GetChild(j).renderer.sortingOrder=++orderIndex;
		}
	}
	}
