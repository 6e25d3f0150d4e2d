/*
 * Runs the beach stall scene: three counter slots, pos1 to pos3, are marked free or taken by their
 * tags "unfilled" and "filled", and callCharacter fills them with customers drawn at random from
 * the shared id pool in GameManager.Instance.characterNumbers. Each customer gets a
 * decreaseLifeBar coroutine that, once its counter passes 10, walks it off, frees the slot through
 * changeFlag, returns its id to the pool and calls the next customer. The pause, help, close and
 * store screens set GameManager.Instance.isPauseGame and retag every customer "pause", which holds
 * their life bars until they are retagged "play". The store opens only after the bus and supplier
 * tweens chain into showStoreDialog, it prices refills from stock counts kept in PlayerPrefs, and
 * closing it drives the bus off again.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class BeachGame : MonoBehaviour {

	private bool isPause = false;
	private bool isDialog = false;
	/// <summary>
	/// True while the store dialog is open; showStoreDialog checks it so the dialog is not opened
	/// twice, and showResultDialog shows nothing unless it is set.
	/// </summary>
	private bool isStoreDialog = false;
	/// <summary>
	/// The player's own mute choice, saved by pausePressed before it forces IS_MUTE on and written
	/// back by CancelPause.
	/// </summary>
	private bool isMute;
	/// <summary>
	/// Used as the duration in seconds of every walk tween and of the bus approach, so a larger
	/// value makes characters slower; Start also copies it into GameManager.Instance.moveSpeed.
	/// </summary>
	public float charcaterMoveSpeed;
	/// <summary>
	/// Seconds between steps of each customer's decreaseLifeBar loop.
	/// </summary>
	public float lifeBarTime;
	/// <summary>
	/// Animation library given to the animator added to the walking copies of customers 1 to 4,
	/// which play clips named ch&lt;id&gt;front and ch&lt;id&gt;back.
	/// </summary>
	public tk2dSpriteAnimation animLib;
	/// <summary>
	/// Beach figures for customer ids 1 to 4; the matching one is hidden while that customer is at
	/// the counter and shown again once it has walked back.
	/// </summary>
	public GameObject idleCharcter1 ;
	public GameObject idleCharcter2 ;
	public GameObject idleCharcter3 ;
	public GameObject idleCharcter4 ;
	/// <summary>
	/// Store panel, hidden in Start and toggled by showStoreDialog and closeStoreDialog.
	/// </summary>
	public GameObject storeDialog;
	/// <summary>
	/// Figure that walks from the bus to the stall in callSupplier; the end of its walk opens the
	/// store.
	/// </summary>
	public GameObject supplier;
	/// <summary>
	/// Static, so one value is shared by every instance; inside this class the bare identifier name
	/// refers to this field rather than the inherited Object.name. falseCondition stores
	/// GameManager.Instance.objectName in it.
	/// </summary>
	public static string name;
	/// <summary>
	/// Refill prices cached by calculateCoins and read by the refill methods; a price of 0 makes
	/// the matching refill do nothing.
	/// </summary>
	private int slushTotal ;
	private int limeTotal ;
	private int icecreamTotal ;
	private int sunblockTotal ;
	private int friesTotal ;
	/// <summary>
	/// Help page on show, kept between 1 and 3 by CancelHelp.
	/// </summary>
	private int helpCount = 1;
	/// <summary>
	/// Store page on show, 1 to 5, which also picks what a refill press buys: 1 fries, 2 slush, 3
	/// lime, 4 icecream, 5 sunblock.
	/// </summary>
	private int storeCount = 1;

	/// <summary>
	/// Marks the item named by GameManager.Instance.objectName as needing a refill. Only an item
	/// currently tagged "full" changes: it is retagged "refill" and given its sprite ending in B;
	/// an item with any other tag is left as it is.
	/// </summary>
	public void falseCondition(){

		name = GameManager.Instance.objectName;
		if(GameObject.Find ("Objects").transform.FindChild (name).gameObject.tag == "full"){
			GameObject.Find ("Objects").transform.FindChild (name).gameObject.tag = "refill";
			
			// Each of the five names has its own sprite; an item with any other name is retagged
			// but keeps its sprite.
			if(name == "slush"){
				GameObject.Find ("Objects").transform.FindChild (name).GetComponent<tk2dSprite>().SetSprite("SlushB");
			
			}
			if(name == "fries"){
				GameObject.Find ("Objects").transform.FindChild (name).GetComponent<tk2dSprite>().SetSprite("friesB");
			
			}
			if(name == "lime"){
				GameObject.Find ("Objects").transform.FindChild (name).GetComponent<tk2dSprite>().SetSprite("lemonadeB");
			
			}
			if(name == "icecream"){
				GameObject.Find ("Objects").transform.FindChild (name).GetComponent<tk2dSprite>().SetSprite("icelollyB");		
			}
			if(name == "sunblock"){
				GameObject.Find ("Objects").transform.FindChild (name).GetComponent<tk2dSprite>().SetSprite("sun-creamB");		
			}

			// storeAnimating keeps the store button pulse from being started again while it
			// already runs; showStoreDialog clears the flag and stops the pulse.
			if(!GameManager.Instance.storeAnimating){
				GameManager.Instance.storeAnimating = true;
				Utils.ZoomInOutModifier (GameObject.Find ("storeBtn"), 0.5f, 1.1f, 1.1f, 1.1f);
			}
		}


	}


	/// <summary>
	/// Puts GameManager.Instance.DragableObj back at GameManager.Instance.DragableObjPos. A full
	/// item is shown, gets its BoxCollider back so it can be picked up again, and is drawn at
	/// sorting order 32; any other item has its collider turned off.
	/// </summary>
	private IEnumerator attatchCollider(){


		GameObject obj = GameManager.Instance.DragableObj;
		Vector3 pos = GameManager.Instance.DragableObjPos;
		if(obj.tag == "full" ){
			obj.renderer.enabled = true;
			obj.GetComponent<BoxCollider>().enabled = true;
			obj.renderer.sortingOrder = 32;
		}else{
			obj.GetComponent<BoxCollider>().enabled = false;

		}
		// Assigning a Vector2 sets z to 0, so only the saved x and y are restored.
		obj.transform.position = new Vector2(pos.x,pos.y);
		// The two waits add up to 3 seconds before the coin particles are sent to the back at
		// sorting order -40.
		yield return new WaitForSeconds(1f);

		yield return new WaitForSeconds(2f);
	
		GameObject.Find ("coinParticle1").renderer.sortingOrder = -40;
		GameObject.Find ("coinParticle2").renderer.sortingOrder = -40;
		GameObject.Find ("coinParticle3").renderer.sortingOrder = -40;
	}


	// Use this for initialization
	void Start () {
		GameManager.Instance.moveSpeed = charcaterMoveSpeed;
		GameManager.Instance.resetValues ();
		GameManager.Instance.setCounter();
		// Replacing both lists gives each scene load an empty characterArr and an id pool holding
		// 1 to 8.
		GameManager.Instance.characterArr =  new List<Character>();
		GameManager.Instance.characterNumbers = new List<int>();
		for(int i= 1; i <= 8; i ++){
			GameManager.Instance.characterNumbers.Add(i);
		}
		// Ambient tweens: birds, cloud and ship loop across, the plants, the ship's tilt and the
		// crab go back and forth in pingPong, the bar slides in once, and the ball shakes on a
		// loop. Int Random.Range leaves out its maximum, so the bird delay is 1 to 4 seconds, the
		// cloud delay 1 to 9 and the ball delay 10 to 19.
		iTween.MoveTo(GameObject.Find ("birds"),iTween.Hash("x",-5.49f,"time",25.5f,"delay",UnityEngine.Random.Range(1,5),"easetype",iTween.EaseType.linear,"looptype",iTween.LoopType.loop));
		iTween.MoveTo(GameObject.Find ("cloud"),iTween.Hash("x",6.08f,"time",42.5f,"delay",UnityEngine.Random.Range(1,10),"easetype",iTween.EaseType.linear,"looptype",iTween.LoopType.loop));		
		iTween.RotateTo(GameObject.Find ("plant1"),iTween.Hash("z",-10.21f,"time",2.5f,"easetype",iTween.EaseType.linear,"looptype",iTween.LoopType.pingPong));
		iTween.RotateTo(GameObject.Find ("plant2"),iTween.Hash("z",-4.12f,"time",2.5f,"easetype",iTween.EaseType.linear,"looptype",iTween.LoopType.pingPong));
		iTween.MoveTo (GameObject.Find ("ship"),iTween.Hash("x",5.37f,"time",105.5f,"easetype",iTween.EaseType.linear,"looptype",iTween.LoopType.loop));			
		iTween.RotateTo(GameObject.Find ("ship"),iTween.Hash("z",-6.33f,"time",2.5f,"easetype",iTween.EaseType.linear,"looptype",iTween.LoopType.pingPong));
		iTween.MoveTo (GameObject.Find ("Bar"),iTween.Hash("x",4.05f,"time",1f,"easetype",iTween.EaseType.linear));		
		iTween.MoveTo (GameObject.Find ("crab"),iTween.Hash("x",-3.766271f,"time",25.5f,"delay",5.9f,"easetype",iTween.EaseType.linear,"looptype",iTween.LoopType.pingPong));		
		iTween.ShakePosition (GameObject.Find ("ball"),iTween.Hash("x",0.03f,"time",1.5f,"delay",UnityEngine.Random.Range(10,20),"easetype",iTween.EaseType.linear,"looptype",iTween.LoopType.loop));
		// Store, supplier and the help back button start hidden; help opens on page 1, which has
		// no earlier page.
		storeDialog.SetActive (false);	
		supplier.SetActive (false);
		GameObject.Find ("backHelp").renderer.enabled =  false;
		GameObject.Find ("backHelp").GetComponent<tk2dButton>().enabled =  false; 
		GSSdk.Instance.LogScreen("GamePlay Scene");
		StartCoroutine (dolphin());
		StartCoroutine (callCustomers ());
	}

	/// <summary>
	/// Looping dolphin jump: moves it right by 1 to 3 units, shows and animates it for 0.7 seconds,
	/// then hides it, puts it back at its start spot (-0.81, 2.02) and starts itself again after 1
	/// to 9 seconds. Each round starts a fresh coroutine, so the jumps repeat without end.
	/// </summary>
	private IEnumerator dolphin(){

		GameObject.Find ("dolphin").transform.position = new Vector2(GameObject.Find ("dolphin").transform.position.x + UnityEngine.Random.Range(1,4), GameObject.Find ("dolphin").transform.position.y);
		GameObject.Find ("dolphin").renderer.enabled = true;
		GameObject.Find ("dolphin").GetComponent<tk2dSpriteAnimator> ().Play ();
		yield return new WaitForSeconds (0.7f);
		GameObject.Find ("dolphin").GetComponent<tk2dSpriteAnimator> ().Stop ();
		GameObject.Find ("dolphin").renderer.enabled = false;
		// Resetting the spot here measures each jump's random shift from the same start instead of
		// adding them up.
		GameObject.Find ("dolphin").transform.position = new Vector2(-0.81f , 2.02f);
		yield return new WaitForSeconds (UnityEngine.Random.Range(1,10));
		StartCoroutine (dolphin ());
	}
	/// <summary>
	/// Ball reaction: stops the idle shake, lifts the ball to y 0.58 in 0.6 seconds, bounces it
	/// down to y -0.19, then after a second restarts the same shake as Start with a new 10 to 19
	/// second delay.
	/// </summary>
	private IEnumerator BallPressed(){

		iTween.Stop (GameObject.Find ("ball"));
		iTween.MoveTo (GameObject.Find ("ball"),iTween.Hash("x",-0.8f,"y",0.58f,"time",0.6f,"easetype",iTween.EaseType.linear));		
		yield return new WaitForSeconds (0.6f);
		iTween.MoveTo (GameObject.Find ("ball"),iTween.Hash("x",-0.8f,"y",-0.19f,"time",0.6f,"easetype",iTween.EaseType.easeInOutBounce));		
		yield return new WaitForSeconds (1f);
		iTween.Stop (GameObject.Find ("ball")); 
		iTween.ShakePosition (GameObject.Find ("ball"),iTween.Hash("x",0.03f,"time",1.5f,"delay",UnityEngine.Random.Range(10,20),"easetype",iTween.EaseType.linear,"looptype",iTween.LoopType.loop));


	}


	/// <summary>
	/// Fills the three counter slots one after another with short random gaps. Later arrivals come
	/// from deleteCharacter and destroyCharacter, each of which calls for a new customer when one
	/// leaves.
	/// </summary>
	private IEnumerator callCustomers(){
		yield return new WaitForSeconds (1f);
			callCharacter ();
			// Int Random.Range leaves out its maximum, so this gap is 1 or 2 seconds and the next
			// one 1 to 5.
			yield return new WaitForSeconds (UnityEngine.Random.Range (1, 3));
			callCharacter ();
			yield return new WaitForSeconds (UnityEngine.Random.Range (1, 6));
			callCharacter ();

	}

	/// <summary>
	/// Brings one customer to the first free slot, checked in the order pos1, pos2, pos3. The id is
	/// drawn at random from GameManager.Instance.characterNumbers and kept out of the pool until
	/// the customer leaves. When all three slots are taken, it tries again a second later through
	/// recallCharacter.
	/// </summary>
	private void callCharacter(){

		if(GameObject.Find ("pos1").tag == "unfilled" || GameObject.Find ("pos2").tag == "unfilled" || GameObject.Find ("pos3").tag == "unfilled"){
			Character ch = new Character ();
			// Range(1, Count + 1) gives 1 to Count, so rand - 1 is an index into the pool: with
			// pool [2, 5, 7], rand 3 picks id 7 and removes index 2.
			int rand = UnityEngine.Random.Range(1,GameManager.Instance.characterNumbers.Count + 1);
			GameObject obj = ch.setCharacter(GameManager.Instance.characterNumbers[rand - 1]);
			GameManager.Instance.characterNumbers.RemoveAt(rand - 1);
			obj.transform.parent = GameObject.Find ("Characters").transform;
			// The "play" tag lets decreaseLifeBar count this customer down; the pause handlers
			// swap it for "pause".
			obj.tag = "play";  
		// Ids 5 and up walk straight across to the slot object's world x and get their draw order
		// raised on arrival. Ids 1 to 4 take the place of their idle beach figure: it is hidden,
		// and the new object is animated and walked in local coordinates to a fixed x and a y from
		// getTargetPos.
		if(ch.idNo >= 5){

			if(GameObject.Find ("pos1").tag == "unfilled"){
					GameObject.Find ("pos1").tag = "filled"; 
					ch.xPos = 1;
			// iTween calls increaseZOrder on this object, passing obj, when the walk ends.
			iTween.MoveTo (obj,iTween.Hash("x",GameObject.Find ("pos1").transform.position.x,"oncomplete","increaseZOrder","oncompletetarget",this.gameObject,"oncompleteparams",obj,"time",this.charcaterMoveSpeed,"easetype",iTween.EaseType.linear));		
				}else if(GameObject.Find ("pos2").tag == "unfilled"){
					GameObject.Find ("pos2").tag = "filled"; 
					ch.xPos = 2;
						iTween.MoveTo (obj,iTween.Hash("x",GameObject.Find ("pos2").transform.position.x,"oncomplete","increaseZOrder","oncompletetarget",this.gameObject,"oncompleteparams",obj,"time",this.charcaterMoveSpeed,"easetype",iTween.EaseType.linear));		
		
				}else if(GameObject.Find ("pos3").tag == "unfilled"){
					GameObject.Find ("pos3").tag = "filled";
					ch.xPos = 3;
							iTween.MoveTo (obj,iTween.Hash("x",GameObject.Find ("pos3").transform.position.x,"oncomplete","increaseZOrder","oncompletetarget",this.gameObject,"oncompleteparams",obj,"time",this.charcaterMoveSpeed,"easetype",iTween.EaseType.linear));		
				}

		}else{
			this.disableIdleCharacters (ch.idNo);  
			tk2dSpriteAnimator anim =  obj.AddComponent <tk2dSpriteAnimator>();
			anim.Library = this.animLib ;
			anim.Play("ch" + ch.idNo  + "front"

					);
				// Child 1 stays hidden during the walk in; characterAnimCompleted shows it on
				// arrival.
				obj.transform.GetChild (1).gameObject.renderer.enabled = false;
				Debug.Log("1 :" + GameObject.Find ("pos1").tag  + "\t 2:" + GameObject.Find ("pos2").tag  + "\t 3 : " + GameObject.Find ("pos3").tag );
				if(GameObject.Find ("pos1").tag == "unfilled"){
					GameObject.Find ("pos1").tag = "filled"; 
					ch.xPos = 1;
					Debug.Log ("target pos of ch" + ch.idNo + " is : " + ch.getTargetPos(ch.idNo).y ); 
					// In this branch the fixed local x values -2.07, -0.07 and 2.42 are used for
					// slots 1 to 3 instead of the slot objects' positions.
					iTween.MoveTo (obj,iTween.Hash("x",-2.07f,"y", ch.getTargetPos(ch.idNo).y,"islocal",true,"oncomplete","characterAnimCompleted","oncompletetarget",this.gameObject,"oncompleteparams",obj,"time",this.charcaterMoveSpeed,"easetype",iTween.EaseType.linear));		
				}else if(GameObject.Find ("pos2").tag == "unfilled"){
					GameObject.Find ("pos2").tag = "filled"; 
					ch.xPos = 2;
					Debug.Log ("target pos of ch" + ch.idNo + " is : " + ch.getTargetPos(ch.idNo).y ); 
					iTween.MoveTo (obj,iTween.Hash("x",-0.07f,"y", ch.getTargetPos(ch.idNo).y,"islocal",true,"oncomplete","characterAnimCompleted","oncompletetarget",this.gameObject,"oncompleteparams",obj,"time",this.charcaterMoveSpeed,"easetype",iTween.EaseType.linear));		
				}else if(GameObject.Find ("pos3").tag == "unfilled"){
					GameObject.Find ("pos3").tag = "filled"; 
					ch.xPos = 3;
					Debug.Log ("target pos of ch" + ch.idNo + " is : " + ch.getTargetPos(ch.idNo).y ); 
					iTween.MoveTo (obj,iTween.Hash("x",2.42f,"y",ch.getTargetPos(ch.idNo).y,"islocal",true,"oncomplete","characterAnimCompleted","oncompletetarget",this.gameObject,"oncompleteparams",obj,"time",this.charcaterMoveSpeed,"easetype",iTween.EaseType.linear));		
				}

				// Customer 4 grows to 1.14 while walking in and the others to 1;
				// moveCharacterBackward shrinks them to 0.5 on the way back.
				if(ch.idNo == 4){
				iTween.ScaleTo (obj,iTween.Hash("x",1.14f,"y",1.14f,"islocal",true,"time",this.charcaterMoveSpeed,"easetype",iTween.EaseType.linear));		
				}else{
					iTween.ScaleTo (obj,iTween.Hash("x",1f,"y",1f,"islocal",true,"time",this.charcaterMoveSpeed,"easetype",iTween.EaseType.linear));		
				}
			}
			
			// Only from here is the customer in characterArr, which every pause and resume loop
			// walks through.
			GameManager.Instance.characterArr.Add(ch);
			StartCoroutine (decreaseLifeBar (ch, obj));
			GameObject.Find ("gameplay_customer_appear").GetComponent<AudioSource>().Play();
		}else{
		// No free slot: keep trying once a second until a leaving customer frees one.
		StartCoroutine (recallCharacter());

		}
	}

	private IEnumerator recallCharacter(){
		yield return new WaitForSeconds(1f);
		callCharacter ();
	}

	/// <summary>
	/// Ids outside 1 to 4 match no branch and change nothing; the same holds for
	/// disableIdleCharacters.
	/// </summary>
	private void enableIdleCharacters(int chNO){
		if(chNO == 1){
			idleCharcter1.SetActive (true);

		}else if(chNO == 2){
			idleCharcter2.SetActive (true);

		}else if(chNO == 3){
			idleCharcter3.SetActive (true);

		}else if(chNO == 4){
			idleCharcter4.SetActive (true);

		}

	}

	private void disableIdleCharacters(int chNO){
		if(chNO == 1){
			idleCharcter1.SetActive (false);
			
		}else if(chNO == 2){
			idleCharcter2.SetActive (false);
			
		}else if(chNO == 3){
			idleCharcter3.SetActive (false);
			
		}else if(chNO == 4){
			idleCharcter4.SetActive (false);
			
		}
	}

	/// <summary>
	/// Arrival callback for customers 1 to 4: raises their draw order as for the others and shows
	/// child 1, hidden in callCharacter for the walk in.
	/// </summary>
	private void characterAnimCompleted(GameObject chObj){
		increaseZOrder (chObj);
		chObj.transform.GetChild (1).gameObject.renderer.enabled = true;
	}

	/// <summary>
	/// Brings an arrived customer to the front: the body gets sorting order 19, children 0 and 1
	/// get 20 and 21, and child 2's own children count up from 22. The object needs at least three
	/// children.
	/// </summary>
	private void increaseZOrder(GameObject chObj){
		int orderIndex = 18;
		chObj.renderer.sortingOrder = ++orderIndex;
		for( int i = 0; i<2; i++){
		chObj.transform.GetChild (i).renderer.sortingOrder = ++orderIndex;
		}
		orderIndex = 21;
		for( int i = 0; i< chObj.transform.GetChild (2).gameObject.transform.childCount ; i++)
		chObj.transform.GetChild (2).gameObject.transform.GetChild (i).renderer.sortingOrder = ++orderIndex;
		
	}

	/// <summary>
	/// Counterpart of increaseZOrder used when a customer gives up: the body gets 15, children 0
	/// and 1 get 16 and 17, and child 2's children count up from 13, so they fall behind the body.
	/// </summary>
	private void decreaseZOrder(GameObject chObj){
		int orderIndex = 14;
		chObj.renderer.sortingOrder = ++orderIndex;
		for( int i = 0; i<2; i++){
			chObj.transform.GetChild (i).renderer.sortingOrder = ++orderIndex;
		}
		orderIndex = 12;
		for( int i = 0; i< chObj.transform.GetChild (2).gameObject.transform.childCount ; i++)
			chObj.transform.GetChild (2).gameObject.transform.GetChild (i).renderer.sortingOrder = ++orderIndex;
		
	}

	private void updateMissedCounter(){

	}

	/// <summary>
	/// Sends a customer with id 1 to 4 back to its idlePos&lt;id&gt; spot in local coordinates,
	/// shrinking it to half size and playing its back clip. changeFlag frees the slot when the walk
	/// ends, and every child sprite is hidden so only the body shows.
	/// </summary>
	private void moveCharacterBackward(Character obj){


		// Reading the position into a Vector2 drops z; only x and y are used as the target.
		Vector2 vec = GameObject.Find ("idlePos" + obj.idNo).transform.position;
		iTween.MoveTo (obj.newCharacter,iTween.Hash("x",vec.x,"y",vec.y,"islocal" ,true,"time",this.charcaterMoveSpeed,"easetype",iTween.EaseType.linear
		                                     ,"oncomplete","changeFlag","oncompletetarget",this.gameObject,"oncompleteparams",GameObject.Find("pos" + obj.xPos)));		

		iTween.ScaleTo (obj.newCharacter,iTween.Hash("x",0.5f,"y",0.5f,"islocal",true,"time",this.charcaterMoveSpeed,"easetype",iTween.EaseType.linear));		

		obj.newCharacter.GetComponent<tk2dSpriteAnimator> ().Play ("ch" + obj.idNo + "back");	
		for( int i = 0; i< obj.newCharacter.transform.childCount ; i ++) {
			obj.newCharacter.transform.GetChild (i).gameObject.renderer.enabled = false; 
		}

		// destroyCharacter waits out the walk time, then shows the idle figure again and destroys
		// this copy.
		StartCoroutine (destroyCharacter (obj, obj.newCharacter,false));

	}


	/// <summary>
	/// iTween completion callback: frees the slot passed in as oncompleteparams, so callCharacter
	/// can use it again.
	/// </summary>
	private void changeFlag(GameObject slot){
		slot.tag = "unfilled";
}

	/// <summary>
	/// Life bar loop, one step every lifeBarTime seconds. While ch is tagged "play", each step
	/// calls animateLifeBar as long as obj.lifeCounter is 10 or less; once it is over 10 the
	/// customer gives up and leaves. When ch is paused, or null, the loop only waits and checks
	/// again, so a pause holds the bar instead of ending the loop.
	/// </summary>
	private IEnumerator decreaseLifeBar(Character obj,GameObject ch){

		if(ch != null && ch.tag == "play"){
			// The tag is read before this wait, so a pause that begins during the wait does not
			// hold back the step that follows it.
			yield return new WaitForSeconds (lifeBarTime);
			
			if(obj.lifeCounter <= 10){
				obj.animateLifeBar();
				StartCoroutine (decreaseLifeBar (obj,ch));

			}else{
	// The customer drops behind the counter and child 2 with all its children is switched off
	// before the walk away.
	decreaseZOrder(ch);
				ch.transform.GetChild (2).gameObject.SetActive (false);
				

				
				// Ids 5 and up walk off to x 13, freeing their slot when the tween ends, and
				// deleteCharacter removes them; ids 1 to 4 go back to their idle spot.
				if(obj.idNo >= 5){
					iTween.MoveTo (ch,iTween.Hash("x",13f,"time",this.charcaterMoveSpeed,"easetype",iTween.EaseType.linear
					                              ,"oncomplete","changeFlag","oncompletetarget",this.gameObject,"oncompleteparams",GameObject.Find("pos" + obj.xPos)));	
					StartCoroutine (deleteCharacter(obj,ch,false));			
				}else{
					moveCharacterBackward(obj);				
				}		

				// isCheckMiss lets each Character add to the missed count at most once: the flag
				// is cleared as the count goes up, and the on-screen total is refreshed.
				if(obj.isCheckMiss){
					obj.isCheckMiss= false;
					GameManager.Instance.missedCount++;
					GameObject.Find ("missedCount").GetComponent<tk2dTextMesh>().text = "" + GameManager.Instance.missedCount;
				}
				GameObject.Find ("gameplay_order_decline").GetComponent<AudioSource>().Play();
			} 

		}else{
			yield return new WaitForSeconds (lifeBarTime);
			StartCoroutine (decreaseLifeBar (obj,ch));
		}

	}


	/// <summary>
	/// Removes a customer after its exit walk. It waits charcaterMoveSpeed plus 0.2 seconds, which
	/// outlasts the exit tween of charcaterMoveSpeed, so changeFlag has already freed the slot. It
	/// then stops the tweens, returns the id to the pool, drops the customer from characterArr,
	/// destroys it and calls the next customer.
	/// </summary>
	private IEnumerator deleteCharacter(Character ch, GameObject obj,bool flag){
		yield return new WaitForSeconds (this.charcaterMoveSpeed);
		yield return new WaitForSeconds (0.2f);
		if(obj != null){
			iTween.Stop(obj);
			// Destroy takes effect only at the end of the frame; the "pause" tag sends
			// decreaseLifeBar to its waiting branch until then.
			obj.tag = "pause";
		
		}
		GameManager.Instance.characterNumbers.Add(ch.idNo);
		GameManager.Instance.characterArr.Remove (ch);
		Destroy (obj);
		callCharacter();

	}
	
	/// <summary>
	/// Same as deleteCharacter, but also shows the idle beach figure again for ids 1 to 4.
	/// </summary>
	private IEnumerator destroyCharacter(Character ch, GameObject obj,bool flag){
		yield return new WaitForSeconds (this.charcaterMoveSpeed);
		yield return new WaitForSeconds (0.2f);
		
		// The idle figure is shown again here, after the walk back; ids above 4 have none.
		if(ch.idNo <= 4){
			enableIdleCharacters(ch.idNo);
		}
		if(obj != null){
			iTween.Stop(obj);
			obj.tag = "pause";
			
		}
		GameManager.Instance.characterNumbers.Add(ch.idNo);
		GameManager.Instance.characterArr.Remove (ch);
		Destroy (obj);
		callCharacter();
		
	}
	/// <summary>
	/// Sound toggle, ignored while the game is paused. IS_MUTE in PlayerPrefsX and
	/// AudioListener.pause are flipped together, and the button sprite is changed to match.
	/// </summary>
	private void soundPressed(){


		if(!GameManager.Instance.isPauseGame){

			GSSdk.Instance.LogScreen("sound btn");

			if(!PlayerPrefsX.GetBool ("IS_MUTE")){
				PlayerPrefsX.SetBool("IS_MUTE",true);
				GameObject.Find ("soundBtn").GetComponent<tk2dSprite>().SetSprite("sound-off");
				AudioListener.pause = true;
			}else{
				PlayerPrefsX.SetBool("IS_MUTE",false);
				GameObject.Find ("soundBtn").GetComponent<tk2dSprite>().SetSprite("Sound");
				AudioListener.pause = false;
				// The click plays only when unmuting; while AudioListener.pause is set it would
				// not be heard.
				GameObject.Find ("mainmenu_play_button").GetComponent<AudioSource>().Play();
			}
		}
	}

	/// <summary>
	/// One handler for every store button, told apart by the name of the pressed object. The checks
	/// are separate ifs, so a name that holds more than one of close, next, back or refill runs
	/// each matching branch.
	/// </summary>
	private void closeStoreDialog(GameObject sender){
	
		if(sender.name.Contains ("close")){ 
			GSSdk.Instance.LogScreen("close store btn");
			isStoreDialog = false;
			GameObject.Find ("rzltStore").renderer.enabled = false;
			storeDialog.SetActive (false);
			GameManager.Instance.setCounter();
			GameObject.Find ("mainmenu_play_button").GetComponent<AudioSource>().Play();
			GameManager.Instance.isPauseGame =  false;

		// Closing the store resumes every waiting customer and shows all of their sprites again,
		// including the items under child 2; moveBus then drives the bus and supplier off.
		for (int i = 0; i < GameManager.Instance.characterArr.Count; i++) {
						Character ch = GameManager.Instance.characterArr [i];
						ch.newCharacter.tag = "play";
						ch.newCharacter.renderer.enabled = true;
						for( int j = 0; j< ch.newCharacter.transform.childCount; j++){
							ch.newCharacter.transform.GetChild(j).renderer.enabled = true;
				}
						for(int k = 0;k<ch.newCharacter.transform.GetChild(2).transform.childCount;k++){
							ch.newCharacter.transform.GetChild(2).transform.GetChild(k).renderer.enabled = true;
						}
			}
			StartCoroutine (moveBus ());
		}

		if(sender.name.Contains ("next")){


			// Next stops at page 5 and back at page 1; the arrow that would lead past an end is
			// hidden and disabled there, and the prices are worked out again for the new page.
			if(storeCount < 5){
				storeCount ++;
				GameObject.Find ("storeSpr").GetComponent<tk2dSprite>().SetSprite("store" + storeCount);
				GameObject.Find ("backStore").renderer.enabled =  true;
				GameObject.Find ("backStore").GetComponent<tk2dButton>().enabled =  true; 
				if(storeCount == 5){
					GameObject.Find ("nextStore").renderer.enabled =  false;
					GameObject.Find ("nextStore").GetComponent<tk2dButton>().enabled =  false; 
				}
				calculateCoins();
			}


		}
		if(sender.name.Contains ("back")){ 


			if(storeCount > 1){
				storeCount --;
				GameObject.Find ("storeSpr").GetComponent<tk2dSprite>().SetSprite("store" + storeCount);
				GameObject.Find ("nextStore").renderer.enabled =  true;
				GameObject.Find ("nextStore").GetComponent<tk2dButton>().enabled =  true; 
				if(storeCount == 1){
					GameObject.Find ("backStore").renderer.enabled =  false;
					GameObject.Find ("backStore").GetComponent<tk2dButton>().enabled =  false; 
				}
				calculateCoins();
			}


		}
		
		// The refill button buys whatever the current page shows.
		if(sender.name.Contains ("refill")){ 
			
			switch(storeCount){
				case 1:
				refillFries();
				break;
			case 2: 
				refillSlush();
					break;
			case 3: 
				refillLime();
					break;
			case 4: 
				refillIceCream();
					break;
			case 5: 
				refillSunBlock();
					break;
			}
		}
		
	}

	/// <summary>
	/// Drives the bus off after the store closes. Customers are kept at "pause" but shown while the
	/// bus leaves, the supplier is hidden, and the tyre tweens paused in callSupplier resume. After
	/// 1 second the bus is put back at (-5.82, -0.12), the game is unpaused and the customers are
	/// set back to "play".
	/// </summary>
	private IEnumerator moveBus(){
		for (int i = 0; i < GameManager.Instance.characterArr.Count; i++) {
			Character ch = GameManager.Instance.characterArr [i];
			ch.newCharacter.tag = "pause";
			ch.newCharacter.renderer.enabled = true;
			for(int j = 0; j< ch.newCharacter.transform.childCount ; j++){
				ch.newCharacter.transform.GetChild(j).renderer.enabled = true;
			}
			for(int j = 0; j< ch.newCharacter.transform.GetChild(2).transform.childCount ; j++){
				ch.newCharacter.transform.GetChild(2).transform.GetChild(j).renderer.enabled = true;
			}
		}
		supplier.SetActive (false);
		iTween.Resume(GameObject.Find ("tyre1"));
		iTween.Resume(GameObject.Find ("tyre2"));
		iTween.MoveTo(GameObject.Find ("Bus"),iTween.Hash("x",6.49f,"time",1f,"easetype",iTween.EaseType.linear));
		yield return new WaitForSeconds (1f);
		iTween.Stop(GameObject.Find ("Bus"));
		GameObject.Find ("Bus").transform.position = new Vector2(-5.82f, -0.12f);
		GameManager.Instance.isPauseGame = false;

		for (int i = 0; i < GameManager.Instance.characterArr.Count; i++) {
			Character ch = GameManager.Instance.characterArr[i];
			ch.newCharacter.tag = "play";		
		}

		
	}
	
	/// <summary>
	/// Opens the store at the end of the supplier's walk. It always stops the store button pulse
	/// first. The dialog opens only when it is not already open: it then pauses, hides customers
	/// and prices the refills.
	/// </summary>
	private void showStoreDialog(){

		GSSdk.Instance.LogScreen("store btn");
		GameObject.Find ("mainmenu_ratechart_boing").GetComponent<AudioSource>().Play();
		if(GameManager.Instance.storeAnimating){
			GameManager.Instance.storeAnimating = false;
			iTween.Stop (GameObject.Find ("storeBtn"));
		}
		if(!isStoreDialog){
			GSSdk.Instance.ShowSequence(2);

			GameManager.Instance.isPauseGame =  true;
			for(int i = 0; i< GameManager.Instance.characterArr.Count; i++){
				Character ch = GameManager.Instance.characterArr[i];
				ch.newCharacter.tag = "pause";
				ch.newCharacter.renderer.enabled = false;
				for(int j = 0; j< ch.newCharacter.transform.childCount ; j++){
					ch.newCharacter.transform.GetChild(j).renderer.enabled = false;
				}
				for(int j= 0; j < ch.newCharacter.transform.GetChild(2).transform.childCount ; j++){
					ch.newCharacter.transform.GetChild(2).transform.GetChild(j).renderer.enabled = false;
				}
			}
			storeDialog.SetActive (true);
			isStoreDialog =  true;
		iTween.PunchScale (storeDialog, iTween.Hash("x",1f,"y",1f,"time",1f));
		calculateCoins();
		}
	}

	/// <summary>
	/// Prices each refill from its stock count in PlayerPrefs as (10 - count) * 5, caches the price
	/// for the refill methods, shows it, and picks the button sprite: REFILL 1 while anything is
	/// owed, buy2 at 0. A count of 6 gives 20 coins, a full count of 10 gives 0, and a missing key
	/// reads as 0 and gives 50.
	/// </summary>
	private void calculateCoins(){
		int total = PlayerPrefs.GetInt ("friesCount");
		total = (10 - total) * 5;
		friesTotal = total;
		GameObject.Find ("friesAmount").GetComponent<tk2dTextMesh>().text = "" + total;
		if(total > 0){
			GameObject.Find ("refillFries").GetComponent<tk2dSprite>().SetSprite("REFILL 1");

		}else{
			GameObject.Find ("refillFries").GetComponent<tk2dSprite>().SetSprite("buy2");
		}

		total = PlayerPrefs.GetInt ("slushCount");
		total = (10 - total) * 5;
		slushTotal = total;
		GameObject.Find ("slushAmount").GetComponent<tk2dTextMesh>().text = "" + total;
		if(total > 0){
			GameObject.Find ("refillSlush").GetComponent<tk2dSprite>().SetSprite("REFILL 1");
			
		}else{
			GameObject.Find ("refillSlush").GetComponent<tk2dSprite>().SetSprite("buy2");
		}

		
		total = PlayerPrefs.GetInt ("limeCount");
		total = (10 - total) * 5;
		limeTotal = total;
		GameObject.Find ("limeAmount").GetComponent<tk2dTextMesh>().text = "" + total;
		if(total > 0){
			GameObject.Find ("refillLime").GetComponent<tk2dSprite>().SetSprite("REFILL 1");
			
		}else{
			GameObject.Find ("refillLime").GetComponent<tk2dSprite>().SetSprite("buy2");
		}

		
		total = PlayerPrefs.GetInt ("icecreamCount");
		total = (10 - total) * 5;
		icecreamTotal = total;
		GameObject.Find ("icecreamAmount").GetComponent<tk2dTextMesh>().text = "" + total;
		if(total > 0){
			GameObject.Find ("refillIcecream").GetComponent<tk2dSprite>().SetSprite("REFILL 1");
			
		}else{
			GameObject.Find ("refillIcecream").GetComponent<tk2dSprite>().SetSprite("buy2");
		}

		
		total = PlayerPrefs.GetInt ("sunblockCount");
		total = (10 - total) * 5;
		sunblockTotal = total;
		GameObject.Find ("sunblockAmount").GetComponent<tk2dTextMesh>().text = "" + total;
		if(total > 0){
			GameObject.Find ("refillSunblock").GetComponent<tk2dSprite>().SetSprite("REFILL 1");
			
		}else{
			GameObject.Find ("refillSunblock").GetComponent<tk2dSprite>().SetSprite("buy2");
		}
	}
	/// <summary>
	/// Second step of opening the store, called when the bus reaches x 0. It pauses the tyre
	/// tweens, sets the supplier to its small start size and spot, and walks it in while it grows
	/// to full size; showStoreDialog runs when that walk ends.
	/// </summary>
	private void callSupplier(){
		iTween.Pause(GameObject.Find ("tyre1"));
		iTween.Pause(GameObject.Find ("tyre2"));
		supplier.SetActive (true);
		supplier.transform.localScale = new Vector2(0.3f,0.3f); 
		supplier.transform.localPosition = new Vector2(0.845f , -0.53f); 
		supplier.transform.GetChild(0).gameObject.GetComponent<tk2dSpriteAnimator>().Play("supplierfront");
		iTween.MoveTo(supplier,iTween.Hash("x",4.46f,"y",-2.41f,"islocal",true,"time",charcaterMoveSpeed,"easetype",iTween.EaseType.linear ,"oncomplete","showStoreDialog","oncompletetarget",this.gameObject));		
		iTween.ScaleTo (supplier,iTween.Hash("x",1f,"y",1f,"islocal",true,"time",charcaterMoveSpeed,"easetype",iTween.EaseType.linear));		

	}

	/// <summary>
	/// First step of opening the store, ignored when already paused. It pauses play, hides and
	/// holds every customer, then drives the bus to x 0 and chains into callSupplier.
	/// </summary>
	private void storePressed(){
		if(!GameManager.Instance.isPauseGame){
			GSSdk.Instance.LogScreen("store pressed");
			GameManager.Instance.isPauseGame = true;
			
			for(int i = 0; i< GameManager.Instance.characterArr.Count; i++){
				Character ch = GameManager.Instance.characterArr[i];
				ch.newCharacter.tag = "pause";
				ch.newCharacter.renderer.enabled = false;
				for(int j = 0; j< ch.newCharacter.transform.childCount ; j++){
					ch.newCharacter.transform.GetChild(j).renderer.enabled = false;
				}
				for(int j= 0; j < ch.newCharacter.transform.GetChild(2).transform.childCount ; j++){
					ch.newCharacter.transform.GetChild(2).transform.GetChild(j).renderer.enabled = false;
				}
			}
			
			iTween.MoveTo(GameObject.Find ("Bus"),iTween.Hash("x",0,"time",charcaterMoveSpeed,"easetype",iTween.EaseType.linear,"oncomplete","callSupplier","oncompletetarget",this.gameObject));
		}
	
	}
	
	/// <summary>
	/// Shows the purchased or not-enough banner beside the pressed refill button for 2 seconds.
	/// Nothing happens if the store is closed, and the banner is hidden afterwards only if the
	/// store is still open; closeStoreDialog hides it itself on close.
	/// </summary>
	private IEnumerator showResultDialog(bool flag){
		if(isStoreDialog){
		if(flag){
			GameObject.Find ("rzltStore").GetComponent<tk2dSprite>().SetSprite("purchased");
		}else{
			GameObject.Find ("rzltStore").GetComponent<tk2dSprite>().SetSprite("not-enough");
		}
		GameObject.Find ("mainmenu_ratechart_boing").GetComponent<AudioSource>().Play();
		// Stopping any running punch first lets a quick second press restart the effect instead of
		// stacking on the first.
		iTween.Stop (GameObject.Find ("rzltStore"));
		GameObject.Find ("rzltStore").renderer.enabled = true;
		iTween.PunchScale(GameObject.Find ("rzltStore"),iTween.Hash("x",0.1f,"time",charcaterMoveSpeed/2,"easetype",iTween.EaseType.linear));
		yield return new WaitForSeconds(2f);
			if(isStoreDialog){
				GameObject.Find ("rzltStore").renderer.enabled = false;
				iTween.Stop (GameObject.Find ("rzltStore"));
			}
		}
	}

	/// <summary>
	/// Slides the result dialog off to x -12 in a third of charcaterMoveSpeed.
	/// </summary>
	private void exitResultDialog(){
		isDialog = false;
		iTween.MoveTo(GameObject.Find ("resultDialog"),iTween.Hash("x",-12f,"time",charcaterMoveSpeed/3,"easetype",iTween.EaseType.linear));
		
	}
	
	/// <summary>
	/// Buys a lime refill at the price calculateCoins cached, and does nothing when that price is
	/// 0. A purchase needs more coins than the price, so having exactly the price shows not-enough.
	/// Otherwise the price comes off coinsEarned, the stock count is set to 10, the lime object is
	/// tagged "full" again for falseCondition, and calculateCoins runs again so every amount and
	/// button reads from the new counts.
	/// </summary>
	private void refillLime(){
		int coins = PlayerPrefs.GetInt ("coinsEarned");
		if(limeTotal > 0){
			
			if(coins > limeTotal ){
				GameObject.Find ("mainmenu_play_button").GetComponent<AudioSource>().Play();
				GameObject.Find ("lime").tag = "full";

				GSSdk.Instance.LogScreen("lime Refill Button");
				coins -= limeTotal;
				PlayerPrefs.SetInt ("coinsEarned",coins);
				isDialog = true;
				
				PlayerPrefs.SetInt ("limeCount",10);
				limeTotal = 0;
				int total = PlayerPrefs.GetInt ("limeCount");
				total = (10 - total) * 3;
				GameObject.Find ("limeAmount").GetComponent<tk2dTextMesh>().text = "" + total;
				// The result banner is moved to the height of this item's refill button before it
				// shows.
				GameObject.Find ("rzltStore").transform.localPosition = new Vector2(GameObject.Find ("rzltStore").transform.localPosition.x, GameObject.Find ("refillLime").transform.localPosition.y);
				StartCoroutine (showResultDialog(true));
				calculateCoins();
				
			}else{
				
				Debug.Log("not enough coins");
				GameObject.Find ("rzltStore").transform.localPosition = new Vector2(GameObject.Find ("rzltStore").transform.localPosition.x, GameObject.Find ("refillLime").transform.localPosition.y);
				StartCoroutine (showResultDialog(false));
				
			}
		}
		
	}
	/// <summary>
	/// Same steps as refillLime, for the icecream stock, price and button.
	/// </summary>
	private void refillIceCream(){
		int coins = PlayerPrefs.GetInt ("coinsEarned");
		if(icecreamTotal > 0){
			
			if(coins > icecreamTotal ){
				GameObject.Find ("mainmenu_play_button").GetComponent<AudioSource>().Play();
				GameObject.Find ("icecream").tag = "full";

				GSSdk.Instance.LogScreen("icecream Refill Button");
				coins -= icecreamTotal;
				PlayerPrefs.SetInt ("coinsEarned",coins);
				isDialog = true;
				
				PlayerPrefs.SetInt ("icecreamCount",10);
				icecreamTotal = 0;
				int total = PlayerPrefs.GetInt ("icecreamCount");
				total = (10 - total) * 3;
				GameObject.Find ("icecreamAmount").GetComponent<tk2dTextMesh>().text = "" + total;
				GameObject.Find ("rzltStore").transform.localPosition = new Vector2(GameObject.Find ("rzltStore").transform.localPosition.x, GameObject.Find ("refillIcecream").transform.localPosition.y);
				StartCoroutine (showResultDialog(true));
				calculateCoins();
				
			}else{
				
				Debug.Log("not enough coins");
				GameObject.Find ("rzltStore").transform.localPosition = new Vector2(GameObject.Find ("rzltStore").transform.localPosition.x, GameObject.Find ("refillIcecream").transform.localPosition.y);
				StartCoroutine (showResultDialog(false));
		
			}
		}
		
	}
	
	/// <summary>
	/// Same steps as refillLime, for fries; here calculateCoins runs before the banner is placed.
	/// </summary>
	private void refillFries(){
		int coins = PlayerPrefs.GetInt ("coinsEarned");
		if(friesTotal > 0){
		
		if(coins > friesTotal ){
			GameObject.Find ("mainmenu_play_button").GetComponent<AudioSource>().Play();
			GameObject.Find ("fries").tag = "full";

			GSSdk.Instance.LogScreen("fries Refill Button");
			coins -= friesTotal;
			PlayerPrefs.SetInt ("coinsEarned",coins);
			isDialog = true;
				
			PlayerPrefs.SetInt ("friesCount",10);
			friesTotal = 0;
			int total = PlayerPrefs.GetInt ("friesCount");
			total = (10 - total) * 5;
			GameObject.Find ("friesAmount").GetComponent<tk2dTextMesh>().text = "" + total;
			calculateCoins();
			GameObject.Find ("rzltStore").transform.localPosition = new Vector2(GameObject.Find ("rzltStore").transform.localPosition.x, GameObject.Find ("refillFries").transform.localPosition.y);
			StartCoroutine (showResultDialog(true));
			
		}else{
			GameObject.Find ("rzltStore").transform.localPosition = new Vector2(GameObject.Find ("rzltStore").transform.localPosition.x, GameObject.Find ("refillFries").transform.localPosition.y);
			StartCoroutine (showResultDialog(false));
			Debug.Log("not enough coins");

			}
		}

	}
	/// <summary>
	/// Same steps as refillFries, for sunblock.
	/// </summary>
	private void refillSunBlock(){
		int coins = PlayerPrefs.GetInt ("coinsEarned");
		if(sunblockTotal > 0){
			
			if(coins > sunblockTotal ){
				GameObject.Find ("mainmenu_play_button").GetComponent<AudioSource>().Play();
				GameObject.Find ("sunblock").tag = "full";

				GSSdk.Instance.LogScreen("sun block cream Refill Button");
				coins -= sunblockTotal;
				PlayerPrefs.SetInt ("coinsEarned",coins);
				isDialog = true;
				
				PlayerPrefs.SetInt ("sunblockCount",10);
				sunblockTotal = 0; 
				int total = PlayerPrefs.GetInt ("sunblockCount");
				total = (10 - total) * 5;
				GameObject.Find ("sunblockAmount").GetComponent<tk2dTextMesh>().text = "" + total;
				calculateCoins();
				GameObject.Find ("rzltStore").transform.localPosition = new Vector2(GameObject.Find ("rzltStore").transform.localPosition.x, GameObject.Find ("refillSunblock").transform.localPosition.y);
				StartCoroutine (showResultDialog(true));
				
			}else{
				GameObject.Find ("rzltStore").transform.localPosition = new Vector2(GameObject.Find ("rzltStore").transform.localPosition.x, GameObject.Find ("refillSunblock").transform.localPosition.y);
				StartCoroutine (showResultDialog(false));
				Debug.Log("not enough coins");
			}
		}
		
	}
	/// <summary>
	/// Same steps as refillLime, for slush.
	/// </summary>
	private void refillSlush(){
		int coins = PlayerPrefs.GetInt ("coinsEarned");
		if(slushTotal > 0){
			
			if(coins > slushTotal ){
				GameObject.Find ("mainmenu_play_button").GetComponent<AudioSource>().Play();
				GameObject.Find ("slush").tag = "full";

				GSSdk.Instance.LogScreen("slush Refill Button");
				coins -= slushTotal;
				PlayerPrefs.SetInt ("coinsEarned",coins);
				isDialog = true;
				
				PlayerPrefs.SetInt ("slushCount",10);
				slushTotal = 0;
				int total = PlayerPrefs.GetInt ("slushCount");
				total = (10 - total) * 5;
				GameObject.Find ("slushAmount").GetComponent<tk2dTextMesh>().text = "" + total;
				GameObject.Find ("rzltStore").transform.localPosition = new Vector2(GameObject.Find ("rzltStore").transform.localPosition.x, GameObject.Find ("refillSlush").transform.localPosition.y);
				StartCoroutine (showResultDialog(true));
				calculateCoins();
			}else{
				GameObject.Find ("rzltStore").transform.localPosition = new Vector2(GameObject.Find ("rzltStore").transform.localPosition.x, GameObject.Find ("refillSlush").transform.localPosition.y);
				StartCoroutine (showResultDialog(false));
				Debug.Log("not enough coins");
			}
		}
		
	}
	

	/// <summary>
	/// Close button, ignored while already paused. It pauses, hides and holds every customer,
	/// slides the close dialog to x 0 and fills it with the served and missed counts from
	/// GameManager.Instance and the coin total from PlayerPrefs.
	/// </summary>
	private void ClosePressed(){

		if(!GameManager.Instance.isPauseGame){
			GSSdk.Instance.ShowSequence(3);

			GameObject.Find ("mainmenu_play_button").GetComponent<AudioSource>().Play();
			GameManager.Instance.isPauseGame = true;
			isPause = true;  
			for(int i = 0; i< GameManager.Instance.characterArr.Count; i++){
				Character ch = GameManager.Instance.characterArr[i];
				ch.newCharacter.tag = "pause";
				ch.newCharacter.renderer.enabled = false;
				for(int j = 0; j< ch.newCharacter.transform.childCount ; j++){
					ch.newCharacter.transform.GetChild(j).renderer.enabled = false;
				}
				for(int j= 0; j < ch.newCharacter.transform.GetChild(2).transform.childCount ; j++){
					ch.newCharacter.transform.GetChild(2).transform.GetChild(j).renderer.enabled = false;
				}
			}	
			iTween.MoveTo (GameObject.Find ("closeDialog"),iTween.Hash("x",0,"time",1f,"easetype",iTween.EaseType.linear));		
		
			GameObject.Find ("servedFinal").GetComponent<tk2dTextMesh>().text = "" + GameManager.Instance.servedCount;
			GameObject.Find ("missedFinal").GetComponent<tk2dTextMesh>().text = "" + GameManager.Instance.missedCount;
			GameObject.Find ("currencyFinal").GetComponent<tk2dTextMesh>().text = "" + PlayerPrefs.GetInt("coinsEarned");
		}
		
	}

	/// <summary>
	/// Opens the help panel the same way, sliding HelpDialog to x 0; CancelHelp undoes it.
	/// </summary>
	private void helpPressed(){

		if(!GameManager.Instance.isPauseGame){
			GSSdk.Instance.LogScreen("help pressed");

			GameObject.Find ("mainmenu_ratechart_boing").GetComponent<AudioSource>().Play();
			GameManager.Instance.isPauseGame = true;
		
			for(int i = 0; i< GameManager.Instance.characterArr.Count; i++){
				Character ch = GameManager.Instance.characterArr[i];
				ch.newCharacter.tag = "pause";
				ch.newCharacter.renderer.enabled = false;
				for(int j = 0; j< ch.newCharacter.transform.childCount ; j++){
					ch.newCharacter.transform.GetChild(j).renderer.enabled = false;
				}
				for(int j= 0; j < ch.newCharacter.transform.GetChild(2).transform.childCount ; j++){
					ch.newCharacter.transform.GetChild(2).transform.GetChild(j).renderer.enabled = false;
				}
			}	
			iTween.MoveTo (GameObject.Find ("HelpDialog"),iTween.Hash("x",0,"time",1f,"easetype",iTween.EaseType.linear));		
		}

	}
	/// <summary>
	/// Handles the help panel's buttons by the name of the pressed object. Cancel unpauses, retags
	/// customers "play", shows them and slides the panel to x 12; next and back step helpCount
	/// within 1 to 3 and hide the arrow that would go past an end. These are else-if branches, so
	/// one press runs at most one of them.
	/// </summary>
	private void CancelHelp(GameObject sender){

		if(sender.name.Contains ("cancel")){
			GameManager.Instance.isPauseGame = false;
			GameObject.Find ("mainmenu_play_button").GetComponent<AudioSource>().Play();
			for(int i = 0; i< GameManager.Instance.characterArr.Count; i++){
				Character ch = GameManager.Instance.characterArr[i];
				ch.newCharacter.tag = "play";  
				ch.newCharacter.renderer.enabled = true;
				for(int j = 0; j< ch.newCharacter.transform.childCount ; j++){
					ch.newCharacter.transform.GetChild(j).renderer.enabled = true;
				}
				for(int j= 0; j < ch.newCharacter.transform.GetChild(2).transform.childCount ; j++){
					ch.newCharacter.transform.GetChild(2).transform.GetChild(j).renderer.enabled = true;
				}
			}
			iTween.MoveTo (GameObject.Find ("HelpDialog"),iTween.Hash("x",12f,"time",1f,"easetype",iTween.EaseType.linear));	
		}else if(sender.name.Contains ("next")){
			GameObject.Find ("mainmenu_play_button").GetComponent<AudioSource>().Play();
			if(helpCount < 3){
				helpCount++;
				GameObject.Find ("helpSpr").GetComponent<tk2dSprite>().SetSprite("help" + helpCount);
				GameObject.Find ("backHelp").renderer.enabled =  true;
				GameObject.Find ("backHelp").GetComponent<tk2dButton>().enabled =  true; 
				if(helpCount == 3){
					GameObject.Find ("nextHelp").renderer.enabled =  false;
					GameObject.Find ("nextHelp").GetComponent<tk2dButton>().enabled =  false; 
				}
			}
		}else if(sender.name.Contains ("back")){
			GameObject.Find ("mainmenu_play_button").GetComponent<AudioSource>().Play();
			if(helpCount > 1){
				helpCount-- ;
				GameObject.Find ("nextHelp").renderer.enabled =  true;
				GameObject.Find ("nextHelp").GetComponent<tk2dButton>().enabled =  true; 
				GameObject.Find ("helpSpr").GetComponent<tk2dSprite>().SetSprite("help" + helpCount);
				if(helpCount == 1){
					GameObject.Find ("backHelp").renderer.enabled =  false;
					GameObject.Find ("backHelp").GetComponent<tk2dButton>().enabled =  false; 				}
			}
			
		}
		

	}
	/// <summary>
	/// Pause also mutes audio and sets IS_MUTE, saving the player's own choice in isMute first.
	/// CancelPause puts that choice back; replay and homeBtn clear IS_MUTE.
	/// </summary>
	private void pausePressed(){

		if(!GameManager.Instance.isPauseGame){

			GSSdk.Instance.LogScreen("pause pressed");
			
			GSSdk.Instance.ShowSequence(1);
			GameObject.Find ("gameplay_pausescreen_popin").GetComponent<AudioSource>().Play();
			GameManager.Instance.isPauseGame = true;
			AudioListener.pause = true;
			isMute = PlayerPrefsX.GetBool("IS_MUTE");
			PlayerPrefsX.SetBool("IS_MUTE",true);	
			for(int i = 0; i< GameManager.Instance.characterArr.Count; i++){
				Character ch = GameManager.Instance.characterArr[i];
				ch.newCharacter.tag = "pause";
				ch.newCharacter.renderer.enabled = false;
				for(int j = 0; j< ch.newCharacter.transform.childCount ; j++){
					ch.newCharacter.transform.GetChild(j).renderer.enabled = false;
				}
				for(int j= 0; j < ch.newCharacter.transform.GetChild(2).transform.childCount ; j++){
					ch.newCharacter.transform.GetChild(2).transform.GetChild(j).renderer.enabled = false;
				}	
			}	
			iTween.MoveTo (GameObject.Find ("PauseDialog"),iTween.Hash("x",0f,"time",1f,"easetype",iTween.EaseType.linear));		
		}
	}
	/// <summary>
	/// Undoes pausePressed: puts the saved mute choice back, retags customers "play" and slides the
	/// pause panel off to x 13.
	/// </summary>
	private void CancelPause(){
		// isMute holds what pausePressed saved, so a player who had muted before pausing stays
		// muted after resuming.
		AudioListener.pause = isMute;
		PlayerPrefsX.SetBool("IS_MUTE",isMute);	
		GameObject.Find ("mainmenu_play_button").GetComponent<AudioSource>().Play();
		GameManager.Instance.isPauseGame = false;
		for(int i = 0; i< GameManager.Instance.characterArr.Count; i++){
			Character ch = GameManager.Instance.characterArr[i];
			ch.newCharacter.tag = "play";  
			ch.newCharacter.renderer.enabled = true;
			for(int j = 0; j< ch.newCharacter.transform.childCount ; j++){
				ch.newCharacter.transform.GetChild(j).renderer.enabled = true;
			}
			for(int j= 0; j < ch.newCharacter.transform.GetChild(2).transform.childCount ; j++){
				ch.newCharacter.transform.GetChild(2).transform.GetChild(j).renderer.enabled = true;
			}	
		}	
		iTween.MoveTo (GameObject.Find ("PauseDialog"),iTween.Hash("x",13f,"time",1f,"easetype",iTween.EaseType.linear));		

	}

	/// <summary>
	/// Dog reaction: plays its sound and swings child 0 back and forth for 3 seconds, then stops it
	/// and sets it to its rest angle of -35.2 degrees.
	/// </summary>
	private IEnumerator dog(){
		GameObject.Find ("mainmenu_puppy_vox").GetComponent<AudioSource>().Play();
		GameObject dogTail =  GameObject.Find ("dog").transform.GetChild (0).gameObject;
		iTween.RotateTo(dogTail,iTween.Hash("z",-17.8f,"islocal",true,"time",1f,"easetype",iTween.EaseType.linear,"looptype",iTween.LoopType.pingPong));
		yield return new WaitForSeconds(3f);
		iTween.Stop(dogTail);
		dogTail.transform.localRotation = Quaternion.Euler(new Vector3(0f,0f,-35.2f));
		
	}	
	/// <summary>
	/// Cat reaction: plays its sound and swings child 0 and child 1 back and forth for 3 seconds,
	/// then stops both and resets their local rotation to zero.
	/// </summary>
	private IEnumerator cat(){
		GameObject.Find ("mainmenu_kitten_vox").GetComponent<AudioSource>().Play();
		GameObject catHead = GameObject.Find ("cat").transform.GetChild (0).gameObject;
		GameObject catTail = GameObject.Find ("cat").transform.GetChild (1).gameObject;
		iTween.RotateTo(catHead,iTween.Hash("z",-6.9f,"time",1f,"easetype",iTween.EaseType.linear,"looptype",iTween.LoopType.pingPong));
		iTween.RotateTo(catTail,iTween.Hash("z",18.6f,"time",1f,"easetype",iTween.EaseType.linear,"looptype",iTween.LoopType.pingPong));
		yield return new WaitForSeconds(3f);
		iTween.Stop(catHead);
		iTween.Stop (catTail);
		catHead.transform.localRotation = Quaternion.Euler(Vector3.zero);
		catTail.transform.localRotation = Quaternion.Euler(Vector3.zero);
		
	}

	/// <summary>
	/// Restart: clears the mute in both AudioListener and IS_MUTE, resets GameManager values and
	/// reloads the current scene, so Start sets everything up again.
	/// </summary>
	private void replay(){
		GSSdk.Instance.LogScreen("replay pressed");
		AudioListener.pause = false;
		PlayerPrefsX.SetBool("IS_MUTE",false);	
		GameObject.Find ("mainmenu_play_button").GetComponent<AudioSource>().Play();
		GameManager.Instance.resetValues();
			Application.LoadLevel(	Application.loadedLevel);
	}
	/// <summary>
	/// Same as replay, but loads the MainMenu scene.
	/// </summary>
	private void homeBtn(){
		GSSdk.Instance.LogScreen("home pressed");
			AudioListener.pause = false;
		PlayerPrefsX.SetBool("IS_MUTE",false);	
		GameObject.Find ("mainmenu_play_button").GetComponent<AudioSource>().Play();
		GameManager.Instance.resetValues();
			Application.LoadLevel("MainMenu");
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
