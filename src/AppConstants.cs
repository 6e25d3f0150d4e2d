/*
 * Declares string constants, grouped by name into flags, a share message, a coin total and
 * per-item counters. The class derives from MonoBehaviour but adds no behaviour, so it only groups
 * these values under one name. Because the fields are const, the compiler copies each value into
 * the code that uses it, so a changed value only takes effect in code that is rebuilt.
 */
using UnityEngine;
using Soomla.Store;

public class AppConstants : MonoBehaviour
{

		public const string IS_FIRST_TIME = "isFirstTime";
		public const string FACEBOOK_TEXT = "Visit the all new beach food court this summer, and enjoy serving the customers at your very own food court\nhttps://play.google.com/store/apps/details?id=com.example.beach.party.food.marker";

		public const string BOY_LOCKED = "BOY_LOCKED";

		public const string REMOVEADS_LOCKED = "REMOVEADS_LOCKED";
		/// <summary>
		/// MainMenu reads and writes the literal "IS_MUTE" through PlayerPrefsX rather than this
		/// constant, so this value and that literal must stay identical for both to refer to the
		/// same setting.
		/// </summary>
		public const string IS_MUTE = "IS_MUTE";
		public const string UNLOCK_ALL = "UNLOCK_ALL";
		public const string UNLOCK_GLASSES = "UNLOCK_GLASSES";
		public const string UNLOCK_CANDY = "UNLOCK_CANDY";
		public const string UNLOCK_FINS = "UNLOCK_FINS";
		public const string UNLOCK_TAILS = "UNLOCK_TAILS";
		public const string UNLOCK_LIPS = "UNLOCK_LIPS";
		
		/// <summary>
		/// The string value differs from the constant name, and only the value is seen by anything
		/// that looks it up by text, so the name can change in code without altering the key.
		/// </summary>
		public const string TotalCoins = "coinsEarned";
		
		public const string Candy1Counter = "candy1";
		public const string Candy2Counter = "candy2";
		public const string Candy3Counter = "candy3";
		public const string Candy4Counter = "candy4";
		public const string Candy5Counter = "candy5";
		public const string Candy6Counter = "candy6";
		public const string Candy7Counter = "candy7";
		public const string Candy8Counter = "candy8";
		public const string Candy9Counter = "candy9";
		
		public const string Gummy1Counter = "gummy1";
		public const string Gummy2Counter = "gummy2";
		public const string Gummy3Counter = "gummy3";
		
		public const string Jelly1Counter = "jelly1";
		public const string Jelly2Counter = "jelly2";
		public const string Jelly3Counter = "jelly3";
		public const string Jelly4Counter = "jelly4";
		public const string Jelly5Counter = "jelly5";
		
		public const string Choco1Counter = "choco1";
		public const string Choco2Counter = "choco2";
		public const string Choco3Counter = "choco3";
		public const string Choco4Counter = "choco4";
		public const string Choco5Counter = "choco5";
		public const string Choco6Counter = "choco6";
		
		/// <summary>
		/// These values use the spelling "lollypopo" rather than the constant names' "LollyPop", so
		/// lookups by text must use these exact strings.
		/// </summary>
		public const string LollyPop1Counter = "lollypopo1";
		public const string LollyPop2Counter = "lollypopo2";
		public const string LollyPop3Counter = "lollypopo3";
		public const string LollyPop4Counter = "lollypopo4";
		public const string LollyPop5Counter = "lollypopo5";
		public const string LollyPop6Counter = "lollypopo6";
		
		public const string slushCounter = "slushCount";
		public const string friesCounter = "friesCount";
		public const string limeCounter = "limeCount";
		public const string icecreamCounter = "icecreamCount";
		public const string sunblockCounter = "sunblockCount";
}
