/*
 * One shared object that reads and writes the best and last scores straight through PlayerPrefs
 * under fixed keys, caching nothing; an unset key reads back as 0.
 */
using UnityEngine;


public class StoredPreferences
{
	private StoredPreferences()
	{ }
	
	private static readonly StoredPreferences instance = new StoredPreferences();
	public static StoredPreferences sharedInstance
	{
		get
		{
			return instance;
		}
	}
	
	private static string bestScoreKey = "preferences_BestScore";
	private static string lastScoreKey = "preferences_LastScore";
	
	public int BestScore
	{
		get
		{
			return PlayerPrefs.GetInt( bestScoreKey );
		}
		
		set
		{
			PlayerPrefs.SetInt( bestScoreKey, value );
		}
	}
	
	public int LastScore
	{
		get
		{
			return PlayerPrefs.GetInt( lastScoreKey );
		}
		
		set
		{
			PlayerPrefs.SetInt( lastScoreKey, value );
		}
	}
}
