/*
 * Play the level scenes frame by frame through simulated touches at fixed screen points, then
 * check what the program exposes: GameManager's state, the car's transform and Rigidbody, GUI
 * draws and PlayerPrefs. Small helpers press and hold fingers under separate ids, so a test can
 * hold the gas with one finger while it steers with another. The helpers find the game and the car
 * by name and type on every use, so they follow each fresh Load. The tests share static state
 * through the engine and LevelManager.selectedVehicleIndex, which the base class resets.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>A level played through the example's scenes: the car, its controls and the level's parts.</summary>
public class LevelTests : GameTest
{
	/// <summary>
	/// Looked up on every access, so after a second Load in the same test this gives the new
	/// scene's manager rather than one from before.
	/// </summary>
	static GameManager game { get { return (GameManager)Object.FindObjectOfType(typeof(GameManager)); } }

	/// <summary>
	/// Index 0 gives "Car1(Clone)" and index 1 gives "Car2(Clone)", the name Instantiate gives the
	/// spawned copy.
	/// </summary>
	static Transform car { get { return GameObject.Find("Car" + (LevelManager.selectedVehicleIndex + 1) + "(Clone)").transform; } }

	/// <summary>
	/// Finger 5 is held for the given frames, then released, with one more frame so the release is
	/// seen. Turn uses finger 2 and direct pedal presses use finger 1, so these can overlap.
	/// </summary>
	static void Hold(float x, float y, int frames)
	{
		Input.Down(5, x, y);
		Engine.Steps(frames);
		Input.Up(5);
		Engine.Step();
	}

	static void Gas(int frames) { Hold(720, 400, frames); }

	/// <summary>Gas, rolling until the car nears the middle of the spot, and the brake.</summary>
	static void Park()
	{
		Gas(40);
		// After 40 frames of gas the car rolls on until it passes z 19.2. The brake at (600, 370)
		// then stops it, and the tests expect it to stop between 19.5 and 20.5.
		while(car.position.z < 19.2f)
			Engine.Step();
		Hold(600, 370, 30);
	}

	/// <summary>Turns the car toward the right-hand wall and drives into it.</summary>
	static void Crash()
	{
		// A yaw of 90 degrees points the car along +x before the gas is pressed.
		car.rotation = Quaternion.Euler(0, 90, 0);
		Gas(60);
	}

	/// <summary>Drags a finger clockwise around the wheel's centre; returns the wheel's angle.</summary>
	static int Turn()
	{
		// The finger goes down at the wheel first. Then it moves around a circle of radius 60
		// centred on (163, 307) in steps of 0.3 radians, about 11.7 radians over 40 frames. At i 0
		// the point is (103, 307).
		Input.Down(2, 120, 260);
		for(int i = 0; i < 40; i++)
		{
			float a = i * 0.3f;
			Input.Move(2, 163 - 60 * (float)System.Math.Cos(a), 307 - 60 * (float)System.Math.Sin(a));
			Engine.Step();
		}
		return Find<SteeringWheel>("SteeringWheel").angle;
	}

	/// <summary>
	/// The private accel field of the car's Pedals. The tests read it because no public member
	/// shows it.
	/// </summary>
	static float Accel() { return Field<float>(car.GetComponent<Pedals>(), "accel"); }

	[Fact]
	public void TheChosenCarStartsTheClockAndParks()
	{
		LevelManager.selectedVehicleIndex = 1;
		// Load already ran one frame, so 62 frames have passed when the clock is checked for 58.
		Load(4);
		Transform chosen = GameObject.Find("Car2(Clone)").transform;
		Assert.Null(GameObject.Find("Car1(Clone)"));
		Assert.Equal(GameObject.Find("StartPoint").transform.position.z, chosen.position.z);
		Assert.Equal(60, game.getTimeLeft());
		Engine.Steps(61);
		Assert.Equal(58, game.getTimeLeft());

		Park();
		Assert.True(game.isLevelCompleted());
		Assert.InRange(chosen.position.z, 19.5f, 20.5f);
		Assert.Equal(0, chosen.GetComponent<Rigidbody>().velocity.magnitude);

		// Driven straight through the spot, the car is not parked and runs on into the water.
		Load(4);
		Gas(40);
		Engine.Steps(200);
		Assert.False(game.isLevelCompleted());
		Assert.True(game.isCrashed());
	}

	[Fact]
	public void TimeRunsOutAtZero()
	{
		Load(4);
		// 3540 frames after the loaded one the time is not yet up. After 60 more, 3600 in all, it
		// is up and reads 0.
		Engine.Steps(59 * 60);
		Assert.False(game.isTimeisUp());
		Engine.Steps(60);
		Assert.True(game.isTimeisUp());
		Assert.Equal(0, game.getTimeLeft());
		Assert.NotNull(Drawn("timeisUpWindow"));
	}

	[Fact]
	public void OpenSettingsFreezeTheClockAndBrakeTheCar()
	{
		Load(4);
		// The button at (690, 40) opens the settings, and the button at (455, 275) closes them
		// again.
		Tap(690, 40);
		int left = game.getTimeLeft();
		Gas(120);
		Assert.True(game.isSettingsActive());
		Assert.Equal(left, game.getTimeLeft());
		// The car starts at z 0, so an exact 0 shows that the gas held for 120 frames moved it not
		// at all.
		Assert.Equal(0, car.position.z);

		Tap(455, 275);
		Assert.False(game.isSettingsActive());
		Gas(30);
		Assert.True(car.position.z > 0);
	}

	[Fact]
	public void AfterTheEndInputIsIgnoredAndTheCarStaysBraked()
	{
		Load(4);
		Park();
		float z = car.position.z;
		Gas(60);
		// (728, 180) is the gear button. Pressing it after the level ends must not move the car or
		// show the reverse gear.
		Tap(728, 180);
		Assert.Equal(z, car.position.z);
		Assert.False(GameObject.Find("Gas").GetComponent<GUITexture>().enabled);
		Assert.False(GameObject.Find("GearForward").GetComponent<GUITexture>().enabled);
		// With the level over, no wheel texture is drawn. This is the draw whose angle
		// PedalsGearAndWheelDriveTheCar checks.
		Assert.Null(Drawn("default", "texture"));
	}

	[Fact]
	public void FreeDrivingIgnoresCrashesAndTheClock()
	{
		Load(3);
		Crash();
		// 3660 frames, past the 3600 after which TimeRunsOutAtZero finds the time up.
		Engine.Steps(60 * 61);
		Assert.False(game.isCrashed());
		Assert.False(game.isTimeisUp());
		Assert.Null(Drawn("timeLeftSkin"));
	}

	[Fact]
	public void PedalsGearAndWheelDriveTheCar()
	{
		Load(4);
		Gas(30);
		float z = car.position.z;
		Assert.True(z > 0);
		Hold(600, 370, 30);
		Assert.Equal(0, car.GetComponent<Rigidbody>().velocity.magnitude);

		// One tap switches to reverse. The gas then moves the car back below the z it reached
		// going forward.
		Tap(728, 180);
		Assert.True(GameObject.Find("GearBackward").GetComponent<GUITexture>().enabled);
		Gas(30);
		Assert.True(car.position.z < z);
		Hold(600, 370, 30);

		// The wheel turned with the gas held.
		SteeringWheel wheel = Find<SteeringWheel>("SteeringWheel");
		Tap(728, 180); // forward again
		// Finger 1 holds the gas while Turn steers with finger 2, so the car turns as it drives.
		Input.Down(1, 720, 400);
		Assert.InRange(Turn(), 70, 85);
		// The wheel is drawn at the same angle the script holds.
		Assert.Equal(wheel.angle, Drawn("default", "texture").angle);
		Assert.InRange(car.eulerAngles.y, 0.5f, 90);
	}

	[Fact]
	public void GasIsCappedByRpmAndReversedByTheGear()
	{
		Load(4);
		// Away from the spot and the water, so the level goes on however fast the car gets.
		car.rotation = Quaternion.Euler(0, 180, 0);
		Input.Down(1, 720, 400);
		Engine.Step();
		// The expected values pin the ramp: 0.8 on the first frame of gas, 1.05 ten frames later
		// (compared to three places) and a cap of 1.2. After the gas is released, two frames bring
		// the value to about 1.176.
		Assert.Equal(0.8f, Accel());
		Engine.Steps(10);
		Assert.Equal(1.05f, Accel(), 3);
		Engine.Steps(200);
		Assert.Equal(1.2f, Accel());
		Input.Up(1);
		Engine.Steps(2);
		Assert.Equal(1.2f * 0.98f, Accel(), 4);

		Tap(728, 180);
		Gas(1);
		// In reverse, a single frame of gas gives a negative value.
		Assert.Equal(-0.8125f, Accel(), 4);

		// A blocked car keeps its rpm low, and still the gas stays within its range each way.
		Load(4);
		// With power 0 the car cannot move. The checks show the gas staying near 1.2 forward and
		// near -1.3 in reverse.
		car.GetComponent<CarController>().power = 0;
		Input.Down(1, 720, 400);
		Engine.Steps(60);
		Assert.InRange(Accel(), 1.19f, 1.23f);
		Input.Up(1);
		Tap(728, 180);
		Input.Down(1, 720, 400);
		Engine.Steps(60);
		Assert.InRange(Accel(), -1.32f, -1.29f);
	}

	[Fact]
	public void TheWheelReturnsToCentreWhenLetGo()
	{
		Load(4);
		SteeringWheel wheel = Find<SteeringWheel>("SteeringWheel");
		wheel.angle = 100;
		Engine.Steps(10);
		// 70 after ten frames and 97 after one both fit a return of 3 per frame. From -100, forty
		// frames would be 120, yet the wheel ends at 0 rather than passing it.
		Assert.Equal(70, wheel.angle);
		wheel.angle = -100;
		Engine.Steps(40);
		Assert.Equal(0, wheel.angle);

		// OnGUI may run more than once a frame, for layout and repaint; the wheel moves once.
		wheel.angle = 100;
		// An extra direct OnGUI call before the frame's own must not move the wheel twice.
		wheel.OnGUI();
		Engine.Step();
		Assert.Equal(97, wheel.angle);
	}

	[Fact]
	public void WallsCrashAndWaterSinks()
	{
		Load(4);
		Crash();
		Engine.Steps(30);
		Assert.True(game.isCrashed());
		// A wall stops the car and freezes its rotation. Water, reached from z 25 below, leaves
		// the rotation free.
		Assert.True(car.GetComponent<Rigidbody>().freezeRotation);
		Assert.Equal(0, car.GetComponent<Rigidbody>().velocity.magnitude);

		Load(4);
		car.position = new Vector3(0, 0, 25);
		Gas(60);
		Assert.True(game.isCrashed());
		Assert.False(car.GetComponent<Rigidbody>().freezeRotation);
	}

	[Fact]
	public void LevelScreenShowsTheLevelAndTheBestTime()
	{
		Load(4);
		Assert.NotNull(Drawn("timeLeftSkin", "Level: 1"));
		Park();
		// For example, 50 seconds left gives 9.
		int elapsed = 60 - game.getTimeLeft() - 1;
		Assert.NotNull(Drawn("levelTimeSkin", "New Best Time: " + elapsed));
		// The default of 4 makes an unwritten key fail the check. Finishing scene 4 must store 5.
		Assert.Equal(5, PlayerPrefs.GetInt("lastlevel", 4));
		Assert.Equal(elapsed, PlayerPrefs.GetInt("levelbesttime1", 999));
		Assert.NotNull(Drawn("nextLevelSkin"));
		// After 120 more frames the level label is gone.
		Engine.Steps(120);
		Assert.Null(Drawn("timeLeftSkin", "Level: 1"));

		Tap(40, 40);
		Assert.Equal("LevelMenu", Application.loadedLevelName);
		Load(5);
		Key(KeyCode.Escape);
		Assert.Equal("LevelMenu", Application.loadedLevelName);
	}

	[Fact]
	public void TheBestTimeIsSavedOnlyWhenBeaten()
	{
		// A best time of 1 cannot be beaten, so both the shown and the stored value must stay 1.
		PlayerPrefs.SetInt("levelbesttime1", 1);
		Load(4);
		Park();
		Assert.NotNull(Drawn("levelTimeSkin", "Best Time: 1"));
		Assert.Equal(1, PlayerPrefs.GetInt("levelbesttime1", 999));
	}

	[Fact]
	public void SkipIsOfferedOnlyUpToTwoScenesPastTheLastUnlocked()
	{
		Load(6);
		Crash();
		Engine.Steps(60);
		Assert.NotNull(Drawn("levelCrashedWindow"));
		Assert.Null(Drawn("levelCompletedWindow", "Skip"));

		// With lastlevel 5, scene 6 offers Skip after a crash, and the tap at (280, 260) loads
		// scene 7.
		PlayerPrefs.SetInt("lastlevel", 5);
		Load(6);
		Crash();
		Engine.Steps(60);
		Assert.NotNull(Drawn("levelCompletedWindow", "Skip"));
		Tap(280, 260);
		Assert.Equal(7, Application.loadedLevel);
	}

	[Fact]
	public void CameraButtonSwitchesTheViewAndSettingsAreSaved()
	{
		Load(4);
		Transform mirror = car.FindChild("RearMirror");
		Tap(760, 40);
		// The button at (760, 40) toggles between a field of view of 75 with the rear mirror shown
		// and 65 with it hidden.
		Assert.Equal(75, Camera.main.fov);
		Assert.True(mirror.renderer.enabled);
		Tap(760, 40);
		Assert.Equal(65, Camera.main.fov);
		Assert.False(mirror.renderer.enabled);

		int turned = Turn();
		Input.Up(2);
		// 60 frames let the released wheel return to centre before the settings are opened.
		Engine.Steps(60);
		Tap(690, 40);
		// A one-frame press at (276, 135) lowers the steering sensitivity, so the next Turn ends
		// at a smaller angle.
		Hold(276, 135, 1);
		Tap(455, 275);
		Assert.True(Turn() < turned);
		Input.Up(2);

		Tap(690, 40);
		Hold(475, 135, 1);
		Assert.Equal(160, PlayerPrefs.GetInt("steeringSensitivity", 0));
		// Sensitivity is stored as 160 while its label reads 80.
		Assert.NotNull(GUI.drawn.FirstOrDefault(d => d.text == "Steering sensitivity(80):"));
		PlayerPrefs.SetInt("steeringPosX", 50);
		// (345, 275) leaves sensitivity at 100 and steeringPosX at 30, overwriting the 50 just
		// written. The settings stay open.
		Tap(345, 275);
		Assert.Equal(100, PlayerPrefs.GetInt("steeringSensitivity", 0));
		Assert.Equal(30, PlayerPrefs.GetInt("steeringPosX", 0));
		Assert.True(game.isSettingsActive());
	}

	[Fact]
	public void TrafficFollowsItsRouteAndBrakesAfterTheLastPoint()
	{
		Load(4);
		Transform traffic = GameObject.Find("TrafficCar").transform;
		Assert.False(GameObject.Find("Waypoint1").GetComponent<Renderer>().enabled);
		// After 600 frames the traffic car is between z 70 and 90. Sixty more frames leave it
		// exactly where it was.
		Engine.Steps(600);
		float z = traffic.position.z;
		Assert.InRange(z, 70, 90);
		Engine.Steps(60);
		Assert.Equal(z, traffic.position.z);
	}

	[Fact]
	public void TrafficBrakesForAnObstacleButNotForABrakeZone()
	{
		Load(4);
		Transform traffic = GameObject.Find("TrafficCar").transform;
		GameObject obstacle = new GameObject("Obstacle");
		obstacle.transform.position = new Vector3(30, 0, 8);
		// As wide as the lane, so the random turns toward the route can't steer the ray past it.
		obstacle.AddComponent<BoxCollider>().size = new Vector3(6, 2, 1);
		Engine.Steps(300);
		float z = traffic.position.z;
		Assert.InRange(z, 0, 4);
		Engine.Steps(120);
		Assert.Equal(z, traffic.position.z);

		// With the obstacle lifted out of the way, the traffic car drives on past z 22 instead of
		// stopping again.
		obstacle.transform.position = new Vector3(0, 100, 0);
		Engine.Steps(300);
		Assert.True(traffic.position.z > 22);
	}

	[Fact]
	public void BarriersSwingAndRiseThenReturn()
	{
		Load(4);
		Transform barrier = GameObject.Find("Barrier").transform;
		Transform barrier2 = GameObject.Find("Barrier2").transform;
		// After 90 frames Barrier has swung to about 15 degrees and Barrier2 has risen to 0.4. At
		// 300 frames they reach 90 and 0, and by 600 Barrier is back at 0.
		Engine.Steps(90);
		Assert.InRange(barrier.eulerAngles.z, 14, 16);
		Assert.Equal(0.4f, barrier2.position.y);
		Engine.Steps(210);
		Assert.Equal(90, barrier.eulerAngles.z, 3);
		Assert.Equal(0, barrier2.position.y);
		Engine.Steps(300);
		Assert.Equal(0, barrier.eulerAngles.z);
	}

	[Fact]
	public void BarriersStopWhereTheyAreAfterACrash()
	{
		Load(4);
		Transform barrier = GameObject.Find("Barrier").transform;
		Transform barrier2 = GameObject.Find("Barrier2").transform;
		Engine.Steps(60);
		// A crash after 60 frames must freeze both barriers at the pose they had then.
		Crash();
		float z = barrier.eulerAngles.z;
		Assert.True(z > 0);
		Assert.Equal(0.4f, barrier2.position.y);
		Engine.Steps(300);
		Assert.Equal(z, barrier.eulerAngles.z);
		Assert.Equal(0.4f, barrier2.position.y);
	}

	[Fact]
	public void FlicksInTheRightZonesRaiseAndLowerTheCamera()
	{
		Load(4);
		SmoothFollow follow = Find<SmoothFollow>("Main Camera");
		// A long hold near the top of the screen ends with height about 8 and distance about 1.
		// One lower down ends with height about 1 and distance about 6.
		Hold(600, 50, 60);
		Assert.InRange(follow.height, 8, 8.1f);
		Assert.InRange(follow.distance, 0.9f, 1);
		Hold(600, 200, 90);
		Assert.InRange(follow.height, 0.9f, 1);
		Assert.InRange(follow.distance, 6, 6.1f);
	}

	[Fact]
	public void RearMirrorStaysAboveTheFpsCamera()
	{
		Load(4);
		car.FindChild("FpsCamera").localPosition = new Vector3(0, 2, 0.2f);
		Engine.Step();
		// 2.2 is 0.2 above the camera's local height of 2.
		Assert.Equal(2.2f, car.FindChild("RearMirror").position.y, 4);
	}

	[Fact]
	public void InsideCameraBecomesTheMainCamera()
	{
		// This test builds its own objects instead of loading a scene. One frame must make a clone
		// of the inside camera the main camera, placed at y 1, and strip the outside camera's
		// MainCamera tag.
		GameObject outside = new GameObject("Main Camera");
		outside.tag = "MainCamera";
		outside.AddComponent<Camera>();
		Camera inside = Engine.MakePrefab(new GameObject("InsideCam")).AddComponent<Camera>();
		new GameObject("Car").AddComponent<InsideCamera>().insideCam = inside;
		Engine.Step();
		Assert.NotSame(inside, Camera.main);
		Assert.Equal("InsideCam(Clone)", Camera.main.name);
		Assert.Equal(1, Camera.main.transform.position.y);
		Assert.Equal("Untagged", outside.tag);
	}
}
