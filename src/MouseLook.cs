/*
 * Moves and turns a free camera while the left mouse button is held. The movement axes slide it
 * along the reference camera's rotation, and mouse motion updates yaw and pitch angles that are
 * wrapped, clamped and applied to the local rotation. Movement speeds grow by their steps while
 * moving, are capped at plus or minus MaxSpeed, and shift back toward zero when the button is up.
 * Height stays between 100 and 2000 while the button is held.
 */
using UnityEngine;

[System.Serializable]
public class MouseLook : MonoBehaviour {
public UnityEngine.Camera cameraReference;
public Axes Axis = Axes.MouseXandY; public float sensitivityX = 5F; public float sensitivityY = 5F; public float minimumX = -360F; public float maximumX = 360F; public float minimumY = -360F; public float maximumY = 360F; public float rotationX = 1F; public float rotationY = 1F; public float lookSpeed = 1F;   public float SpeedX = 0.05f; public float SpeedY = 0.05f;   public float StepX = 0.5f;  public float StepY = 0.5f;  public int MaxSpeedX = 10;   public int MaxSpeedY = 10;  private 	bool wasClicked; public UnityEngine.Light Sun;
public virtual void Update () {
	if (Input.GetMouseButton(0)) // 0:- left mouse button
	wasClicked = true; else wasClicked = false;

	if(wasClicked == false) {
		if(SpeedX < 0)
		SpeedX += StepX*2;
		
		if(SpeedX > 0)
		SpeedX -= StepX*2;
		
		if(SpeedY < 0)
		SpeedY += StepY*2;
		
		if(SpeedY > 0)
		SpeedY -= StepY*2;
		
	}  
	if (wasClicked == true ) {
		 
		
		         if ( Input.GetAxis("Vertical")!=0 ) {
				 
				 float variableV = Input.GetAxis("Vertical");
                 transform.localPosition += cameraReference.transform.localRotation* new Vector3(0, 0, variableV )* SpeedY;
				SpeedY += StepY;
				 }
				 if ( Input.GetAxis("Horizontal")!=0) {
				 float variableH = Input.GetAxis("Horizontal");
				transform.localPosition += cameraReference.transform.localRotation * new Vector3(variableH, 0, 0)  * SpeedX;
					SpeedX += StepX;
				 }	  
		  
		if (Axis == Axes.MouseXandY)
		{ 	
		   
			// Lerp by deltaTime mostly keeps the raw axis: at 60 frames per second with
			// sensitivity 5, a mouse value of 1 adds about 1.07 degrees.
			rotationX += Mathf.Lerp(Input.GetAxis("Mouse X"), Input.GetAxis("Mouse X") * sensitivityX,Time.deltaTime);
			rotationY += Mathf.Lerp(Input.GetAxis("Mouse Y"), Input.GetAxis("Mouse Y") * sensitivityY,Time.deltaTime); 
			 
			Adjust360andClamp();   
			KeyLookAround();   
			KeyLookUp();
		}
		else if (Axis == Axes.MouseX)
		{
			// Dividing by SpeedX makes turning slower as movement speed builds up.
			rotationX += Input.GetAxis("Mouse X") * sensitivityX/SpeedX;
			Adjust360andClamp();
			KeyLookAround();   
			KeyLookUp();
		}
		else
		{
			rotationY += Input.GetAxis("Mouse Y") * sensitivityY/SpeedY;
			Adjust360andClamp();    
			KeyLookAround();   
			KeyLookUp(); 
			SpeedY += StepY;
		} 
		
		
		if(SpeedX > MaxSpeedX) 
		SpeedX = MaxSpeedX;
		
		if(SpeedY > MaxSpeedY)
		SpeedY = MaxSpeedY;
		
		if(SpeedX < -MaxSpeedX)
		SpeedX = -MaxSpeedX;
		
		if(SpeedY < -MaxSpeedY)
		SpeedY = -MaxSpeedY;
		
		if(transform.localPosition.y > 2000) {
		int fixedpoint = 2000;
		Vector3 tempvect = transform.localPosition;
		tempvect.y = fixedpoint;
		transform.localPosition = tempvect;
		}
		
		if(transform.localPosition.y < 100) {
		int fixedpoint = 100;
		Vector3 tempvect = transform.localPosition;
		tempvect.y = fixedpoint;
		transform.localPosition = tempvect;
		} 
		
	} 
   
	// Q and E change rotationX at any time, but the rotation only takes effect while the button is
	// held.
	if(Input.GetKey (KeyCode.Q))
		rotationX -= 0.5f;
		
	
	if(Input.GetKey (KeyCode.E))
		rotationX += 0.5f;
		
	
}
public virtual void KeyLookAround () {
	
	Adjust360andClamp();
	// Replaces the whole local rotation with the yaw, so it has to run before KeyLookUp adds the
	// pitch on top.
	transform.localRotation =  Quaternion.AngleAxis(rotationX, Vector3.up);
}
public virtual void KeyLookUp () {
	
	Adjust360andClamp();
	transform.localRotation = transform.localRotation * Quaternion.AngleAxis(rotationY, Vector3.left);
} 
public virtual void Adjust360andClamp () {
	// Wraps by one turn, then clamps: 370 becomes 10 before clamping to minimumX and maximumX.
	if (rotationX < -360F) rotationX  += 360; else if (rotationX > 360F) rotationX -= 360;
	if (rotationY < -360F) rotationY  += 360; else if (rotationY > 360F) rotationY -= 360; 
	rotationX = Mathf.Clamp (rotationX, minimumX, maximumX);
	rotationY = Mathf.Clamp (rotationY, minimumY, maximumY);
}
public virtual void Start () {
	// Stops physics collisions from turning the object.
	if(rigidbody)
		rigidbody.freezeRotation = true;
}
}
