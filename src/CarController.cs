using UnityEngine;

/// <summary>
/// Drives the car from the steer, accel and brake that GameManager (or CarAI) sends it, and sends
/// its speed back as rpm in km/h.
/// </summary>
public class CarController : MonoBehaviour
{
	public float power = 8;
	
	private float speed;
	
	private float steer;
	
	private float accel;
	
	private bool brake;
	
	public virtual void setSteer(float fsteer)
	{
		steer = fsteer;
	}
	
	public virtual void setAccel(float faccel)
	{
		accel = faccel;
	}
	
	public virtual void setBrake(bool bbrake)
	{
		brake = bbrake;
	}
	
	public virtual void Update()
	{
		// Negative accel (reverse gear) drives the speed below zero.
		speed += accel * power * Time.deltaTime;
		if(brake)
		{
			// A held brake takes a fifth off each frame and stops the car below 0.5.
			speed *= 0.8f;
			if(speed < 0.5f && speed > -0.5f)
			{
				speed = 0;
			}
		}
		rigidbody.velocity = transform.forward * speed;
		// The car turns about y with steer and speed, so it does not turn while stopped.
		rigidbody.angularVelocity = new Vector3(0, steer * speed * 0.3f, 0);
		SendMessage("setRpm", speed * 3.6f, SendMessageOptions.DontRequireReceiver);
	}
	
}
