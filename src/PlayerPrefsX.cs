/*
 * Stores booleans in PlayerPrefs as ints, 1 for true and 0 for false; on reading, only a stored 1
 * counts as true.
 */
using UnityEngine;
public class PlayerPrefsX
{
	public PlayerPrefsX()
	{

	}
	
	public static void SetBool(string name, bool booleanValue)
	{
		PlayerPrefs.SetInt(name, booleanValue ? 1 : 0);
	}
	
	public static bool GetBool(string name)
	{
		return PlayerPrefs.GetInt(name) == 1 ? true : false;
	}
	
	/// <summary>
	/// Falls back to defaultValue only when the key is absent; a stored 0 still reads false.
	/// </summary>
	public static bool GetBool(string name, bool defaultValue)
	{
		if(PlayerPrefs.HasKey(name))
		{
			return GetBool(name);
		}
		
		return defaultValue;
	}
}
