/*
 * Builds one customer as a hierarchy of tk2d sprites and holds its order and life bar state.
 * setCharacter creates the body with eyes and lips as children 0 and 1. createOrder then adds the
 * Order bubble as child 2, holding a life bar and one to three collider items whose names fill
 * orderList. The drag scripts match dragged objects against those names and remove each served
 * name, while animateLifeBar steps the bar until isLifeBarCompleted.
 */
using System.Collections.Generic;
using UnityEngine;

public class Character
{
	public GameObject newCharacter;
	public List<string> orderList;
	public bool isLifeBarCompleted;
	public GameObject orderBg;
	/// <summary>
	/// The drag scripts use xPos to choose coinParticle1 to 3 and the "pos"+xPos slot that they
	/// free.
	/// </summary>
	public int xPos;
	public int lifeCounter =1;
	public int idNo;
	/// <summary>
	/// Stays true while the customer waits; serving clears it, which stops animateLifeBar and, in
	/// DragBeach, further matches.
	/// </summary>
	public bool isCheckMiss=true;
	
	public Character(){
		orderList = new List<string>();
	}

	/// <summary>
	/// Body positions are given for ids 1 to 8, and any other id keeps Vector2.zero; getEyesPos and
	/// getLipsPos follow the same rule.
	/// </summary>
	Vector2 getBodyPos(int chNO){
		Vector2 pos = Vector2.zero;
		switch(chNO){
		case 1:{
				pos = new Vector2(3.699f, -0.820f);
		}break;
		case 2:{
				pos = new Vector2(-1.669435f,0.71868f);
		}break;
		case 3:{
			pos = new Vector2(1.86894f,0.7861722f);
		}break;
		case 4:{
			pos = new Vector2(-0.2175239f,0.6946611f);
		}break;
		case 5:{
			pos = new Vector2(-10f,-1.01f);
		}break;
		case 6:{
			pos = new Vector2(-10f,-0.78f);
		}break;
		case 7:{
			pos = new Vector2(-10f,-0.76f);
		}break;
		case 8:{
			pos = new Vector2(-10f,-0.72f);
		}break;
		}
		return pos;
	}

	/// <summary>
	/// Only ids 1 to 4 have a target, and other ids return zero.
	/// </summary>
	public Vector2 getTargetPos(int chNO){
		Vector2 pos = Vector2.zero;
		switch(chNO){
		case 1:{
				pos = new Vector2(3.699f, -0.820f);
		}break;
		case 2:{
			pos = new Vector2(-2.264f, -0.84f);
		}break;
		case 3:{
			pos = new Vector2(2.42f, -0.780f);
		}break;
		case 4:{
			pos = new Vector2(0f, -0.76f);
		
		}break;
			
		}
		return pos;
	}



	Vector2 getEyesPos(int chNO){
		Vector2 pos = Vector2.zero;
		switch(chNO){
		case 1:{
				pos = new Vector2(-0.01710248f, 1.082735f);
		}break;
		case 2:{
				pos = new Vector2(-0.05364704f, 1.181238f);
		}break;
		case 3:{
				pos = new Vector2(-0.0399611f, 1.073056f);
		}break;
		case 4:{
			pos = new Vector2(-0.02429891f, 1.030587f);
		}break;
		case 5:{
				pos = new Vector2(-0.03180075f, 1.238069f);
		}break;
		case 6:{
				pos = new Vector2(-0.0148797f, 1.09251f);
		}break;
		case 7:{
				pos = new Vector2(-0.02567101f,1.100432f);
		}break;
		case 8:{
				pos = new Vector2(-0.04563785f, 1.089797f);
		}break;
		}
		return pos;
	}
	
	Vector2 getLipsPos(int chNO){
		Vector2 pos = Vector2.zero;
		switch(chNO){
		case 1:{
			pos = new Vector2(-0.0162406f, 0.728737f);
		}break;
		case 2:{
			pos = new Vector2(-0.06055903f, 0.803634f);
		}break;
		case 3:{
			pos = new Vector2(-0.05175161f, 0.7391241f);
		}break;
		case 4:{
			pos = new Vector2(-0.034f, 0.736f);
		}break;
		case 5:{
			pos = new Vector2(-0.03966069f, 0.9483395f);
		}break;
		case 6:{
			pos = new Vector2(-0.01578641f, 0.7400848f);
		}break;
		case 7:{
				pos = new Vector2(-0.03895831f, 0.7567116f);
		}break;
		case 8:{
			pos = new Vector2(-0.05082369f, 0.722913f);
		}break;
		}
		return pos;
	}
	
	public GameObject setCharacter(int id)
	{
		 idNo =id;
		 newCharacter = new GameObject("character"+id);

		var sprite = newCharacter.AddComponent<tk2dSprite> ();
		sprite.GetComponent<tk2dSprite> ().Collection = GameObject.Find ("dummyCharacter").GetComponent<tk2dSprite> ().Collection;
		
		// Ids up to 4 use the "front1" sprite at half scale, and higher ids use the plain sprite
		// at full scale; the z scale is 0 in both cases.
		if(id<=4){
		sprite.SetSprite(sprite.Collection.GetSpriteIdByName("ch"+id+"front1"));
		sprite.transform.localScale = new Vector3(0.5f,0.5f,0f);
		}
		else{
			sprite.SetSprite(sprite.Collection.GetSpriteIdByName("ch"+id));
			sprite.transform.localScale = new Vector3(1f,1f,0f);
		}
		sprite.transform.localPosition = getBodyPos(id);
		// The body sits at 16 with the eyes and lips at 17, so the features draw over it;
		// createOrder puts the bubble at 14.
		sprite.SortingOrder =16;
			
		GameObject eyes = new GameObject ("eyes");
		eyes.transform.parent = newCharacter.transform;
		var sprite1 = eyes.AddComponent<tk2dSprite> ();
		sprite1.GetComponent<tk2dSprite> ().Collection = newCharacter.GetComponent<tk2dSprite> ().Collection;
		sprite1.SetSprite(sprite1.Collection.GetSpriteIdByName("ch"+id+"blinking"));
		sprite1.transform.localScale = new Vector3(1f,1f,0f);
		sprite1.transform.localPosition = getEyesPos(id);
		sprite1.SortingOrder = 17;
		eyes.AddComponent<BlinkEffect> ();
		eyes.GetComponent<BlinkEffect> ().time= 1;
			
		GameObject lips = new GameObject ("lips");
		lips.transform.parent = newCharacter.transform;
		var sprite2 = lips.AddComponent<tk2dSprite> ();
		sprite2.GetComponent<tk2dSprite> ().Collection = newCharacter.GetComponent<tk2dSprite> ().Collection;
		// The lips start on the "sad" sprite, and orderCompleted later swaps child 1 to "happy".
		sprite2.SetSprite(sprite1.Collection.GetSpriteIdByName("ch"+id+"sad"));
		sprite2.transform.localScale = new Vector3(1f,1f,0f);
		sprite2.transform.localPosition = getLipsPos(id);
		sprite2.SortingOrder =17;
		// createOrder runs after eyes and lips are parented, so Order becomes child 2, the index
		// the drag scripts read.
		createOrder(id);
		return newCharacter;
	}
	/// <summary>
	/// Starting from 1, each call with isCheckMiss true increments lifeCounter and shows
	/// "lifebar"+n at full alpha. Ten such calls reach 11, and the next call sets
	/// isLifeBarCompleted.
	/// </summary>
	public void animateLifeBar()
	{
			if(lifeCounter >= 11)
			{
			isLifeBarCompleted=true;
			}
			else
			{
				if(isCheckMiss)
				{
					lifeCounter++;
					orderBg.GetComponent<tk2dSprite>().SetSprite("lifebar"+lifeCounter);
					orderBg.GetComponent<tk2dSprite>().color=new Color(1,1,1,1);
				}
			}
	}
	public void createOrder(int id)
	{
		GameObject order = new GameObject ("Order");
		order.transform.parent = newCharacter.transform;
		var sprite = order.AddComponent<tk2dSprite> ();
		// The sprite collections come from the scene objects "pauseBtn" and "dummyBody"; if either
		// is absent, Find returns null and the GetComponent call throws.
		sprite.GetComponent<tk2dSprite> ().Collection = GameObject.Find ("pauseBtn").GetComponent<tk2dSprite> ().Collection;
		
		sprite.SetSprite(sprite.Collection.GetSpriteIdByName("think"));
		sprite.transform.localScale = new Vector3(1f,1f,0f);
		if(id==4)
		{
			sprite.transform.localPosition = new Vector2(0,1.81f);
		}
		else
		{
			sprite.transform.localPosition = new Vector2(0,2.11f);
		}
		sprite.SortingOrder =14;

		// The life bar is Order's child 0, so order items start at child 1.
		orderBg=new GameObject("lifeBar");
		orderBg.transform.parent=order.transform;
		var sprite1 = orderBg.AddComponent<tk2dSprite> ();
		sprite1.GetComponent<tk2dSprite> ().Collection = GameObject.Find("dummyBody").GetComponent<tk2dSprite> ().Collection;
		orderBg.transform.localPosition=new Vector2(0,0.9f);
		sprite1.SetSprite("lifebar1");
		sprite1.transform.localScale=new Vector3(1f,1f,0);
		sprite1.SortingOrder=15;


		// Integer Random.Range excludes its maximum, so itemCount is 1 to 3 and num below is 1 to
		// 5.
		int itemCount=Random.Range(1,4);
		for(var i=1; i<=itemCount; i++)
		{
			Vector2 itemPos;
			if(i==1)
			{
				itemPos = new Vector2(-0.02f, 0.56f);
			}
			else if(i==2)
			{
				itemPos = new Vector2(0.3f, 0.22f);
			}
			else
			{
				itemPos = new Vector2(-0.27f, 0.17f);
			}

			// Each draw is independent, so an order can repeat an item, such as two "fries";
			// orderList then holds both, and each Remove takes out one.
			var num =  Random.Range(1,6);
			string goName=string.Empty;
			string spriteName = string.Empty;
			// For three items the sprite name differs from the object name, such as "lemonade" for
			// "lime"; matching uses the object name, which DragBeach's press check also lists.
			switch(num)
			{
			case 1:
				{
				spriteName="Slush";
				goName = "slush";
				}break;
			case 2:
				{
				spriteName="fries";
				goName = "fries";
				}break;
			case 3:
				{
				spriteName="lemonade";
				goName = "lime";
				}break;
			case 4:
				{
				spriteName="icelolly";
				goName = "icecream";
				}break;
			case 5:
				{
				spriteName="sun-cream";
				goName = "sunblock";
				}break;
			}
			if(orderList.Count>0)
			{
				for(int j=0; j< orderList.Count;j++)
				{
				}
			}

		GameObject item = new GameObject ("OrderItem"+i);
		item.transform.parent = order.transform;
		var itemSprite = item.AddComponent<tk2dSprite> ();
		itemSprite.GetComponent<tk2dSprite> ().Collection = sprite.Collection;
		itemSprite.SetSprite(spriteName);
		itemSprite.transform.localScale = new Vector3(0.5f,0.5f,0f);
		itemSprite.transform.localPosition = itemPos;
		// Items get sorting orders 16, 17 and 18 by slot, and the collider centre's x and y are
		// doubled with z set to 0.
		itemSprite.SortingOrder = 15+i;
		item.AddComponent<BoxCollider>();
		item.GetComponent<BoxCollider>().center = new Vector3(item.GetComponent<BoxCollider>().center.x*2,item.GetComponent<BoxCollider>().center.y*2,0);
			item.name=goName;
			orderList.Add(item.name);
		}
	}
}
