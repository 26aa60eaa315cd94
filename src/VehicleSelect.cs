/// <summary>
/// Runs a vehicle picker screen. The vehicles array is laid out along x, the selected vehicle eases
/// to a spot in front of the main camera, and GUI buttons step the selection with a one-second
/// cooldown. Start places the lineup once, and each frame Update animates positions and then checks
/// touches. The choice goes to LevelManager's static fields before the LevelMenu scene loads,
/// either from the accept button or from a touch in the screen's central ninth. OnGUI sizes its
/// buttons through GUIManager's shared width and height, so each button uses whatever the latest
/// resizeGUIItem call left there.
/// </summary>
[System.Serializable]
public class VehicleSelect : UnityEngine.MonoBehaviour
{
	public UnityEngine.GameObject[] vehicles;
	public UnityEngine.GUISkin nextButtonSkin;
	public UnityEngine.GUISkin previousButtonSkin;
	public UnityEngine.GUISkin acceptButtonSkin;
	public UnityEngine.GUISkin backButtonSkin;
	public UnityEngine.GUISkin titleSkin;
	public UnityEngine.GUISkin pocketChangeSkin;
	/// <summary>
	/// Index into vehicles of the shown vehicle. When previousVehicleIndex equals it,
	/// updateVehiclePosition leaves the other vehicles where they are.
	/// </summary>
	private int currentVehicleIndex;
	private int previousVehicleIndex;
	private UnityEngine.GameObject currentVehicle;
	private UnityEngine.GameObject previousVehicle;
	/// <summary>
	/// Time.time before which clicks on next and previous are ignored; both buttons share this one
	/// value.
	/// </summary>
	private float vehicleSelectTime;
	public virtual void Start()
	{
		// Zero lets the first click through, since Time.time is never negative.
		this.vehicleSelectTime = 0f;
		this.resetVehiclePositions();
		float cameraX = UnityEngine.Camera.main.transform.position.x;
		// Only x snaps to the camera here; y and z ease in over later frames in
		// updateVehiclePosition.
		UnityEngine.Vector3 position = this.currentVehicle.transform.position;
		position.x = cameraX;
		this.currentVehicle.transform.position = position;
		PocketChangeAndroid.DisplayNotification();
	}

	/// <summary>
	/// Selects vehicles[0] as both current and previous, which throws on an empty array. Every
	/// other vehicle moves to world x = 30 * (index + 1), so index 1 goes to 60 and index 2 to 90.
	/// With the current index at 0, every other vehicle takes the positive branch.
	/// </summary>
	public virtual void resetVehiclePositions()
	{
		this.currentVehicleIndex = 0;
		this.previousVehicleIndex = 0;
		this.currentVehicle = this.vehicles[this.currentVehicleIndex];
		this.previousVehicle = this.vehicles[this.previousVehicleIndex];
		for (int index = 0; index < this.vehicles.Length; index++)
		{
			if (index == this.currentVehicleIndex)
			{
				continue;
			}
			UnityEngine.GameObject vehicle = this.vehicles[index];
			if (index < this.currentVehicleIndex)
			{
				int offset = -30 * (index + 1);
				UnityEngine.Vector3 position = vehicle.transform.position;
				position.x = offset;
				vehicle.transform.position = position;
			}
			else
			{
				if (index > this.currentVehicleIndex)
				{
					int offset = 30 * (index + 1);
					UnityEngine.Vector3 position = vehicle.transform.position;
					position.x = offset;
					vehicle.transform.position = position;
				}
			}
		}
	}

	/// <summary>
	/// Eases the current vehicle toward the camera position plus (0, -1, 10), one axis at a time,
	/// with a Lerp factor of 4 * deltaTime. At 60 fps that factor is about 0.067, closing roughly
	/// 7% of the gap each frame. Any frame longer than 0.25 s snaps the vehicle into place, because
	/// Lerp clamps t to 1.
	/// </summary>
	public virtual void updateVehiclePosition()
	{
		if (this.currentVehicle.transform.position.x != UnityEngine.Camera.main.transform.position.x)
		{
			float newX = UnityEngine.Mathf.Lerp(this.currentVehicle.transform.position.x, UnityEngine.Camera.main.transform.position.x, 4f * UnityEngine.Time.deltaTime);
			UnityEngine.Vector3 position = this.currentVehicle.transform.position;
			position.x = newX;
			this.currentVehicle.transform.position = position;
		}
		if (this.currentVehicle.transform.position.y != UnityEngine.Camera.main.transform.position.y - 1)
		{
			float newY = UnityEngine.Mathf.Lerp(this.currentVehicle.transform.position.y, UnityEngine.Camera.main.transform.position.y - 1, 4f * UnityEngine.Time.deltaTime);
			UnityEngine.Vector3 position = this.currentVehicle.transform.position;
			position.y = newY;
			this.currentVehicle.transform.position = position;
		}
		if (this.currentVehicle.transform.position.z != UnityEngine.Camera.main.transform.position.z + 10)
		{
			float newZ = UnityEngine.Mathf.Lerp(this.currentVehicle.transform.position.z, UnityEngine.Camera.main.transform.position.z + 10, 4f * UnityEngine.Time.deltaTime);
			UnityEngine.Vector3 position = this.currentVehicle.transform.position;
			position.z = newZ;
			this.currentVehicle.transform.position = position;
		}
		// Pitch and roll are zeroed in two separate writes, each reading the rotation back, so
		// only yaw survives.
		UnityEngine.Quaternion rotation = this.currentVehicle.transform.rotation;
		UnityEngine.Vector3 angles = rotation.eulerAngles;
		angles.x = 0f;
		rotation.eulerAngles = angles;
		this.currentVehicle.transform.rotation = rotation;
		rotation = this.currentVehicle.transform.rotation;
		angles = rotation.eulerAngles;
		angles.z = 0f;
		rotation.eulerAngles = angles;
		this.currentVehicle.transform.rotation = rotation;
		// After Start or any reset the two indices are equal, so the other vehicles keep their
		// place.
		if (this.previousVehicleIndex == this.currentVehicleIndex)
		{
			return;
		}
		for (int index = 0; index < this.vehicles.Length; index++)
		{
			if (index == this.currentVehicleIndex)
			{
				continue;
			}
			UnityEngine.GameObject vehicle = this.vehicles[index];
			UnityEngine.Quaternion vehicleRotation = vehicle.transform.rotation;
			UnityEngine.Vector3 vehicleAngles = vehicleRotation.eulerAngles;
			vehicleAngles.x = 0f;
			vehicleRotation.eulerAngles = vehicleAngles;
			vehicle.transform.rotation = vehicleRotation;
			vehicleRotation = vehicle.transform.rotation;
			vehicleAngles = vehicleRotation.eulerAngles;
			vehicleAngles.z = 0f;
			vehicleRotation.eulerAngles = vehicleAngles;
			vehicle.transform.rotation = vehicleRotation;
			// The other vehicles move only on x and settle eight times slower (0.5 against 4).
			// Each heads for camera x plus or minus 30 * (index + 1), measured by its own index
			// rather than its distance from the current one. With camera x at 0 and current at 1,
			// vehicle 0 targets -30 and vehicle 2 targets 90.
			if (index > this.currentVehicleIndex)
			{
				if (vehicle.transform.position.x != UnityEngine.Camera.main.transform.position.x + 30 * (index + 1))
				{
					float newX = UnityEngine.Mathf.Lerp(vehicle.transform.position.x, UnityEngine.Camera.main.transform.position.x + 30 * (index + 1), 0.5f * UnityEngine.Time.deltaTime);
					UnityEngine.Vector3 position = vehicle.transform.position;
					position.x = newX;
					vehicle.transform.position = position;
				}
			}
			else
			{
				if (vehicle.transform.position.x != UnityEngine.Camera.main.transform.position.x - 30 * (index + 1))
				{
					float newX = UnityEngine.Mathf.Lerp(vehicle.transform.position.x, UnityEngine.Camera.main.transform.position.x - 30 * (index + 1), 0.5f * UnityEngine.Time.deltaTime);
					UnityEngine.Vector3 position = vehicle.transform.position;
					position.x = newX;
					vehicle.transform.position = position;
				}
			}
		}
	}

	public virtual void Update()
	{
		this.updateVehiclePosition();
		this.checkIOSInput();
	}

	/// <summary>
	/// Commits the current vehicle when any touch, in any phase, lies strictly inside the middle
	/// third of the screen on both axes. Screen.height / 3 is integer division, so at 1280x800 the
	/// band is x in (426, 854) and y in (266, 534).
	/// </summary>
	public virtual void checkIOSInput()
	{
		int touchCount = UnityEngine.Input.touchCount;
		for (int index = 0; index < touchCount; index++)
		{
			UnityEngine.Touch touch = UnityEngine.Input.GetTouch(index);
			if (!(touch.position.y <= UnityEngine.Screen.height / 3))
			{
				if (!(touch.position.y >= UnityEngine.Screen.height - UnityEngine.Screen.height / 3))
				{
					if (!(touch.position.x <= UnityEngine.Screen.width / 3))
					{
						if (!(touch.position.x >= UnityEngine.Screen.width - UnityEngine.Screen.width / 3))
						{
							// Makes the same commit as the accept button; the static fields on
							// LevelManager outlive the scene change.
							LevelManager.selectedVehicleIndex = this.currentVehicleIndex;
							LevelManager.selectedVehicle = this.currentVehicle;
							UnityEngine.Application.LoadLevel("LevelMenu");
						}
					}
				}
			}
		}
	}

	public virtual void OnGUI()
	{
		UnityEngine.GUI.skin = this.titleSkin;
		GUIManager.resizeGUIItem(300f, 70f, false);
		// Title width is held to 180 to 360 and height to 42 to 84, which is 0.6 to 1.2 times the
		// 300 x 70 request.
		if (!(GUIManager.width >= 180f))
		{
			GUIManager.width = 180f;
		}
		else
		{
			if (!(GUIManager.width <= 360f))
			{
				GUIManager.width = 360f;
			}
		}
		if (!(GUIManager.height >= 42f))
		{
			GUIManager.height = 42f;
		}
		else
		{
			if (!(GUIManager.height <= 84f))
			{
				GUIManager.height = 84f;
			}
		}
		UnityEngine.GUI.Box(new UnityEngine.Rect(0f, 10f, GUIManager.width, GUIManager.height), string.Empty);
		UnityEngine.GUI.skin = this.nextButtonSkin;
		// The 90 x 90 size is left unclamped and is reused by the previous button below, which
		// makes no resize call of its own.
		GUIManager.resizeGUIItem(90f, 90f, false);
		// Placed 5 px from the right edge and centred vertically.
		if (UnityEngine.GUI.Button(new UnityEngine.Rect(UnityEngine.Screen.width - (GUIManager.width + 5f), ((float)UnityEngine.Screen.height) / 2 - GUIManager.height / 2, GUIManager.width, GUIManager.height), string.Empty))
		{
			// Ignored until the one-second cooldown set by the last change has run out.
			if (!(this.vehicleSelectTime > UnityEngine.Time.time))
			{
				this.previousVehicleIndex = this.currentVehicleIndex;
				this.currentVehicleIndex++;
				// Stepping past the last vehicle wraps to 0. resetVehiclePositions then sets both
				// indices to 0, so previous equals current afterwards and the others are re-placed
				// at once rather than eased.
				if (this.currentVehicleIndex >= this.vehicles.Length)
				{
					this.currentVehicleIndex = 0;
					this.previousVehicleIndex = this.vehicles.Length - 1;
					this.resetVehiclePositions();
				}
				this.previousVehicle = this.vehicles[this.previousVehicleIndex];
				this.currentVehicle = this.vehicles[this.currentVehicleIndex];
				this.vehicleSelectTime = UnityEngine.Time.time + 1f;
			}
		}
		UnityEngine.GUI.skin = this.previousButtonSkin;
		if (UnityEngine.GUI.Button(new UnityEngine.Rect(5f, ((float)UnityEngine.Screen.height) / 2 - GUIManager.height / 2, GUIManager.width, GUIManager.height), string.Empty))
		{
			if (!(this.vehicleSelectTime > UnityEngine.Time.time))
			{
				this.previousVehicleIndex = this.currentVehicleIndex;
				this.currentVehicleIndex--;
				// Stepping below 0 does not wrap: the reset sets both indices to 0, so the
				// selection stays on the first vehicle.
				if (this.currentVehicleIndex < 0)
				{
					this.resetVehiclePositions();
				}
				this.previousVehicle = this.vehicles[this.previousVehicleIndex];
				this.currentVehicle = this.vehicles[this.currentVehicleIndex];
				this.vehicleSelectTime = UnityEngine.Time.time + 1f;
			}
		}
		UnityEngine.GUI.skin = this.acceptButtonSkin;
		GUIManager.resizeGUIItem(100f, 100f, false);
		// Centred horizontally, 30 px from the top, and sized from a 100 x 100 request.
		if (UnityEngine.GUI.Button(new UnityEngine.Rect(((float)UnityEngine.Screen.width) / 2 - GUIManager.width / 2, 30f, GUIManager.width, GUIManager.height), string.Empty))
		{
			LevelManager.selectedVehicleIndex = this.currentVehicleIndex;
			LevelManager.selectedVehicle = this.currentVehicle;
			UnityEngine.Application.LoadLevel("LevelMenu");
		}
		// Escape, which Unity also reports for the Android back key, returns to MainMenu.
		if (UnityEngine.Input.GetKeyDown(UnityEngine.KeyCode.Escape))
		{
			UnityEngine.Application.LoadLevel("MainMenu");
		}
		UnityEngine.GUI.skin = this.pocketChangeSkin;
		GUIManager.resizeGUIItem(90, 90, false);
		// Sits flush in the bottom-right corner of the screen.
		if (UnityEngine.GUI.Button(new UnityEngine.Rect(UnityEngine.Screen.width - GUIManager.width, UnityEngine.Screen.height - GUIManager.height, GUIManager.width, GUIManager.height), string.Empty))
		{
			PocketChangeAndroid.OpenShop();
		}
	}
}
