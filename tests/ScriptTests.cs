/*
 * Tests scripts that no scene holds by building bare GameObjects and components, then driving them
 * with fake Input and Engine steps. They assert on component fields, GUIText output, logged
 * messages, PlayerPrefs and static LevelManager and GUIManager values.
 */
using UnityEngine;
using Xunit;

/// <summary>Jobs of scripts that no scene holds, on objects made as a scene would hold them.</summary>
public class ScriptTests : GameTest
{
	[Fact]
	public void MouseLookFliesAlongTheCameraWithinItsHeightBand()
	{
		GameObject fly = new GameObject("FreeCamera");
		fly.transform.position = new Vector3(0, 50, 0);
		Rigidbody body = fly.AddComponent<Rigidbody>();
		MouseLook look = fly.AddComponent<MouseLook>();
		look.cameraReference = fly.AddComponent<Camera>();
		Input.SetAxis("Vertical", 1);
		// The forward axis and the held mouse button are both set before the 30 steps, so the
		// camera moves from height 50 into the 100 to 110 band while held.
		Input.Down(0, 400, 240);
		Engine.Steps(30);

		Assert.True(body.freezeRotation);
		Assert.InRange(fly.transform.position.y, 100, 110);
		Assert.True(fly.transform.position.z > 50);
		Assert.Equal(10, look.SpeedY);
		Input.SetAxis("Mouse X", 10);
		Engine.Step();
		Assert.InRange(fly.transform.eulerAngles.y, 11, 12);

		Input.Up(0);
		Engine.Steps(3);
		// Three steps after release, SpeedY has dropped from 10 to 7.
		Assert.Equal(7, look.SpeedY);
	}

	[Fact]
	public void MouseLookTurnsTheYawWithQAndE()
	{
		MouseLook look = new GameObject("FreeCamera").AddComponent<MouseLook>();
		Engine.Step();
		// Each key press changes rotationX by 0.5: Q gives 0.5, then two E presses reach 1.5.
		Key(KeyCode.Q);
		Assert.Equal(0.5f, look.rotationX);
		Key(KeyCode.E);
		Key(KeyCode.E);
		Assert.Equal(1.5f, look.rotationX);
	}

	[Fact]
	public void FramesPerSecondShowsTheMeanRate()
	{
		GameObject counter = new GameObject("FramesPerSecond");
		GUIText text = counter.AddComponent<GUIText>();
		counter.AddComponent<FramesPerSecond>();
		Engine.Steps(31);
		// After 31 steps at the engine's rate, the mean is printed with two decimals.
		Assert.Equal("60.00", text.text);

		// Without a GUIText, the component disables itself after one step and logs an error.
		FramesPerSecond bare = new GameObject("Bare").AddComponent<FramesPerSecond>();
		Engine.Step();
		Assert.False(bare.enabled);
		Assert.True(Logged("FramesPerSecond needs a GUIText component!"));
	}

	[Fact]
	public void LevelManagerNamesLevelsAndCountsCheckPoints()
	{
		// Level indices below 4 have no name; the shown number is the index minus 3, so 25 gives
		// "Level: 22".
		Assert.Equal("", LevelManager.getLevelString(3));
		Assert.Equal("Level: 1", LevelManager.getLevelString(4));
		Assert.Equal("Level: 22", LevelManager.getLevelString(25));
		Assert.Equal("***", LevelManager.getLevelStar(8));

		Engine.Load(6);
		LevelManager.ResetCheckPoints();
		for(int i = 1; i < LevelManager.maxCheckPoints; i++)
			LevelManager.AddOneCheckPoint();
		Assert.False(LevelManager.isLevelCompleted());
		// The default 4 comes back, so lastlevel is not yet stored one checkpoint short of the
		// maximum.
		Assert.Equal(4, PlayerPrefs.GetInt("lastlevel", 4));
		LevelManager.AddOneCheckPoint();
		Assert.True(LevelManager.isLevelCompleted());
		// The final checkpoint stores the loaded level 6 plus one.
		Assert.Equal(7, PlayerPrefs.GetInt("lastlevel", 4));
		LevelManager.ResetCheckPoints();
		Assert.False(LevelManager.isLevelCompleted());

		LevelManager.setSelectedVehicleIndex(2);
		Assert.Equal(2, LevelManager.selectedVehicleIndex);
	}

	[Fact]
	public void GUIManagerScalesKeepingTheAspect()
	{
		Screen.width = 1600;
		Screen.height = 960;
		GUIManager.resizeGUIItem(200, 100, false);
		Assert.Equal(400, GUIManager.width);
		Assert.Equal(200, GUIManager.height);

		// Full screen grows the item by one factor until it covers the screen.
		GUIManager.resizeGUIItem(200, 100, true);
		// The larger ratio wins: 960/100 = 9.6 beats 1600/200 = 8, giving 1920 by 960.
		Assert.Equal(1920, GUIManager.width, 2);
		Assert.Equal(960, GUIManager.height, 2);
		GUIManager.resizeGUIItem(100, 1000, true);
		// Here 1600/100 = 16 beats 960/1000, giving 1600 by 16000.
		Assert.Equal(1600, GUIManager.width, 2);
		Assert.Equal(16000, GUIManager.height, 2);
	}
}
