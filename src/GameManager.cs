/*
 * Spawns the vehicle chosen in LevelManager at startPoint and forwards steering, throttle, brake
 * and gear calls to it with SendMessage. Those calls are dropped once the level is over or
 * settings are open. Trigger callbacks set the parking and crash state, and Update turns that
 * state into level completion while it runs the countdown. Other scripts, such as the gear
 * control, read the resulting flags through the getters. root is assigned only in Start, so
 * forwarding relies on Start having run first.
 */
using UnityEngine;

[System.Serializable]
public class GameManager : MonoBehaviour {
	
	/// <summary>
	/// Script handling the ongoing level, logic.
	/// </summary>
	
	int selectedVehicleIndex = 0;
	public Transform[] vehicles;
	
	/// <summary>
	/// The spawned vehicle; forwarded input and camera changes go to it or to its direct children.
	/// </summary>
	Transform root;
	
	int parkingSpots; //Counter for number of parkingspots the user is standing in.
	bool crashed = false;
	bool levelCompleted = false;
	
	public Transform startPoint;
	
	public int levelTime = 60;
	
	int timeLeft;
	/// <summary>
	/// Update moves this forward while settings are open, so paused time is not counted against the
	/// player.
	/// </summary>
	float startTime;
	bool timeIsUp = false;
	
	int levelBestTime = 0;
	
	bool settingsActive = false;
	
	int camType = 0; //0=CarCam, 1=FreeCam
	
	public void Start () {
		root = (Transform)Instantiate(vehicles[LevelManager.selectedVehicleIndex], startPoint.position, startPoint.rotation);
		startTime = Time.time;
		timeLeft = levelTime;
		hideWaypoints();
	}
	
	/// <summary>
	/// Hides the renderer of each direct child of the object tagged Waypoints, and does nothing if
	/// no object has that tag.
	/// </summary>
	public void  hideWaypoints (){
		GameObject waypoints = GameObject.FindGameObjectWithTag("Waypoints");
		if(waypoints != null){
			for(int i=0; i<waypoints.transform.childCount; ++i){
				waypoints.transform.GetChild(i).renderer.enabled = false;
			}
		}
	}
	
	public int getCamType (){
		return camType;	
	}
	
	public void setCamType (int type){
		camType = type;
		// Mode 0 sets the camera target to local (0, 2, 0.5) with a 65 degree view and hides the
		// rear mirror. Mode 1 uses 75 and shows the mirror but leaves the target where it is.
		// Other values are only stored and passed to the camera at the end.
		switch(camType){
			case 0:
				foreach(Transform t in root){
					if(t.gameObject.name == "CameraTarget"){
						t.transform.localPosition = new Vector3(0, 2, 0.5f);
					    Camera.main.fov = 65;
					    continue;
					}
					if(t.gameObject.name == "RearMirror"){
						t.renderer.enabled=false;
						continue;
					}
				}
				Camera.main.SendMessage("resetCameraAngles", SendMessageOptions.DontRequireReceiver);
				break;
			
			case 1:
				foreach(Transform t in root){
					if(t.gameObject.name == "CameraTarget"){
						Camera.main.fov = 75;
						continue;
					}
					if(t.gameObject.name == "RearMirror"){
						t.renderer.enabled = true;
						continue;
					}
				}
				Camera.main.SendMessage("resetCameraAngles", SendMessageOptions.DontRequireReceiver);
				break;
				
			default:
				break;
		}
		Camera.main.SendMessage("setCamType", camType, SendMessageOptions.DontRequireReceiver);
	}
	
	public int getLevelTime (){
		return levelTime;
	}
	
	public int getTimeLeft (){
		return timeLeft;
	}
	
	public bool isTimeisUp() {
		return timeIsUp;
	}
	
	public bool isFreeDriving (){
		return Application.loadedLevelName.Equals("FreeDriving");
	}
	
	public bool isLevelCompleted (){
		return levelCompleted;	
	}
	
	public bool isCrashed (){
		return crashed;	
	}
	
	public bool isSettingsActive (){
		return settingsActive;	
	}
	
	public void setSettingsActive (bool active){
		settingsActive = active;
	}
	
	bool parkingSpotFront;
	bool parkingSpotBack;
	
	public void parkingSpotBackEnter (){
		parkingSpotBack = true;
	}
	
	public void parkingSpotBackExit (){
		parkingSpotBack = false;	
	}
	
	public void parkingSpotFrontEnter (){
		parkingSpotFront = true;
	}
	
	public void parkingSpotFrontExit (){
		parkingSpotFront = false;	
	}
	
	public void parkingSpotEnter () {
		++parkingSpots;
	}
	
	public void parkingSpotExit () {
		--parkingSpots;
	}
	
	public void crash () {
		// In free driving a crash is ignored, so driving goes on.
		if(Application.loadedLevelName.Equals("FreeDriving")){
			return;
		}
		if(root.rigidbody != null)
			root.rigidbody.freezeRotation = true;
		crashed = true;
		setBrake (true);
	}
	
	/// <summary>
	/// Unlike crash, this neither freezes rotation nor brakes, and it also applies in free driving.
	/// </summary>
	public void enterWater () {
		crashed = true;
	}
	
	public void setSteer (float fsteer) {
		if(timeIsUp || levelCompleted || crashed || settingsActive)
			return;
		root.SendMessage("setSteer", fsteer, SendMessageOptions.DontRequireReceiver);
	}
	
	public void setAccel (float accel) {
		// Blocked throttle becomes a brake request, so the car stays held after the level ends.
		if(timeIsUp || levelCompleted || crashed || settingsActive) {
			root.SendMessage("setBrake", true, SendMessageOptions.DontRequireReceiver);
			return;
		}
		root.SendMessage("setAccel", accel, SendMessageOptions.DontRequireReceiver);
	}
	
	public void setBrake (bool brake) {
		// Not gated: crash and completion call it after setting their flags.
		root.SendMessage("setBrake", brake, SendMessageOptions.DontRequireReceiver);
	}
	
	public void gearUp () {
		if(timeIsUp || levelCompleted || crashed || settingsActive)
			return;
		root.SendMessage("gearUp", SendMessageOptions.DontRequireReceiver);
	}
	
	public void gearDown () {
		if(timeIsUp || levelCompleted || crashed || settingsActive)
			return;
		root.SendMessage("gearDown", SendMessageOptions.DontRequireReceiver);
	}
	
	int gear=1;
	
	public void Update () {
		// Once time is up nothing here runs again, so the level can no longer complete.
		if(!timeIsUp) {
			// The level completes only with both ends of the spot occupied and the car neither
			// moving nor turning.
			if(parkingSpotBack && parkingSpotFront && !crashed) {
				if(root.rigidbody.angularVelocity.magnitude < 0.001f && root.rigidbody.velocity.magnitude < 0.001f) {
					levelCompleted = true;
					setBrake (true);
				}
			}
			if(!(crashed || levelCompleted || settingsActive || Application.loadedLevelName.Equals("FreeDriving"))) {
				// Example: levelTime 60, startTime 10 and Time.time 25.7 give 60 - 15.7 = 44.3,
				// which is cut to 44.
				timeLeft = (int)(levelTime-(Time.time-startTime));
				if(timeLeft <= 0){
					timeLeft = 0;
					timeIsUp = true;
				}
			}
			// Shifting startTime by each frame's length while settings are open makes the
			// countdown resume where it paused.
			if(settingsActive)
				startTime += Time.deltaTime;
		}
	}
}
