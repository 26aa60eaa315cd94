using UnityEngine;

[System.Serializable]
public class InsideCamera : MonoBehaviour{
    public Camera insideCam;

	public void Start () {
		Instantiate(insideCam,new Vector3(0.0f,1.0f,0.0f), Quaternion.identity);
		
		Camera outCam = Camera.main;
		// Retags the prefab asset, not the instance Instantiate returns.
		insideCam.tag = "MainCamera";
		outCam.tag = "";
	}
	
	public void Update()	{
	}			
}
