/*
 * Groups static helpers used across the game. They scale coordinates from a 480 by 800 layout to
 * the real screen and start a looping scale tween. They tint tk2d sprites from a fixed palette and
 * clear the saved lock flags when items are bought.
 */
using UnityEngine;

public class Utils 
{	
	public Utils ()
	{
		
	}
	
	
	public static float getX(float valX)
	{
		// Maps an x from the 480-wide layout to screen pixels. For example, 240 on a 1080-wide
		// screen gives p = 50 and returns 540.
		float p= (valX/480)*100;
		return ((p/100)*Screen.width);
	}

	public static float getY(float valY)
	{
		// Same mapping for height against 800. For example, 400 on a 1920-high screen returns 960.
		float p= (valY/800)*100;
		return ((p/100)*Screen.height);
	}

	public bool isBackKeyPressed()
	{
		// GetKeyDown is true only during the frame the key goes down, so holding Escape reports it
		// once.
		if(Input.GetKeyDown(KeyCode.Escape))
		{
			return true;
		}
		return false;
	}

	/// <summary>
	/// Identical to getX, with the same 480 reference width.
	/// </summary>
	public static float percX(float valX)
	{
		float p= (valX/480)*100;		
		return ((p/100)*Screen.width);
	}

	public static float percY(float valY)
	{
		float p= (valY/800)*100;
		return ((p/100)*Screen.height);
	}

	public static void ZoomInOutModifier(GameObject pGameObject,float pTime,float pScaleValueX,float pScaleValueY,float pScaleValueZ)
	{
		// The ping-pong loop scales to the target and back again forever.
		iTween.ScaleTo(pGameObject,iTween.Hash("x",pScaleValueX,"y",pScaleValueY,"z",pScaleValueZ,"time",pTime,"loopType",iTween.LoopType.pingPong));

	}

	public static void setSpriteColor(tk2dSprite sprite,int colorNum)
	{
		// Palette indexes run from 0 to 14 as 0–255 RGB triples. Any other value leaves the sprite
		// color unchanged.
		if(colorNum==0)
			{
				changeSpriteColor(sprite,238,150,37);
			}
				else if(colorNum==1)
					{
						changeSpriteColor(sprite,125,143,57);
					}
						else if(colorNum==2)
						{
							changeSpriteColor(sprite,98,36,71);
						}
							else if(colorNum==3)
							{
								changeSpriteColor(sprite,189,0,6);
							}
								else if(colorNum==4)
								{
									changeSpriteColor(sprite,212,41,35);
								}
									else if(colorNum==5)
									{
										changeSpriteColor(sprite,174,0,0);
									}
										else if(colorNum==6)
										{
											changeSpriteColor(sprite,172,208,86);
										}
											else if(colorNum==7)
											{
												changeSpriteColor(sprite,125,187,70);
											}
												else if(colorNum==8)
												{
													changeSpriteColor(sprite,251,230,181);
												}
													else if(colorNum==9)
													{
														changeSpriteColor(sprite,227,55,36);
													}

														else if(colorNum==10)
															{
																changeSpriteColor(sprite,235,170,45);
															}
						
																else if(colorNum==11)
																{
																	changeSpriteColor(sprite,252,149,31);
																}
						
																	else if(colorNum==12)
																	{
																		changeSpriteColor(sprite,149,37,46);
																	}
						
																		else if(colorNum==13)
																		{
																			changeSpriteColor(sprite,255,244,134);
																		}
						

																			else if(colorNum==14)
																			{
																				changeSpriteColor(sprite,140,48,53);
																			}
						

	}

	public static void changeSpriteColor(tk2dSprite sprite,float rValue,float gValue,float bValue)
	{
		// Converts 0–255 channels to Unity's 0–1 range. For example, 255, 244, 134 becomes about
		// 1.0, 0.957, 0.525. The three-argument Color has alpha 1, so the sprite becomes fully
		// opaque.
		float redValue=rValue/255.0f;
		float greenValue=gValue/255.0f;
		float blueValue=bValue/255.0f;
		
		sprite.color=new Color(redValue,greenValue,blueValue);
	}

	public static void unlockAll()
	{
		// Setting false marks the item as owned, because these keys hold true while locked.
		PlayerPrefsX.SetBool("UNLOCK_ALL",false);
		unlockCandy();
		unlockFins();
		unlockGlasses();
		unlockLips();
		unlockTails();
	}
	
	public static void unlockCandy()
	{
		PlayerPrefsX.SetBool("UNLOCK_CANDY",false);
	}

	public static void unlockFins()
	{
		PlayerPrefsX.SetBool("UNLOCK_FINS",false);
	}
	
	public static void unlockGlasses()
	{
		PlayerPrefsX.SetBool("UNLOCK_GLASSES",false);
	}
	
	public static void unlockLips()
	{
		PlayerPrefsX.SetBool("UNLOCK_LIPS",false);
	}
	
	public static void unlockTails()
	{
		PlayerPrefsX.SetBool("UNLOCK_TAILS",false);
	}

	public static void unlockRemoveAds()
	{
		PlayerPrefsX.SetBool("REMOVEADS_LOCKED",false);
		// The banner is hidden only when admobBanner is true.
		if (GSSdk.Instance.admobBanner) 
		{
			GSSdk.Instance.HideBanner ();

		}

	}
}
