/*
 * Chooses a resolution variant of a sprite on Awake. The shorter screen side is compared with the
 * thresholds 320, 640 and 768 in turn, and the first one not below it supplies the suffix. The
 * sprite at bareSpritePath plus an underscore and that suffix is loaded into the SpriteRenderer.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;


public class SpriteRendererSpritePicker : MonoBehaviour
{
	public string bareSpritePath;

	private static Dictionary<int, string> screenHeightToSpriteSuffixes = new Dictionary<int, string>
	{
		{ 320, "PS" },
		{ 640, "PH" },
		{ 768, "TS" },
		{ int.MaxValue, "TH" },
	};
	
	void Awake()
	{
		// For example, 1920x1080 gives 1080, which is past 768, so the suffix is TH.
		int minScreenResolutionSideValue = Mathf.Min( Screen.height, Screen.width );
		
		string suffix = string.Empty;
		foreach( KeyValuePair<int, string> screenHeightToSpriteSuffix in screenHeightToSpriteSuffixes )
		{
			if( minScreenResolutionSideValue <= screenHeightToSpriteSuffix.Key )
			{
				suffix = screenHeightToSpriteSuffix.Value;
				break;
			}
		}
		
		string spritePath = composeFullSpritePath( bareSpritePath, suffix );
		Sprite sprite = Resources.Load<Sprite>( spritePath );
		GetComponent<SpriteRenderer>().sprite = sprite;
	}
	
	string composeFullSpritePath( string barePath, string suffix )
	{
		return barePath + "_" + suffix;
	}
}
