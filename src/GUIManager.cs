/*
 * Scales a GUI item size from an 800 by 480 design screen to the current screen while keeping the
 * item's aspect ratio. The result is left in the static width and height fields.
 */
using UnityEngine;

[System.Serializable]
public class GUIManager : MonoBehaviour {

public static float width;
public static float height;
public static float ratiow;
public static float ratioh;

private	static float imgRatio;

private	static float previousWidth;
private static float previousHeight; 

public virtual void Start () {

	previousWidth = 0;
	previousHeight = 0;

}

public virtual void Update () {

}

public static void resizeGUIItem(float fwidth, float fheight, bool bFullScreen) {

	previousWidth 	= Screen.width;
	previousHeight 	= Screen.height; 
	
	ratiow		= Screen.width/800.0f;
	ratioh 		= Screen.height/480.0f;
		
	width 		= fwidth * ratiow;
	height 		= fheight * ratioh;
	
	imgRatio 	= fwidth/fheight;		
	
	height		= width/imgRatio;
	
	if( bFullScreen ) {

		// On a 1600 by 1200 screen an 800 by 480 item first becomes 1600 by 960, then scales by
		// 1.25 to 2000 by 1200.
		if( height < Screen.height ) {
		 
		 float	nratio = Screen.height/height;
		 
				 width 		*= nratio;
		 
				 height 	*= nratio;
		 
		}
		
		else if( width < Screen.width ) {

		 		 float	nratio = Screen.width/width;
		 
				 width 		*= nratio;
		 
				 height 	*= nratio;
		
		}
					
	}
}
}
