/*
 * Each frame keeps this object 0.2 units above the FpsCamera child of its parent, changing only
 * its height.
 */
using UnityEngine;

public class RearMirror : MonoBehaviour
{
	
	public virtual void Start()
	{
	}
	
	public virtual void Update()
	{
		Vector3 position = transform.position;
		position.y = transform.parent.transform.FindChild("FpsCamera").transform.position.y + 0.2f;
		transform.position = position;
	}
	
}
