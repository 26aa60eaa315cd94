/*
 * Passes physics contacts on this object to the object tagged GameManager as SendMessage calls.
 * Collisions are matched by the other collider's tag, Crashable or Water. Trigger entries and
 * exits are matched by its name, ParkingSpotBack or ParkingSpotFront.
 */
using System;
using UnityEngine;

public class ParkingSensor : MonoBehaviour
{
	
	public virtual void Start()
	{
	}
	
	public virtual void Update()
	{
	}
	
	public virtual void OnCollisionEnter(Collision collision)
	{
		if(collision.collider.CompareTag("Crashable"))
		{
			// The GameManager object is looked up again on every event rather than cached.
			GameObject.FindWithTag("GameManager").SendMessage("crash");
		}
		if(collision.collider.CompareTag("Water"))
		{
			GameObject.FindWithTag("GameManager").SendMessage("enterWater");
		}
	}
	
	public virtual void OnTriggerEnter(Collider other)
	{
		if(other.name.Equals("ParkingSpotBack"))
		{
			GameObject.FindWithTag("GameManager").SendMessage("parkingSpotBackEnter");
		}
		if(other.name.Equals("ParkingSpotFront"))
		{
			GameObject.FindWithTag("GameManager").SendMessage("parkingSpotFrontEnter");
		}
	}
	
	public virtual void OnTriggerExit(Collider other)
	{
		if(other.name.Equals("ParkingSpotBack"))
		{
			GameObject.FindWithTag("GameManager").SendMessage("parkingSpotBackExit");
		}
		if(other.name.Equals("ParkingSpotFront"))
		{
			GameObject.FindWithTag("GameManager").SendMessage("parkingSpotFrontExit");
		}
	}
	
}
