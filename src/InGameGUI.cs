/*
 * Draws the in-race HUD with Unity's immediate-mode GUI. For the first three seconds it shows a
 * level banner. In timed levels it shows the countdown and elapsed seconds. It then shows one
 * end-of-run window, picked from GameManager state in the order completed, crashed, time up,
 * followed by the always-present menu, camera and settings buttons and an optional steering
 * settings panel. Each GUIManager.resizeGUIItem call sets GUIManager.width/height, which the
 * following Rects read, so every resize must come before the controls that depend on it. Restart
 * and next-level presses only record a target; Update performs the load, while menu and skip
 * buttons load immediately.
 */
using UnityEngine;

[System.Serializable]
public class InGameGUI : MonoBehaviour{
	public GUISkin quitToMenuSkin;
	public GUISkin levelCompletedWindow;
	public GUISkin levelCrashedWindow;
	public GUISkin timeisUpWindow;
	public GUISkin restartSkin;
	public GUISkin nextLevelSkin;
	public GUISkin timeLeftSkin;
	public GUISkin timeElapsedSkin;
	public GUISkin skinLoadingWindow;
	public GUISkin levelBestTimeSkin;
	public GUISkin levelTimeSkin;
	public GUISkin settingsSkin;
	public GUISkin changeCameraSkin;
	public GUISkin leadBolt2;
	/// <summary>
	/// Set together with levelToLoad by a restart or next-level press; presses are ignored while it
	/// is true, so the first chosen target wins.
	/// </summary>
	private bool loading;
	/// <summary>
	/// Acts as a once-flag: Update loads only while it is 0 and then increments it, so each request
	/// issues one LoadLevel call.
	/// </summary>
	private float loadingTime;
	private int levelToLoad;
	/// <summary>
	/// levelSaved and timeSaved limit the PlayerPrefs writes to once per run, because OnGUI runs
	/// several times per frame.
	/// </summary>
	private bool levelSaved;
	private bool timeSaved;
	/// <summary>
	/// Defaults to 999 when no record is stored, so any first completion under 999 seconds counts
	/// as a new best.
	/// </summary>
	private int levelBestTime;
	private bool settingsActive;
	private float nextSettingsTime;
	/// <summary>
	/// Overwritten in Start from PlayerPrefs; the settings slider keeps it between 1 and 200.
	/// </summary>
	private float steeringSensitivity = 0.01f;
	private float prevSteeringSensitivity = 0.01f;
	
	private float steeringPosX;
	private float steeringPosY;	
	private int prevSteeringPosX;
	private int prevSteeringPosY;
	private bool rewardsDisplayed;
	
	/// <summary>
	/// Time until which the level banner stays on screen, set to three seconds after Start.
	/// </summary>
	private float levelDisplayTime;
	private int iLastLevel;
	/// <summary>
	/// End-of-run windows start 200 pixels off the left edge and slide right while this is
	/// negative; the step is not clamped, so it can stop slightly past 0.
	/// </summary>
	private float wndLeft = -200;
	private string leadBoltOutLink;	
	public void Start () {
		// Highest unlocked scene index, defaulting to 4, the scene of level 1; it limits the Skip
		// button.
		iLastLevel = PlayerPrefs.GetInt("lastlevel", 4);
		leadBoltOutLink = "http://jmplead.com/applnk/APP_ID_PLACEHOLDER?dev_id=" + SystemInfo.deviceUniqueIdentifier;
		loading = false;
		loadingTime = 0;

		settingsActive = false;
		nextSettingsTime = 0;
		levelSaved = false;
		timeSaved = false;
		rewardsDisplayed =false;
		
		// Level numbers are scene index minus 3, so scene 4 reads key "levelbesttime1".
		levelBestTime = PlayerPrefs.GetInt("levelbesttime"+(Application.loadedLevel-3), 999);	
		// Stored as ints and held as floats so the slider can edit them directly.
		steeringSensitivity = PlayerPrefs.GetInt("steeringSensitivity",100);
		prevSteeringSensitivity = steeringSensitivity;		
		steeringPosX = PlayerPrefs.GetInt("steeringPosX",30);
		steeringPosY = PlayerPrefs.GetInt("steeringPosY",30);		
		levelDisplayTime = Time.time + 3;
		wndLeft = -200;
	}
	
	/// <summary>
	/// Performs the load requested in OnGUI, guarded by loadingTime so it fires once.
	/// </summary>
	public void Update(){
		if(loading && loadingTime == 0){
			Application.LoadLevel(levelToLoad);
			loadingTime += 1;
		}
	}

	public void OnGUI () {
		int timeLeft = GetComponent<GameManager>().getTimeLeft();
		string timeLeftString = timeLeft+"";
		int levelTime = GetComponent<GameManager>().getLevelTime();
		// Example: levelTime 60 and timeLeft 45 give 14 elapsed seconds.
		int timeElapsed = (levelTime - timeLeft - 1);
		bool bFreeDriving = GetComponent<GameManager>().isFreeDriving();
		
		// Each label is drawn twice, first a dark copy offset by 2 pixels as a shadow and then the
		// colored text on top.
		if(levelDisplayTime > Time.time && !Application.loadedLevelName.Equals("FreeDriving")){
			int lvl = Application.loadedLevel-3;
			GUI.skin = timeLeftSkin;
			GUI.color = new Color(0.2f, 0.2f, 0.2f);
			GUI.Label(new Rect(Screen.width/2 - 120+2,Screen.height/2-40+2,250,80), "Level: " + lvl);
			GUI.color = new Color(1.0f,0.2f,0.2f);
			GUI.Label(new Rect(Screen.width/2 - 120,Screen.height/2-40,250,80), "Level: " + lvl);
		}
		
		// Same shadow technique as the banner; the dark copy sits 5 pixels right of the blue text.
		if(!bFreeDriving){	
			GUI.skin = timeLeftSkin;
			GUI.color = new Color(0.2f, 0.2f, 0.2f);
			GUI.Label(new Rect(Screen.width/2 - 40,10,90,80), timeLeftString);
			GUI.color = new Color(0.2f, 0.2f, 1);
			GUI.Label(new Rect(Screen.width/2 - 45,10,90,80), timeLeftString);
			
			GUI.skin = timeElapsedSkin;
			GUI.color = new Color(1.0f, 0, 0);
			GUI.Label(new Rect(Screen.width/2 +48,15,70,80), timeElapsed+"");	
			GUI.color = new Color(1, 1, 1);				
		}
		
		// The else-if chain shows at most one window, and completion takes precedence over a crash
		// or an expired timer.
		if(GetComponent<GameManager>().isLevelCompleted()){
			int nextLevel = Application.loadedLevel+1;
			int lastLevel = PlayerPrefs.GetInt("lastlevel",4);
			
			// Unlocks the following scene; for example, finishing scene 6 with lastlevel 6 stores
			// 7. LevelManager.AddOneCheckPoint performs the same write.
			if(nextLevel > lastLevel){
				if(levelSaved == false){
					PlayerPrefs.SetInt("lastlevel", nextLevel);
					PlayerPrefs.Save();
					levelSaved = true;
				}
			}
			
			GUI.skin = levelCompletedWindow;
			GUIManager.resizeGUIItem(350,175, false);
			// Slides at 10 × 30 = 300 pixels per second, faster than the 200 used by the crash and
			// time-up windows.
			if(wndLeft < 0)
				wndLeft += 10.0f*(Time.deltaTime*30.0f);
			float wndTop = Screen.height/2-GUIManager.height/2;
			GUI.Box(new Rect(wndLeft,Screen.height/2-GUIManager.height/2,GUIManager.width,GUIManager.height),"");
			
			// Strictly less, so tying the record shows "Best Time" instead. The record box sits
			// just above the main window and is kept at least 180x54.
			if(timeElapsed < levelBestTime){
				GUI.skin = levelBestTimeSkin;
				GUIManager.resizeGUIItem(200,60, false);
				if(GUIManager.width < 180)
					GUIManager.width = 180;
				if(GUIManager.height < 54)
					GUIManager.height = 54;			
				
				GUI.Box(new Rect(wndLeft + 10, (wndTop - (GUIManager.height+1)), GUIManager.width,GUIManager.height),"");
				GUI.color = new Color(1, 1, 0);			
				GUI.skin = levelTimeSkin;
				GUI.Label(new Rect(wndLeft + 20, wndTop-28,310,200), "New Best Time: " + timeElapsed);
				GUI.color = new Color(1, 1, 1);
				// levelBestTime is not updated here, so this branch keeps being chosen for the
				// rest of the run.
				if(timeSaved == false){
					PlayerPrefs.SetInt("levelbesttime"+(Application.loadedLevel-3), timeElapsed);
					PlayerPrefs.Save();
					timeSaved = true;
				}
			}
			else{
				GUI.skin = levelTimeSkin;
				GUI.Label(new Rect(wndLeft + 50, wndTop+GUIManager.height/2 - 39.0f*GUIManager.ratioh,310,150), "Best Time: " + levelBestTime);
			}
				
			//return home
			GUI.skin = quitToMenuSkin;
			// The three end-of-run buttons share this 80x80 scaled size and sit 0.4, 1.7 and 3
			// button widths from the window's left edge.
			GUIManager.resizeGUIItem(80,80, false);
			// Goes to the menu at once, without the loading flag.
			if(GUI.Button(new Rect(wndLeft + GUIManager.width*0.4f, Screen.height/2 - GUIManager.height/2 + 30*GUIManager.ratioh, GUIManager.width, GUIManager.height),""))
    			Application.LoadLevel("LevelMenu");
			
			//try current
			GUI.skin = restartSkin;
			if(GUI.Button(new Rect(wndLeft + GUIManager.width*1.7f, Screen.height/2 - GUIManager.height/2 + 30*GUIManager.ratioh, GUIManager.width, GUIManager.height),"")){
				if(loading == false){
					loading = true;
					levelToLoad = Application.loadedLevel;
					loadingTime = 0;
				}						
			}
			
			//next level
			if(Application.loadedLevel < Application.levelCount-1) {
				// Shown only while a later scene exists in the build.
				GUI.skin = nextLevelSkin;
				if(GUI.Button(new Rect(wndLeft + GUIManager.width*3, Screen.height/2 - GUIManager.height/2 + 30*GUIManager.ratioh, GUIManager.width, GUIManager.height),"")){
					if(loading == false){
						loading = true;
						levelToLoad = Application.loadedLevel+1;
						loadingTime = 0;
					}						
				}
			}				
		}
		else if(GetComponent<GameManager>().isCrashed()){
			// Crash window; its buttons sit 20 scaled pixels lower than the window top, against 30
			// in the completion window.
			GUI.skin = levelCrashedWindow;
			GUIManager.resizeGUIItem(350,175, false);
			if(wndLeft < 0)
				wndLeft += 200*Time.deltaTime;
			GUI.Box(new Rect(wndLeft,Screen.height/2-GUIManager.height/2,GUIManager.width,GUIManager.height),"");
			
			//return home
			GUI.skin = quitToMenuSkin;
			GUIManager.resizeGUIItem(80,80, false);
					
			if(GUI.Button(new Rect(wndLeft + GUIManager.width*0.4f, Screen.height/2 - GUIManager.height/2 + 20*GUIManager.ratioh, GUIManager.width, GUIManager.height),""))
    			Application.LoadLevel("LevelMenu");
			
			//try current
			GUI.skin = restartSkin;
			if(GUI.Button(new Rect(wndLeft + GUIManager.width*1.7f, Screen.height/2 - GUIManager.height/2 + 20*GUIManager.ratioh, GUIManager.width, GUIManager.height),"")){
				if(loading == false){
					loading = true;
					levelToLoad = Application.loadedLevel;
					loadingTime = 0;
				}						
			}
			//skip
			if(Application.loadedLevel < (iLastLevel+2))
				if(Application.loadedLevel < Application.levelCount-1) {
					// Skip requires the scene to be below iLastLevel+2 and not the last one; for
					// example, with iLastLevel 6 it appears up to scene 7. It loads immediately
					// and does not unlock anything.
					GUI.skin = levelCompletedWindow;
					if(GUI.Button(new Rect(wndLeft + GUIManager.width*3, Screen.height/2 - GUIManager.height/2 + 20*GUIManager.ratioh, GUIManager.width, GUIManager.height),"Skip")){
						Application.LoadLevel(Application.loadedLevel+1);
					}				
				}
		}
		else if(GetComponent<GameManager>().getTimeLeft() <= 0){
			// Reached only when the level is neither completed nor crashed and the countdown has
			// hit zero.
			GUI.skin = timeisUpWindow;
			GUIManager.resizeGUIItem(350,175, false);
			if(wndLeft < 0)
				wndLeft += 200*Time.deltaTime;
			GUI.Box(new Rect(wndLeft,Screen.height/2-GUIManager.height/2,GUIManager.width,GUIManager.height),"");
			
			//return home
			GUI.skin = quitToMenuSkin;
			GUIManager.resizeGUIItem(80,80, false);
					
			if(GUI.Button(new Rect(wndLeft + GUIManager.width*0.4f, Screen.height/2 - GUIManager.height/2 + 20*GUIManager.ratioh, GUIManager.width, GUIManager.height),""))
    			Application.LoadLevel("LevelMenu");
			
			//try current
			GUI.skin = restartSkin;
			if(GUI.Button(new Rect(wndLeft + GUIManager.width*1.7f, Screen.height/2 - GUIManager.height/2 + 20*GUIManager.ratioh, GUIManager.width, GUIManager.height),"")){
				if(loading == false){
					loading = true;
					levelToLoad = Application.loadedLevel;
					loadingTime = 0;
				}						
			}
			//skip
			if(Application.loadedLevel < (iLastLevel+2))
				if(Application.loadedLevel < Application.levelCount-1) {
					GUI.skin = levelCompletedWindow;
					if(GUI.Button(new Rect(wndLeft + GUIManager.width*3, Screen.height/2 - GUIManager.height/2 + 20*GUIManager.ratioh, GUIManager.width, GUIManager.height),"Skip")){
						Application.LoadLevel(Application.loadedLevel+1);
					}				
				}
		}
		
		float scale = 1.0f;
		
		if(Screen.width <= 480)
			scale = 0.6f;
		else if(Screen.width <= 600)
			scale = 0.8f;
		//return home
		GUI.skin = quitToMenuSkin;
		GUI.color = new Color(1, 1, 1, 0.8f);
		// This 60x60 size is also used by the camera and settings buttons, since nothing resizes
		// between them.
		GUIManager.resizeGUIItem(60,60, false);
		if(GUI.Button(new Rect(10,10,GUIManager.width,GUIManager.height),""))
    		Application.LoadLevel("LevelMenu");
		if(Input.GetKeyDown(KeyCode.Escape))
			Application.LoadLevel("LevelMenu");
		
		//change camera
		GUI.skin = changeCameraSkin;
		GUI.color = new Color(1, 1, 1, 1);		
		if(GUI.Button(new Rect(Screen.width - GUIManager.width-10,10,GUIManager.width,GUIManager.height),"")){
			// Cycles the camera type 0, 1, 0.
			var camType = GetComponent<GameManager>().getCamType();
			camType+=1;
			if(camType > 1)
				camType = 0;
			GetComponent<GameManager>().setCamType(camType);
		}		
		
		//settings
		GUI.skin = settingsSkin;
		// Placed one button slot to the left of the camera button.
		if(GUI.Button(new Rect(Screen.width - (GUIManager.width+10)*2,10,GUIManager.width,GUIManager.height),"")){
			// nextSettingsTime keeps one press from opening and closing the panel at once.
			if(nextSettingsTime <= Time.time){
				settingsActive = !settingsActive;
				// GameManager, the main camera and the object tagged SteeringWheel are all told
				// the new state; DontRequireReceiver keeps objects without the handler from
				// raising an error.
				GetComponent<GameManager>().setSettingsActive(settingsActive);
				Camera.main.SendMessage("setSettingsActive", settingsActive, SendMessageOptions.DontRequireReceiver);
				GameObject.FindGameObjectWithTag("SteeringWheel").SendMessage("setSettingsActive", settingsActive, SendMessageOptions.DontRequireReceiver);
				nextSettingsTime = Time.time + 0.5f;
			}
		}
		
		if(settingsActive){
			GUI.color = new Color(1, 1, 1, 0.8f);
			GUI.Box(new Rect(Screen.width/2-175,30,350,270),"Settings");
			// The displayed value is half the slider value, at least 1; for example, 1 shows as 1
			// and 100 as 50.
			int nSensitivity = (int)(steeringSensitivity / 2);
			if(nSensitivity == 0)
				nSensitivity = 1;
			GUI.Label(new Rect(Screen.width/2-125,100,200,50),"Steering sensitivity("+nSensitivity+"):");
			Rect rect = new Rect(Screen.width/2-125,120,250,30);			
			steeringSensitivity = GUI.HorizontalSlider (rect, steeringSensitivity, 1, 200);
			
			// Saves only when the slider moved, storing the value truncated to an int, and asks
			// the wheel to reread it.
			if(prevSteeringSensitivity != steeringSensitivity)
			{
				PlayerPrefs.SetInt("steeringSensitivity",(int)(steeringSensitivity ));
				PlayerPrefs.Save();		
				prevSteeringSensitivity = steeringSensitivity;
				GameObject.FindGameObjectWithTag("SteeringWheel").SendMessage("updateSteeringSensitivity", SendMessageOptions.DontRequireReceiver);
			}			
			// A null skin gives Reset and Close the default Unity look.
			GUI.skin = null;
			GUI.color = new Color(1, 1, 1, 1);			
			// Restores the same defaults Start uses when nothing is stored: sensitivity 100 and
			// position 30,30.
			if(GUI.Button(new Rect(Screen.width/2-105,250,100,50),"Reset"))
			{
				steeringSensitivity = 100;
				PlayerPrefs.SetInt("steeringSensitivity",(int)(steeringSensitivity));
				PlayerPrefs.Save();		
				prevSteeringSensitivity = steeringSensitivity;
				GameObject.FindGameObjectWithTag("SteeringWheel").SendMessage("updateSteeringSensitivity", SendMessageOptions.DontRequireReceiver);

				steeringPosX = 30;
				steeringPosY = 30;	
				PlayerPrefs.SetInt("steeringPosX",(int)(steeringPosX));
				PlayerPrefs.Save();	
				prevSteeringPosX = (int)(steeringPosX);				
				PlayerPrefs.SetInt("steeringPosY",(int)(steeringPosY));
				PlayerPrefs.Save();	
				prevSteeringPosY = (int)(steeringPosY);
				GameObject.FindGameObjectWithTag("SteeringWheel").SendMessage("updateSteeringPos", SendMessageOptions.DontRequireReceiver);					
			}
			// Sends the same notifications as the toggle button but ignores nextSettingsTime.
			if(GUI.Button(new Rect(Screen.width/2+5,250,100,50),"Close")){
				settingsActive = false;
				GetComponent<GameManager>().setSettingsActive(settingsActive);
				Camera.main.SendMessage("setSettingsActive", settingsActive, SendMessageOptions.DontRequireReceiver);				
				GameObject.FindGameObjectWithTag("SteeringWheel").SendMessage("setSettingsActive", settingsActive, SendMessageOptions.DontRequireReceiver);
			}
		}

		// Drawn last so the loading box covers everything else.
		if(loading == true){
			GUI.color = new Color(1, 1, 1, 1);		
			GUI.skin = skinLoadingWindow;
			GUIManager.resizeGUIItem(250,70, false);
			GUI.Box(new Rect(Screen.width/2 - GUIManager.width/2,  Screen.height/2 - GUIManager.height/2, GUIManager.width,GUIManager.height),"");
		}
	}
}
