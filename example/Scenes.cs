// The host's part: the build's scenes in order, each built in code the way its scene file would
// hold it. Skins are named after the field that holds them; textures are blank placeholders.
using System.Reflection;
using UnityEngine;

public static class Scenes
{
	/// <summary>0 MainMenu, 1 VehicleSelect, 2 LevelMenu, 3 FreeDriving, 4 to 25 Level1 to Level22.</summary>
	public static void Register()
	{
		Engine.AddScene("MainMenu", BuildMainMenu);
		Engine.AddScene("VehicleSelect", BuildVehicleSelect);
		// This scene holds only its script.
		Engine.AddScene("LevelMenu", () => Skins(new GameObject("LevelMenu").AddComponent<LevelMenu>()));
		Engine.AddScene("FreeDriving", BuildLevel);
		// All 22 levels and free driving share one layout; a level's scene index is its number
		// plus 3, so Level1 is scene 4.
		for(int i = 1; i <= 22; i++)
			Engine.AddScene("Level" + i, BuildLevel);
	}

	/// <summary>
	/// Only public GUISkin fields are filled, each with a new skin named after the field, so what
	/// is drawn shows which field drew it. Fields of other types are left as they are.
	/// </summary>
	static T Skins<T>(T script)
	{
		foreach(FieldInfo f in typeof(T).GetFields())
		{
			if(f.FieldType == typeof(GUISkin))
				f.SetValue(script, new GUISkin { name = f.Name });
		}
		return script;
	}

	static GameObject Make(string name, Transform parent, float x, float y, float z)
	{
		GameObject g = new GameObject(name);
		// The parent is set before the position, so x, y, z are local to the parent, as the setter
		// keeps world position.
		g.transform.parent = parent;
		g.transform.localPosition = new Vector3(x, y, z);
		return g;
	}

	/// <summary>
	/// Width runs along x and length along z; the box sits at y 0 and is 2 high.
	/// </summary>
	static GameObject Box(string name, string tag, float x, float z, float width, float length, bool trigger)
	{
		GameObject g = Make(name, null, x, 0, z);
		g.tag = tag;
		BoxCollider box = g.AddComponent<BoxCollider>();
		box.size = new Vector3(width, 2, length);
		box.isTrigger = trigger;
		return g;
	}

	static void BuildMainMenu()
	{
		Skins(new GameObject("MainMenu").AddComponent<MainMenu>());
	}

	static void BuildVehicleSelect()
	{
		GameObject camera = Make("Main Camera", null, 0, 1, -10);
		camera.tag = "MainCamera";
		camera.AddComponent<Camera>();
		VehicleSelect select = Skins(new GameObject("VehicleSelect").AddComponent<VehicleSelect>());
		select.vehicles = new GameObject[3];
		for(int i = 0; i < 3; i++)
		{
			select.vehicles[i] = Make("Vehicle" + (i + 1), null, 0, 0, 0);
			select.vehicles[i].AddComponent<RotateVehicleAnimation>();
		}
	}

	static GUITexture Texture(string name, float insetY)
	{
		GUITexture texture = Make(name, null, 1, 0, 0).AddComponent<GUITexture>();
		texture.pixelInset = new Rect(0, insetY, 0, 0);
		return texture;
	}

	static void BuildLevel()
	{
		Texture("Brake", 50);
		Texture("Gas", 30);
		// One pair of gear textures is shared by all three cars' Gear scripts.
		GUITexture gearForward = Texture("GearForward", 0);
		GUITexture gearBackward = Texture("GearBackward", 0);

		GameObject manager = new GameObject("GameManager");
		manager.tag = "GameManager";
		GameManager game = manager.AddComponent<GameManager>();
		Skins(manager.AddComponent<InGameGUI>());
		game.startPoint = Make("StartPoint", null, 0, 0, 0).transform;
		game.levelTime = 60;
		game.vehicles = new Transform[3];
		for(int i = 0; i < 3; i++)
		{
			// The player's car, a prefab that GameManager copies to the start point.
			GameObject car = Make("Car" + (i + 1), null, 0, 0, 0);
			car.AddComponent<Rigidbody>();
			car.AddComponent<BoxCollider>().size = new Vector3(2, 1.5f, 4);
			// Power 6, 8 and 10 for Car1 to Car3; nothing else differs between them.
			car.AddComponent<CarController>().power = 6 + 2 * i;
			car.AddComponent<ParkingSensor>();
			car.AddComponent<Pedals>();
			Gear gear = car.AddComponent<Gear>();
			gear.gearForward = gearForward;
			gear.gearBackward = gearBackward;
			// Children are placed relative to the car, so they move and turn with it.
			Make("CameraTarget", car.transform, 0, 2, 0.5f);
			GameObject mirror = Make("RearMirror", car.transform, 0, 1.2f, 0.3f);
			mirror.AddComponent<Renderer>();
			mirror.AddComponent<RearMirror>();
			Make("FpsCamera", car.transform, 0, 1, 0.2f);
			game.vehicles[i] = Engine.MakePrefab(car).transform;
		}

		GameObject wheel = new GameObject("SteeringWheel");
		wheel.tag = "SteeringWheel";
		SteeringWheel steeringWheel = wheel.AddComponent<SteeringWheel>();
		steeringWheel.texture = new Texture2D { name = "texture" };
		steeringWheel.ScreenpointToAlign = AlignmentScreenpoint.BottomLeft;

		GameObject camera = Make("Main Camera", null, 0, 5, -10);
		camera.tag = "MainCamera";
		camera.AddComponent<Camera>();
		SmoothFollow follow = camera.AddComponent<SmoothFollow>();
		follow.height = 4;
		follow.distance = 4;
		camera.AddComponent<CameraFlickMove>();

		GameObject fps = Make("FramesPerSecond", null, 0, 1, 0);
		fps.AddComponent<GUIText>();
		fps.AddComponent<FramesPerSecond>();

		// The spot lies straight ahead of the start, its two ends a car length apart.
		Box("ParkingSpotBack", "Untagged", 0, 18, 3, 1, true);
		Box("ParkingSpotFront", "Untagged", 0, 22, 3, 1, true);
		Box("WallLeft", "Crashable", -3.5f, 15, 1, 40, false);
		Box("WallRight", "Crashable", 3.5f, 15, 1, 40, false);
		Box("Water", "Water", 0, 30, 6, 2, false);

		// Traffic on its own lane, well away from the player's.
		GameObject traffic = Box("TrafficCar", "Untagged", 30, 0, 2, 4, false);
		traffic.AddComponent<Rigidbody>();
		traffic.AddComponent<CarController>();
		traffic.AddComponent<CarAI>();
		GameObject waypoints = new GameObject("Waypoints");
		waypoints.tag = "Waypoints";
		Make("Waypoint1", waypoints.transform, 30, 0, 40).AddComponent<Renderer>();
		Make("Waypoint2", waypoints.transform, 30, 0, 80).AddComponent<Renderer>();
		Box("BrakeZone", "BrakeZone", 30, 20, 4, 2, true);

		// Left of the left wall, so neither barrier touches the player's lane.
		Make("Barrier", null, -10, 0, 10).AddComponent<AutoBarrier>();
		Make("Barrier2", null, -10, 0, 20).AddComponent<AutoBarrier2>();
	}
}
