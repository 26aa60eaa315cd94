/*
 * Shows one of two overlapping GUI textures for forward or reverse and switches between them on
 * touch. Each switch sends gearDown or gearUp to the object tagged GameManager. Start sizes and
 * places both textures from GUIManager. Update polls touches only after the switch cooldown and
 * hides both textures once the GameManager reports a crash, completion or time up.
 */
using UnityEngine;

[System.Serializable]
public class Gear : MonoBehaviour {
	
	public GUITexture gearForward, gearBackward;
	
	/// <summary>
	/// 1 while forward is shown, 0 while reverse is shown.
	/// </summary>
	int gear;
	
	float nextGearTime = 0;
	
	float realWidth = 80;
	float realHeight = 135;
	
	float realInsetX = -100;
	float realInsetY = 220;
	
	// Use this for initialization
	public void Start () {
		gear = 1;
		
		gearBackward.enabled = false;
		gearForward.enabled = true;
		
		GUIManager.resizeGUIItem(realWidth, realHeight, false);
		
		// The size is capped at 100 by 160; with that size the inset below comes out as x = -140,
		// y = 280.
		if(GUIManager.width > 100) {
			GUIManager.width = 100;
			GUIManager.height = 160;
		}
		
		Rect forwardInset = gearForward.pixelInset;
		forwardInset.width = GUIManager.width;
		forwardInset.height = GUIManager.height;
		forwardInset.x = (GUIManager.width*1.4f) * -1;
		forwardInset.y = GUIManager.height*1.75f;
		gearForward.pixelInset = forwardInset;
		
		Rect backwardInset = gearBackward.pixelInset;
		backwardInset.width = GUIManager.width;
		backwardInset.height = GUIManager.height;
		backwardInset.x = (GUIManager.width*1.4f) * -1;
		backwardInset.y = GUIManager.height*1.75f;
		gearBackward.pixelInset = backwardInset;
	}
	
	public int getGear () { return gear; }
	
	public void checkMouseInput () {
		if(gearForward.enabled && gearForward.HitTest(Input.mousePosition)) {
			gear = 0;
			gearForward.enabled = false;
    		gearBackward.enabled = true;
    		GameObject.FindWithTag("GameManager").SendMessage("gearDown");
			
			nextGearTime = Time.time + 0.5f;
		} else if(gearBackward.enabled && gearBackward.HitTest(Input.mousePosition)) {
			gear = 1;
    		gearForward.enabled = true;
    		gearBackward.enabled = false;
			GameObject.FindWithTag("GameManager").SendMessage("gearUp");
			
			nextGearTime = Time.time + 0.5f;
		}
	}
	
	public void checkIOSInput () {
		for (var i = 0; i < Input.touchCount; ++i) {
		     var touch = Input.GetTouch(i);
		    
		    if(touch.phase != TouchPhase.Began)
		    	continue;
		    
		    // Both textures share one rect, so a touch on either one flips the gear.
		    if(gearForward.enabled && (gearForward.HitTest(touch.position) || gearBackward.HitTest(touch.position))) {
				nextGearTime = Time.time + 0.25f;
				gear = 0;
				gearForward.enabled = false;
	    		gearBackward.enabled = true;
	    		GameObject.FindWithTag("GameManager").SendMessage("gearDown");
	    		// continue keeps the same touch from switching straight back in the next check.
	    		continue;
			}
			if(gearBackward.enabled && (gearBackward.HitTest(touch.position) ||gearForward.HitTest(touch.position))) {
				nextGearTime = Time.time + 0.25f;
				gear = 1;
	    		gearForward.enabled = true;
	    		gearBackward.enabled = false;
				GameObject.FindWithTag("GameManager").SendMessage("gearUp");
			}
		}
	}
	
	private float gearUpdateTime = 0;
	
	public void Update () {
		if(nextGearTime > Time.time)
			return;
			
		// Input is polled at most once every 0.01 seconds.
		if(gearUpdateTime > Time.time)
			return;
		gearUpdateTime = Time.time + 0.01f;
		
		// Once the level has ended, both textures are hidden and touches are no longer read.
		if(FindObjectOfType(typeof(GameManager)) != null
			&& (((GameManager)FindObjectOfType(typeof(GameManager))).isCrashed() || ((GameManager)FindObjectOfType(typeof(GameManager))).isLevelCompleted() || ((GameManager)FindObjectOfType(typeof(GameManager))).isTimeisUp())) {
		    gearForward.enabled = false;
		    gearBackward.enabled = false;
		    
		} else {
			checkIOSInput();
		}
	}
}
