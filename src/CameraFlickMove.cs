/*
 * Turns touches on the right half of the screen into zoom steps on the SmoothFollow component
 * beside it. The upper band raises height and shortens distance, and the middle band does the
 * reverse. Each touch in a band applies one 0.1 step per frame, so two fingers zoom twice as fast.
 */
using UnityEngine;
 
[System.Serializable]
public class CameraFlickMove : MonoBehaviour {
public virtual void Start () {
	
}
public virtual void  Update () {
    
    int count = Input.touchCount;
    for (int i = 0; i < count; i++) {
        Touch touch = Input.GetTouch(i);
		// Touch y counts from the bottom, so y >= 0.7 of the height is the top 30 percent of the
		// screen.
		if(touch.position.x > Screen.width / 2 && touch.position.x < Screen.width*0.9f && touch.position.y >= Screen.height*0.7f)
		{
			
		if(((SmoothFollow)transform.GetComponent(typeof(SmoothFollow))).height < 8)
		{
		((SmoothFollow)transform.GetComponent(typeof(SmoothFollow))).height = ((SmoothFollow)transform.GetComponent(typeof(SmoothFollow))).height + 0.1f;
			
		// Distance only changes together with height, so it stops moving once height reaches its
		// limit.
		if(((SmoothFollow)transform.GetComponent(typeof(SmoothFollow))).distance > 1)
		((SmoothFollow)transform.GetComponent(typeof(SmoothFollow))).distance = ((SmoothFollow)transform.GetComponent(typeof(SmoothFollow))).distance - 0.1f;
		}
		
		}
		if(touch.position.x > Screen.width / 2 && touch.position.x < Screen.width*0.8f && touch.position.y <Screen.height*0.7f && touch.position.y > Screen.height*0.4f)
		{
		if(((SmoothFollow)transform.GetComponent(typeof(SmoothFollow))).height > 1)
		{
		((SmoothFollow)transform.GetComponent(typeof(SmoothFollow))).height = ((SmoothFollow)transform.GetComponent(typeof(SmoothFollow))).height - 0.1f;
		
		if(((SmoothFollow)transform.GetComponent(typeof(SmoothFollow))).distance < 6)
		((SmoothFollow)transform.GetComponent(typeof(SmoothFollow))).distance = ((SmoothFollow)transform.GetComponent(typeof(SmoothFollow))).distance +0.1f;
		
		}
		
        }
    }
} 
}
