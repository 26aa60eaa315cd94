/*
 * Draws the title menu with immediate-mode GUI and starts the vehicle-select scene when Play is
 * pressed. OnGUI records the request in loading and levelToLoad, and the next Update issues the
 * load once. While loading is set, the buttons ignore clicks and a loading box is drawn over them.
 * Start also asks for an ad through the Android Java bridge.
 */
using System;
using UnityEngine;

public class MainMenu : MonoBehaviour
{
	public GUISkin mainMenuSkin;
	
	public GUISkin mainMenuPlaySkin;
	
	public GUISkin mainMenuRateSkin;
	
	public GUISkin mainMenuQuitSkin;
	
	public GUISkin mainMenuVersionSkin;
	
	public GUISkin mainMenuTitleSkin;
	
	public GUISkin skinLoadingWindow;
	
	public GUISkin heyzapSkin;
	
	public GUISkin pocketChangeSkin;
	
	private bool loading;
	
	/// <summary>
	/// A counter, not a time: 0 means the pending scene load has not been issued yet.
	/// </summary>
	private float loadingTime;
	
	private string levelToLoad;
	
	private float quitTimer;
	
	public virtual void Start()
	{
		// Keeps the screen on while the menu is open.
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
		loading = false;
		loadingTime = 0;
		quitTimer = 0;
		showLeadBoltAlertAd();
	}
	
	public static void showLeadBoltAlertAd()
	{
		// Fetches the running Android activity from the Unity player class and passes it to a Java
		// wrapper, whose loadAd call takes a section id; this bridge works only on an Android
		// player.
		AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
		AndroidJavaObject wrapper = new AndroidJavaObject("com.unity.wrapper.LeadBoltUnity", new object[]
		{
			jo
		});
		wrapper.Call("loadAd", new object[]
		{
			"LEADBOLT_SECTION_ID"
		});
	}
	
	public virtual void Update()
	{
		// Setting loadingTime to 1 keeps later frames from loading the scene again.
		if(loading && loadingTime == 0)
		{
			Application.LoadLevel(levelToLoad);
			loadingTime++;
		}
	}
	
	public virtual void OnGUI()
	{
		GUI.skin = mainMenuSkin;
		GUIManager.resizeGUIItem(800, 480, true);
		GUI.Box(new Rect(0, 0, GUIManager.width, GUIManager.height), "");
		GUI.skin = mainMenuPlaySkin;
		GUIManager.resizeGUIItem(200, 70, false);
		// The button is evaluated before the loading test, so a click during loading is consumed
		// and ignored. With height 70, ratioh 1 and a 480 px screen, Play sits at y 240 - 73.5 +
		// 20 = 186.5.
		if(GUI.Button(new Rect(0, Screen.height / 2 - GUIManager.height * 1.05f + 20 * GUIManager.ratioh, GUIManager.width, GUIManager.height), "") && !loading)
		{
			loading = true;
			levelToLoad = "VehicleSelect";
			loadingTime = 0;
		}
		GUI.skin = mainMenuRateSkin;
		// This is the Play formula shifted down by 1.1 button heights, so Rate sits under Play
		// with a gap of a tenth of a height.
		if(GUI.Button(new Rect(0, Screen.height / 2 - GUIManager.height * 1.05f + GUIManager.height * 1.1f + 20 * GUIManager.ratioh, GUIManager.width, GUIManager.height), "")&& !loading)
		{
			Application.OpenURL("market://details?id=" + "com.bralevio.carparking3dhq");
		}
		GUI.skin = mainMenuVersionSkin;
		if(GUI.Button(new Rect(0, Screen.height - GUIManager.height * 1.3f, GUIManager.width, GUIManager.height), "")&& !loading)
		{
			Application.OpenURL("market://details?id=" + "com.bralevio.carparking3d");
		}
		GUI.Label(new Rect(Screen.width / 2 - 100, 5, Screen.width / 2, 400), "If this version doesn't work on your device, please try Light Version.");
		if(Input.GetKeyDown(KeyCode.Escape))
		{
			Application.Quit();
		}
		if(loading)
		{
			GUI.skin = skinLoadingWindow;
			GUIManager.resizeGUIItem(250, 70, false);
			GUI.Box(new Rect(Screen.width / 2 - GUIManager.width / 2, Screen.height / 2 - GUIManager.height / 2, GUIManager.width, GUIManager.height), "");
		}
	}
	
}
