using UnityEngine;

[System.Serializable]
public class FramesPerSecond : MonoBehaviour {
public float updateInterval = 0.5f;
private float accum = 0.0f;//FPS accumulated over the interval
private int frames = 0;//Frames drawn over the interval
private float timeleft;//Left time for current interval
public virtual void Start() 
{
	if( !GetComponent(typeof(GUIText)))
	{
		print ("FramesPerSecond needs a GUIText component!");
		enabled = false;
		return;
	}
	timeleft = updateInterval;
	
}
public virtual void Update()
{
	timeleft -= Time.deltaTime;
	// Each frame adds its own rate, scaled by timeScale. For example, deltaTime 0.02 at timeScale
	// 1 adds 50.
	accum += Time.timeScale/Time.deltaTime;
	++frames;
	
	//Interval ended? - Update GUIText and start new interval
	if(timeleft <= 0.0f) 
	{

		// The shown value is the mean of the per-frame rates over the interval.
		GetComponent<GUIText>().text = ""+(accum/frames).ToString("f2");
		
		timeleft = updateInterval;
		accum = 0.0f;
		frames = 0;
	}
}
}
