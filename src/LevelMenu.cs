/*
 * Draws the level-select screen: a paged grid of level buttons, enabled up to lastLevel-3, plus
 * back, free-driving and row buttons. Level number n maps to scene n+3. Load requests are deferred
 * to Update through loading and loadingTime, and a loading box is shown meanwhile.
 */
using UnityEngine;

[System.Serializable]
public class LevelMenu : MonoBehaviour{
	public GUISkin skinEnabled;
	public GUISkin skinDisabled;
	public GUISkin skinBackButton;
	public GUISkin skinLoadingWindow;
	public GUISkin skinNextLevelRow;
	public GUISkin skinPrevLevelRow;
	public GUISkin levelMenuTitle;
	public GUISkin freeDriving; 
	public GUISkin backButtonSkin;
	private int lastLevel;
	private int numLevels = 22;
	private bool loading;
	private float loadingTime;
	private int levelToLoad;
	private int rowIndex;

	public void Start () {
		loading = false;
		loadingTime = 0;
		rowIndex = 1;
		// Excludes the first four scenes; for example, 26 scenes give 22 levels.
		numLevels = Application.levelCount-4;
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
		lastLevel = PlayerPrefs.GetInt("lastlevel",4);
	}
	
	public void Update(){
		if(loading && loadingTime == 0){
			Application.LoadLevel(levelToLoad);
			loadingTime += 1;
		}
	}
	
	public void onWindow(){
	}
	
	/// <summary>
	/// Calls a Java method named showAd on the current Android activity; AndroidJavaClass works
	/// only in Android players.
	/// </summary>
	public void showAd(){
        var actClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        var act = actClass.GetStatic<AndroidJavaObject>("currentActivity");
        act.Call("showAd");
    }
	
	public void OnGUI () {
		GUI.skin = skinEnabled;

		// The true flag is passed for the full-screen background only.
		GUIManager.resizeGUIItem(800, 480, true);
		GUI.Box(new Rect(0, 0, GUIManager.width, GUIManager.height), "");

		float wndSpace = 5;
		float widthRaw = 80;
		float heightRaw = 80;		
		GUIManager.resizeGUIItem(widthRaw, heightRaw, false);
		// Keeps level buttons between 0.6 and 1.2 times 80, that is 48 to 96 pixels.
		if(GUIManager.width < widthRaw*0.6f)
			GUIManager.width = widthRaw*0.6f;
		else if(GUIManager.width > widthRaw*1.2f)
			GUIManager.width = widthRaw*1.2f;
		if(GUIManager.height < heightRaw*0.6f)
			GUIManager.height = heightRaw*0.6f;
		else if(GUIManager.height > heightRaw*1.2f)
			GUIManager.height = heightRaw*1.2f;
		
		int i = 1;
		int j = 1;
		// Example: an 800x480 screen with 80-pixel buttons gives maxX = 800/86 = 9 and maxY =
		// (int)(480/86 - 1) = 4.
		int maxX = (int)(Screen.width/(GUIManager.width + 1 + wndSpace));
		int maxY = (int)((Screen.height/(GUIManager.height + 1 + wndSpace))-1);
		// Page start is maxX × (rowIndex-1), raised to at least 1; rowIndex 1 starts at level 1,
		// and rowIndex 2 with maxX 9 starts at level 9.
		int pageFirstLevel = maxX*rowIndex-maxX;
		if(pageFirstLevel < 1)
			pageFirstLevel = 1;
		// A page holds (maxX-1) × maxY levels; with 9 and 4 that gives levels 1-32, capped at
		// numLevels.
		int pageLastLevel = ((maxX-1)*maxY-1) + pageFirstLevel;
		if(pageLastLevel > numLevels)
			pageLastLevel = numLevels;	
	
		for (int level = pageFirstLevel; level <= pageLastLevel; level++){ 
			float wndLeft;
			// With the default lastlevel of 4, only level 1 is enabled. Pressing a button queues
			// scene level+3.
			if(level <= lastLevel -3){
				GUI.skin = skinEnabled;
				if(GUI.Button(new Rect((i-1)*GUIManager.width + i * wndSpace, j*GUIManager.height + j * wndSpace + 20*GUIManager.ratioh, GUIManager.width, GUIManager.height),""+level)){
					if(loading == false){
						loading = true;
						levelToLoad = level+3;
						loadingTime = 0;
					}
				}
			}
			else{
				GUI.skin = skinDisabled;
				wndLeft = (i-1)*GUIManager.width + i * wndSpace;
				GUI.Button(new Rect(wndLeft, j*GUIManager.height + j * wndSpace + 20*GUIManager.ratioh, GUIManager.width, GUIManager.height),"");
			}
			
			// i wraps back to 1 when it reaches maxX, so each row holds maxX-1 buttons, matching
			// the page size above; j stops growing at maxY.
			if(j <= maxY && i < maxX)
				i++;
			
			if(i == maxX){
				i = 1;
				if(j < maxY)
					j++;
			}	
		}
		
		//back button
		GUI.skin = backButtonSkin;
		GUIManager.resizeGUIItem(150f,70f, false);
		if(GUIManager.width < 90)
			GUIManager.width = 90;			
		else if(GUIManager.width > 180)
			GUIManager.width = 180;
		if(GUIManager.height < 42)
			GUIManager.height = 42;
		else if(GUIManager.height > 84)
			GUIManager.height = 84;
			
		if(GUI.Button(new Rect(0, 10, GUIManager.width, GUIManager.height),"")){
			loading = true;
			// Scene 1 is the screen the back button and Escape return to.
			levelToLoad = 1;
			loadingTime = 0;
		} 
		if(Input.GetKeyDown(KeyCode.Escape)){
			if(loading == false){
				loading = true;
				levelToLoad = 1;
				loadingTime = 0;
			}						
		}	

		GUI.skin = freeDriving;
		GUIManager.resizeGUIItem(250f, 70f, false);
		if(GUIManager.width < 150)
			GUIManager.width = 150;			
		else if(GUIManager.width > 300)
			GUIManager.width = 300;

		if(GUIManager.height < 42)
			GUIManager.height = 42;
		else if(GUIManager.height > 84)
			GUIManager.height = 84;			
		if(GUI.Button(new Rect(Screen.width - GUIManager.width, 10, GUIManager.width,GUIManager.height),"")){
			if(loading == false){
				loading = true;
				// Scene 3 is the free-driving scene.
				levelToLoad = 3;
				loadingTime = 0;
			}			
		}
		
		//change row
		if(pageLastLevel < numLevels + (pageFirstLevel-1)){
			// The row arrows appear only when the current page does not reach the last level.
			GUI.skin = skinPrevLevelRow;
			GUIManager.resizeGUIItem(80,80, false);
			if(GUI.Button(new Rect(Screen.width - (GUIManager.width+5), Screen.height/2 - (GUIManager.height/2 + 10), GUIManager.width,GUIManager.height),"")){
				if(loading == false){
					// Moving back a row is clamped at 1.
					rowIndex-=1;
					if(rowIndex < 1)
						rowIndex = 1;
				}			
			}

			GUI.skin = skinNextLevelRow;
			// The forward limit uses integer division of numLevels by (maxY-1) × maxX, scaled by
			// maxY-1.
			if(GUI.Button(new Rect(Screen.width - (GUIManager.width+5), Screen.height/2 + (GUIManager.height/2 + 10), GUIManager.width,GUIManager.height),"")){
				if(loading == false)
					if(rowIndex <= (numLevels/((maxY-1)*maxX)) * (maxY-1))
						rowIndex+=1;
			}
		}

		// Drawn last so it covers the grid while the load waits for Update.
		if(loading == true){
			GUI.skin = skinLoadingWindow;
			GUIManager.resizeGUIItem(250,70, false);
			GUI.Box(new Rect(Screen.width/2 - GUIManager.width/2,  Screen.height/2 - GUIManager.height/2, GUIManager.width,GUIManager.height),"");
		}
	}
}
