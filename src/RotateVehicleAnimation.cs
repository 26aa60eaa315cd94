/*
 * Turns this object's y Euler angle by rotateSpeed degrees per 1/60 s, so the default 0.5 gives 30
 * degrees a second.
 */
using UnityEngine;

public class RotateVehicleAnimation : MonoBehaviour
{
	public float rotateSpeed;
	
	public RotateVehicleAnimation()
	{
		rotateSpeed = 0.5f;
	}
	
	public virtual void Start()
	{
	}
	
	public virtual void Update()
	{
		float yAngle = transform.rotation.eulerAngles.y + rotateSpeed * Time.deltaTime * 60;
		Vector3 eulerAngles = transform.rotation.eulerAngles;
		Quaternion rotation = transform.rotation;
		eulerAngles.y = yAngle;
		rotation.eulerAngles = eulerAngles;
		transform.rotation = rotation;
	}
	
}
