/*
 * Maps between screen pixels and a world space where y runs from -1 at the bottom to 1 at the top.
 * X uses the same unit, spanning minus to plus the aspect ratio with the origin at the screen
 * centre. The top-left and bottom-left variants differ only in whether pixel y is flipped.
 */
using UnityEngine;


public static class ScreenUtils
{
	public static Rect VisibleWorldRect
	{
		get
		{
			float x = - ( (float)Screen.width / Screen.height );
			float y = 1;
			float width = 2.0f * ( (float)Screen.width / Screen.height );
			float height = 2;

			return new Rect( x, y, width, height );
		}
	}
	
	public static Rect VisibleScreenRect
	{
		get
		{
			return new Rect( 0, 0, Screen.width, Screen.height );
		}
	}

	public static Vector2 ConvertTopLeftScreenPositionToWorldPosition( Vector2 screenPosition )
	{
		// For example, the top-left pixel 0,0 on a 1920x1080 screen gives -1.778, 1.
		return new Vector2( ( 2.0f * screenPosition.x - Screen.width ) / Screen.height, 1.0f - 2.0f * screenPosition.y / Screen.height );
	}
	
	public static Vector2 ConvertBottomLeftScreenPositionToWorldPosition( Vector2 screenPosition )
	{
		return new Vector2( ( 2.0f * screenPosition.x - Screen.width ) / Screen.height, 2.0f * screenPosition.y / Screen.height - 1.0f );
	}

	public static Vector2 ConvertWorldToTopLeftScreenPosition( Vector2 worldPosition )
	{
		return new Vector2( ( worldPosition.x * Screen.height + Screen.width ) * 0.5f, ( 1.0f - worldPosition.y ) * Screen.height * 0.5f );
	}
	
	public static Vector2 ConvertWorldToBottomLeftScreenPosition( Vector2 worldPosition )
	{
		return new Vector2( ( worldPosition.x * Screen.height + Screen.width ) * 0.5f, ( worldPosition.y + 1.0f ) * Screen.height * 0.5f );
	}
}
