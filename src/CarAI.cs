/*
 * Drives a car along the children of the object tagged Waypoints, in child order. Each frame
 * aiMove advances the waypoint index, raycasts for obstacles, steers the rigidbody toward the
 * current waypoint with a random offset, and sends setBrake and setAccel to components on the same
 * object. Obstacle hits, BrakeZone triggers and the end of the route set the shared brake flag,
 * which throttle control then reads.
 */
using UnityEngine;

[System.Serializable]
public class CarAI : MonoBehaviour {
public float maxForwardAccel = 1.2f;
public float maxBackwardAccel = 1.3f;
public float minForwardAccel = 0.8f;
public float minBackwardAccel = 0.8f;
public float forwardAccel = 0.025f;
public float backwardAccel = 0.025f;
public Transform[] wayPoints;
private int currentWaypoint = 0;
private float currentWaypointTime = 0f;
private float reverseGearTime = 0f;
private float brakeTime = 0f;
private float collisionCheckTime = 0f;
private float collisionDuration = 0f;
private bool collision = false;
private bool brake = false;
private bool brakeZone = false;
private float rpm = 0;
private float accel = 0;
private int gear = 1;
private float nextSteerTime = 0;
private float nextRandomTime = 0;
private float speedChangeTime = 0;
private float speedFactor = 1;
private float randomTargetFactor = 0;
private float steer = 0;
private string state = "fwd";
public virtual void Start () {
	
	rpm = 0;
	accel = 0;
	gear = 1;
	
	currentWaypoint = 0;
	currentWaypointTime = 0;
	reverseGearTime = 0;
	brakeTime = 0;
	collisionCheckTime = 0;
	collisionDuration = 0;
	collision = false;
	brake = false;
	brakeZone = false;
	
	steer = 0;
	nextRandomTime = 0;
	randomTargetFactor = 0;

	speedChangeTime = 0;
	speedFactor = 1;
	state = "fwd";
	
	initWaypoints();
}
public virtual void initWaypoints () {
	
	GameObject wps = GameObject.FindGameObjectWithTag("Waypoints");
	
	wayPoints = new Transform[wps.transform.childCount];
	for(int i=0;i<wps.transform.childCount;i++) {
		
		wayPoints[i] = wps.transform.GetChild(i);
	}
}
public virtual void nextWaypoint () {
	
	if(currentWaypoint >= wayPoints.Length) {
		
		// Past the last waypoint, brakeTime lies so far ahead that checkCollision never releases
		// the brake.
		brakeTime = Time.time+9999999;
		brake = true;
		
	}  
	else {
		
		Vector3 waypointpos = wayPoints[currentWaypoint].position;
		
		// The index moves on within 10 units of the waypoint, at most one step per frame.
		if((waypointpos-transform.position).magnitude < 10) {
		
				currentWaypoint++;
		}
		
		currentWaypointTime += Time.deltaTime;
			
	}
	
}

public virtual void turnToWaypoint () {
	
	if(currentWaypoint >= wayPoints.Length) {
		
		return;
		
	}
	
	
	Vector3 waypointpos = wayPoints[currentWaypoint].position;
	
	if(nextSteerTime < Time.time) {
		Vector3 nwaypointpos = waypointpos;
		nwaypointpos.x = waypointpos.x + randomTargetFactor;
		nwaypointpos.z = waypointpos.z + randomTargetFactor;
		transform.rigidbody.rotation = Quaternion.Slerp(transform.rigidbody.rotation, Quaternion.LookRotation(nwaypointpos-transform.position ), 1* Time.deltaTime);
		
		nextSteerTime = Time.time+Random.Range(0.025f,0.05f);
	}
	
	if(nextRandomTime < Time.time) {
		
		// The int overload of Random.Range excludes its maximum, so the offset is a whole number
		// from -5 to 4 and the next change comes after 2 or 3 seconds.
		randomTargetFactor = Random.Range(-5,5);
	
	
		nextRandomTime = Time.time+Random.Range(2,4);
		
	}
	 
	// Keeps only the yaw and writes it to both the transform and the rigidbody, so the Slerp never
	// leaves the car pitched or rolled.
	Vector3 euler = new Vector3(0, transform.rigidbody.rotation.eulerAngles.y, 0);
	Quaternion rotation = transform.rotation;
	rotation.eulerAngles = euler;
	transform.rotation = rotation;
	
	Vector3 euler2 = transform.rotation.eulerAngles;
	Quaternion bodyRotation = transform.rigidbody.rotation;
	bodyRotation.eulerAngles = euler2;
	transform.rigidbody.rotation = bodyRotation;
    
}

public virtual void checkCollision () {
	if(collisionCheckTime > Time.time)
		return;
	
		// The ray is cast at most twice a second, reaching 8 units along the driving direction.
		collisionCheckTime = Time.time+0.5f;
	
	
		collision = false;
		Vector3 dir = new Vector3();
		
		if(gear == 1) {
			
			dir = transform.TransformDirection(Vector3.forward);
			
		}
		else if(gear == 0) {
			
			dir = transform.TransformDirection(Vector3.back);
			
		}
		
		
		RaycastHit hit = new RaycastHit();
		if(Physics.Raycast(transform.position, dir, out hit, 8)) {
			// Any hit other than a BrakeZone holds the brake for at least 2 seconds.
			if(!hit.collider.CompareTag("BrakeZone")) {
				collision = true;
				collisionDuration += Time.timeScale;
			
				brakeTime = Time.time+2f;
		
				brake = true;
			}
		}
		
		if(!collision && !brakeZone && brakeTime < Time.time) {
			
			brake = false;
			collisionDuration = 0;
			
		}
		
	
	
}

public virtual void setAccel (float faccel) {
	
	accel = faccel;
	
}

public virtual void setRpm (float frpm) {
	
	rpm = frpm;
	
}

public virtual void moveToWaypoint () {
	
	// Builds accel as the gas pedal does in gear 1, and lets go of it while braking.
	if(brake) {
		accel = 0;
	}
	else if(rpm <= 40 + maxForwardAccel*30) {
		if(accel < maxForwardAccel)
			accel += forwardAccel*Time.deltaTime*60;
		if(accel < minForwardAccel)
			accel = minForwardAccel;
		if(accel > maxForwardAccel && rpm >= 40 + maxForwardAccel*30)
			accel = maxForwardAccel;
	}
	
	// DontRequireReceiver lets the car run even when no component handles these messages.
	SendMessage("setBrake", brake, SendMessageOptions.DontRequireReceiver);
	SendMessage("setAccel", accel, SendMessageOptions.DontRequireReceiver);
	
}

public virtual void aiMove () {
	
	
	// Order matters: moveToWaypoint reads the brake that checkCollision set in the same frame, and
	// steering uses the index nextWaypoint just updated.
	nextWaypoint();
	
	checkCollision();
	
	turnToWaypoint();
	
	moveToWaypoint();
	
	
	
}

public virtual void Update () {
	
	aiMove();
	
}

public virtual void OnTriggerEnter (Collider other) {
	
	
	if(other.CompareTag("BrakeZone"))
		brakeZone = true;
		
	
}

public virtual void OnTriggerExit (Collider other) {
	
	
	if(other.CompareTag("BrakeZone"))
		brakeZone = false;
		
	
}
}
