/*
 * Moves the object straight up from its starting height to y = 0.4 and back down at speed units
 * per second, pausing waitTime seconds at each end. It starts startTime seconds after Start and
 * halts while GameManager.isCrashed() returns true.
 */
using UnityEngine;

[System.Serializable]
public class AutoBarrier2 : MonoBehaviour {
public float startTime = 1;
public float speed = 1;
public float waitTime = 3;
private float startY = 0;
private int dir = 1;
private float animStartTime = 0;
private float animTime = 0;
public virtual void Start () {
	
	dir = 1;
	animTime = 0;
	startY = transform.position.y;
	animStartTime = Time.time+startTime;
}
public virtual void Update () {
	if(animStartTime <= Time.time) {
		if(((GameManager) FindObjectOfType(typeof(GameManager))).isCrashed())
			return;
			
		if(animTime < Time.time) {
			if(dir == 1) {
				// Rising only happens below 0.4, so an object placed at or above that height stays
				// put with dir left at 1.
				if(transform.position.y < 0.4f) {
				Vector3 pos = transform.position;
				// With speed 1 and startY 0, the rise takes 0.4 seconds.
				pos.y = transform.position.y + speed*Time.deltaTime;
				transform.position = pos;
				if(transform.position.y >= 0.4f) {
				Vector3 topPos = transform.position;
				topPos.y = 0.4f;
				transform.position = topPos;
				animTime = Time.time+waitTime;
				dir = 2;
				}
			
				return;
				}
			}
			else if(dir == 2) {
			if(transform.position.y > startY) {
				
				Vector3 pos = transform.position;
				pos.y = transform.position.y - speed*Time.deltaTime;
				transform.position = pos;
				if(transform.position.y <= startY) {
				Vector3 bottomPos = transform.position;
				bottomPos.y = startY;
				transform.position = bottomPos;
				animTime = Time.time+waitTime;
				dir = 1;
				}
			}
			}
		}
	}
}
}
