/*
 * Swings the object about its z axis between 0 and 90 degrees and holds each end for waitTime
 * seconds. It starts animStartTime seconds after Start and freezes while GameManager.isCrashed()
 * returns true.
 */
using UnityEngine;

[System.Serializable]
public class AutoBarrier : MonoBehaviour {
public float animStartTime = 1;
public float animSpeed = 0.5f;
public float waitTime = 3;
private float startTime = 0;
private int dir = 1;
private int status = 1;
private float animTime = 0;
public virtual void Start () {
	
	animTime = 0;
	dir = 1;
	startTime = Time.time+animStartTime;
}
public virtual void Update () {
	
	if(startTime <= Time.time) {
		
		if(((GameManager) FindObjectOfType(typeof(GameManager))).isCrashed())
			return;
		
		if(animTime < Time.time) {
			if(dir == 1) {
				
				Vector3 angles = transform.eulerAngles;
				// animSpeed is in degrees per 60 Hz frame, so the default 0.5 gives 30 degrees per
				// second and a full swing takes 3 seconds.
				angles.z = transform.eulerAngles.z + animSpeed*Time.deltaTime*60;
				transform.eulerAngles = angles;
				if(transform.eulerAngles.z >= 90) {
					
				Vector3 openAngles = transform.eulerAngles;
				openAngles.z = 90;
				transform.eulerAngles = openAngles;
				animTime = Time.time+waitTime;
				dir = 2;
				}
			}
			else if(dir == 2) {
				Vector3 angles = transform.eulerAngles;
				angles.z = transform.eulerAngles.z - animSpeed*Time.deltaTime*60;
				transform.eulerAngles = angles;
				// Going below zero wraps eulerAngles.z to near 360, and the >= 90 test catches
				// that wrap.
				if(transform.eulerAngles.z <= 0.1f || transform.eulerAngles.z >= 90) {
				Vector3 closedAngles = transform.eulerAngles;
				closedAngles.z = 0;
				transform.eulerAngles = closedAngles;
				animTime = Time.time+waitTime;
				dir = 1;
				}
			}
		}
	}
}
}
