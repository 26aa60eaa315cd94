/*
 * Spawns insideCam at (0,1,0) and makes it Camera.main by moving the MainCamera tag to it.
 */
using UnityEngine;

[System.Serializable]
public class InsideCamera : MonoBehaviour{
    public Camera insideCam;

	public void Start () {
		Camera inCam = (Camera)Instantiate(insideCam,new Vector3(0.0f,1.0f,0.0f), Quaternion.identity);
		
		Camera outCam = Camera.main;
		inCam.tag = "MainCamera";
		outCam.tag = "";
	}
	
	public void Update()	{
	}			
}
