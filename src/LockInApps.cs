/*
 * Seeds the saved preferences with defaults on the first run. The isFirstTime flag is set before
 * anything else, so every later Start skips the block. Both the LOCKED keys and the UNLOCK_* keys
 * hold true while an item is still locked, and the Utils.unlock* methods set them to false. Sound
 * starts unmuted and coins start at 0. The five consumable counters start at 10, and each candy,
 * gummy, jelly, lollypopo and choco item starts at 5.
 */
using UnityEngine;

public class LockInApps : MonoBehaviour {

	void Start () {

		if(PlayerPrefsX.GetBool("isFirstTime")==false)
		{
			PlayerPrefsX.SetBool("isFirstTime",true);
			
			
			PlayerPrefsX.SetBool("BOY_LOCKED",true);
			PlayerPrefsX.SetBool("REMOVEADS_LOCKED",true);
			
			PlayerPrefsX.SetBool("UNLOCK_ALL",true);
			PlayerPrefsX.SetBool("UNLOCK_CANDY",true);
			PlayerPrefsX.SetBool("UNLOCK_FINS",true);
			PlayerPrefsX.SetBool("UNLOCK_GLASSES",true);
			PlayerPrefsX.SetBool("UNLOCK_LIPS",true);
			PlayerPrefsX.SetBool("UNLOCK_TAILS",true);
			
			PlayerPrefsX.SetBool("IS_MUTE",false);
			
			PlayerPrefs.SetInt("coinsEarned",0);
			PlayerPrefs.SetInt("slushCount",10);
			PlayerPrefs.SetInt("icecreamCount",10);
			PlayerPrefs.SetInt("sunblockCount",10);
			PlayerPrefs.SetInt("friesCount",10);
			PlayerPrefs.SetInt("limeCount",10);
			
			PlayerPrefs.SetInt("coinsEarned",0);
			
			PlayerPrefs.SetInt("candy1",5);
			PlayerPrefs.SetInt("candy2",5);
			PlayerPrefs.SetInt("candy3",5);
			PlayerPrefs.SetInt("candy4",5);
			PlayerPrefs.SetInt("candy5",5);
			PlayerPrefs.SetInt("candy6",5);
			PlayerPrefs.SetInt("candy7",5);
			PlayerPrefs.SetInt("candy8",5);
			PlayerPrefs.SetInt("candy9",5);
			PlayerPrefs.SetInt("gummy1",5);
			PlayerPrefs.SetInt("gummy2",5);
			PlayerPrefs.SetInt("gummy3",5);	
			PlayerPrefs.SetInt("jelly1",5);
			PlayerPrefs.SetInt("jelly2",5);
			PlayerPrefs.SetInt("jelly3",5);
			PlayerPrefs.SetInt("jelly4",5);	
			PlayerPrefs.SetInt("jelly5",5);	
			PlayerPrefs.SetInt("lollypopo1",5);
			PlayerPrefs.SetInt("lollypopo2",5);
			PlayerPrefs.SetInt("lollypopo3",5);
			PlayerPrefs.SetInt("lollypopo4",5);
			PlayerPrefs.SetInt("lollypopo5",5);
			PlayerPrefs.SetInt("lollypopo6",5);
			PlayerPrefs.SetInt("choco1",5);
			PlayerPrefs.SetInt("choco2",5);
			PlayerPrefs.SetInt("choco3",5);
			PlayerPrefs.SetInt("choco4",5);
			PlayerPrefs.SetInt("choco5",5);
			PlayerPrefs.SetInt("choco6",5);
		}
	}

}
