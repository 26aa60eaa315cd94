/*
 * Drive the menu scenes, 0 to 2, through taps and the Escape key, then check the GUI draws, the
 * log, PlayerPrefs, the selected vehicle and the scene that ends up loaded. Loading often
 * completes a frame after the tap, so several tests step once more before checking.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The main menu, the vehicle choice and the level choice, through the example's scenes.</summary>
public class MenuTests : GameTest
{
	[Fact]
	public void MainMenuAsksForTheAdAndPlayLoadsTheVehicleChoice()
	{
		Load(0);
		Assert.True(Logged("LeadBoltUnity(com.unity3d.player.UnityPlayer.currentActivity).loadAd("));
		Assert.NotNull(Drawn("mainMenuSkin"));
		Assert.NotNull(Drawn("mainMenuRateSkin"));
		Assert.NotNull(Drawn("mainMenuVersionSkin", "If this version doesn't work on your device, please try Light Version."));

		// Both (100, 300) and (100, 420) open a market link, so exactly two are logged.
		Tap(100, 300);
		Tap(100, 420);
		Assert.Equal(2, Engine.log.Count(l => l.StartsWith("OpenURL market://details?id=")));

		Tap(100, 220);
		// One more frame after the Play tap: by then the loading window is drawn and VehicleSelect
		// is loaded.
		Engine.Step();
		Assert.NotNull(Drawn("skinLoadingWindow"));
		Assert.Equal("VehicleSelect", Application.loadedLevelName);
	}

	[Fact]
	public void MainMenuButtonsAreDeafWhileLoadingAndEscapeQuits()
	{
		Load(0);
		// Finger 0 presses Play while finger 1 sits on a link button. Once loading has begun,
		// lifting finger 1 must open nothing.
		Input.Down(0, 100, 220);
		Input.Down(1, 100, 300);
		Engine.Step();
		Input.Up(0);
		Engine.Step();
		Input.Up(1);
		Engine.Step();
		Assert.False(Logged("OpenURL"));

		Load(0);
		Key(KeyCode.Escape);
		Assert.True(Logged("Quit"));
	}

	[Fact]
	public void VehicleChoiceSpinsStepsAndHandsTheChoiceOn()
	{
		Load(1);
		Assert.True(Logged("PocketChange DisplayNotification"));
		Transform second = GameObject.Find("Vehicle2").transform;
		// The vehicles stand 30 apart on x. After one Next and 58 frames, Vehicle2 is near x 0 and
		// turned about 30 degrees.
		Assert.Equal(60, second.position.x);
		Assert.Equal(90, GameObject.Find("Vehicle3").transform.position.x);

		Tap(750, 240);
		Engine.Steps(58);
		Assert.InRange(second.eulerAngles.y, 29, 31);
		Assert.InRange(second.position.x, 0, 2);

		Tap(755, 435);
		Assert.True(Logged("PocketChange OpenShop"));
		Tap(400, 80);
		Assert.Equal(1, LevelManager.selectedVehicleIndex);
		Assert.Same(second.gameObject, LevelManager.selectedVehicle);
		Assert.Equal("LevelMenu", Application.loadedLevelName);
	}

	/// <summary>Steps through the vehicles with the buttons given, then accepts; the index chosen.</summary>
	static int Choose(params float[] buttonXs)
	{
		Load(1);
		foreach(float x in buttonXs)
		{
			Tap(x, 240);
			// 60 frames between presses, more than the 50 that
			// APressWithinASecondOfTheLastIsIgnored shows to be too soon.
			Engine.Steps(60);
		}
		Tap(400, 240);
		return LevelManager.selectedVehicleIndex;
	}

	[Fact]
	public void NextWrapsAndPreviousStaysOnTheFirst()
	{
		// Three Nexts from the first come back to index 0. Next followed by two Previous goes 1, 0
		// and stays on 0.
		Assert.Equal(0, Choose(750, 750, 750));
		Assert.Equal(0, Choose(750, 50, 50));
	}

	[Fact]
	public void APressWithinASecondOfTheLastIsIgnored()
	{
		Load(1);
		Tap(750, 240);
		Engine.Steps(50);
		Tap(750, 240);
		Tap(400, 80);
		Assert.Equal(1, LevelManager.selectedVehicleIndex);
	}

	[Fact]
	public void VehicleChoiceEscapeGoesBackToTheMainMenu()
	{
		Load(1);
		Key(KeyCode.Escape);
		Assert.Equal("MainMenu", Application.loadedLevelName);
	}

	[Fact]
	public void LevelChoiceOffersTheUnlockedLevelsAndLoadsThem()
	{
		Load(2);
		// 22 level slots in all, with 8 buttons in the row at y 105. Only level 1 is enabled at
		// first.
		Assert.Equal(22, GUI.drawn.Count(d => d.skin == "skinEnabled" && d.kind == "Button" || d.skin == "skinDisabled"));
		Assert.NotNull(Drawn("skinEnabled", "1"));
		Assert.Null(Drawn("skinEnabled", "2"));
		Assert.Equal(8, GUI.drawn.Count(d => d.kind == "Button" && d.rect.y == 105));
		Assert.Null(Drawn("skinNextLevelRow"));

		// Level 1 loads scene 4. (675, 45) opens free driving and (75, 45) goes back to scene 1.
		Tap(45, 145);
		Engine.Step();
		Assert.NotNull(Drawn("skinLoadingWindow"));
		Assert.Equal(4, Application.loadedLevel);

		Load(2);
		Tap(675, 45);
		Engine.Step();
		Assert.Equal("FreeDriving", Application.loadedLevelName);

		Load(2);
		Tap(75, 45);
		Engine.Step();
		Assert.Equal(1, Application.loadedLevel);
	}

	[Fact]
	public void RowButtonsPageWhenTheLevelsOutgrowTheScreen()
	{
		// On a 320 by 240 screen only levels up to 12 fit. The next-row button then shows 16 and
		// drops 4.
		Screen.width = 320;
		Screen.height = 240;
		PlayerPrefs.SetInt("lastlevel", 25);
		Load(2);
		Assert.NotNull(Drawn("skinEnabled", "12"));
		Assert.Null(Drawn("skinEnabled", "13"));
		GUI.Drawn next = Drawn("skinNextLevelRow");
		Tap(next.rect.x + 5, next.rect.y + 5);
		Engine.Step();
		Assert.NotNull(Drawn("skinEnabled", "16"));
		Assert.Null(Drawn("skinEnabled", "4"));
	}

	[Fact]
	public void ALockedLevelStaysPutWhileAnUnlockedOneLoads()
	{
		PlayerPrefs.SetInt("lastlevel", 6);
		Load(2);
		// With lastlevel 6, level 3 is enabled and loads scene 6, since level 1 is scene 4. The
		// locked button at (300, 145) leaves scene 2 in place.
		Assert.NotNull(Drawn("skinEnabled", "3"));
		Tap(300, 145);
		Engine.Steps(2);
		Assert.Equal(2, Application.loadedLevel);
		Tap(215, 145);
		Engine.Step();
		Assert.Equal(6, Application.loadedLevel);
	}

	[Fact]
	public void LevelChoiceEscapeGoesBackToTheVehicleChoice()
	{
		Load(2);
		Key(KeyCode.Escape);
		Engine.Step();
		Assert.Equal(1, Application.loadedLevel);
	}
}
