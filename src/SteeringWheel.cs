/*
 * Draws a steering wheel texture rotated by an integer angle, and turns touch gestures in the
 * lower-left screen area into that angle. UpdateSettings places the wheel from an anchor point
 * plus an offset and fixes the pivot that gestures are measured around. Each Update,
 * detectSteeringGesture sorts the touch into a region around the pivot and derives a turning
 * direction. updateSteering then moves the angle within ±540 or eases it back to 0. OnGUI draws
 * the wheel and passes angle * 0.004, capped to ±1, to GameManager.
 */
using System;
using UnityEngine;

public class SteeringWheel : MonoBehaviour
{
	public Texture2D texture;
	
	/// <summary>
	/// Wheel rotation in degrees; positive values come from Right steering and turn the texture
	/// clockwise on screen.
	/// </summary>
	public int angle;
	
	public Vector2 size;
	
	public Vector2 relativePosition;
	
	public Vector2 pos;
	
	public Rect rect;
	
	public Vector2 pivot;
	
	public float steeringEndTime;

	public AlignmentScreenpoint ScreenpointToAlign;
	

	private Vector2 lastTouchPos;
	
	private Vector2 startTouchPos;
	
	private int rotateDir;
	
	private int startDir;
	
	private bool steering;
	
	private float steeringUpdateTime;
	
	/// <summary>
	/// These hold the touch's region around the pivot in the previous frame and in the current one.
	/// </summary>
	private TouchRegion lastPos;
	
	private TouchRegion currentPos;
	
	private SteeringDir currentDir;
	
	/// <summary>
	/// Degrees added per frame on top of the time term while steering; it is only refreshed on
	/// frames where the touch moved.
	/// </summary>
	private float steeringSpeed;
	
	private float steeringAccel;
	
	private float steeringSensitivity;
	
	private bool settingsActive;
	
	private int steeringPosX;
	
	private int steeringPosY;
	
	private bool[] quadrantTouched;
	
	private float startAngle;
	
	private float wheelWidth;
	
	private float wheelHeight;
	
	private float dummyx;
	
	private float dummyy;
	
	private GameManager gameManager;
	
	public SteeringWheel()
	{
		size = new Vector2(128, 128);
		relativePosition = new Vector2(0, 0);
		pos = new Vector2(0, 0);
		ScreenpointToAlign = AlignmentScreenpoint.TopLeft;
		lastTouchPos = new Vector2(0, 0);
		startTouchPos = new Vector2(0, 0);
		lastPos = TouchRegion.None;
		currentPos = TouchRegion.None;
		currentDir = SteeringDir.None;
		steeringSpeed = 0.01f;
		steeringSensitivity = 0.01f;
	}
	
	public virtual void Start()
	{
		gameManager = (GameManager)FindObjectOfType(typeof(GameManager));
		steeringPosX = PlayerPrefs.GetInt("steeringPosX", 20);
		steeringPosY = - PlayerPrefs.GetInt("steeringPosY", 30);
		steeringPosX = 20;
		steeringPosY = - 30;
		settingsActive = false;
		steeringEndTime = 0;
		updateSteeringSensitivity();
		UpdateSettings();
		dummyx = 0;
		dummyy = 0;
		startAngle = 0;
		quadrantTouched = new bool[5];
		for (int i = 0; i < quadrantTouched.Length; i++)
		{
			quadrantTouched[i] = false;
		}
	}
	
	public virtual void updateSteeringPos()
	{
		UpdateSettings();
	}
	
	public virtual void updateTextureSize()
	{
		steeringPosX = PlayerPrefs.GetInt("steeringPosX", 20);
		steeringPosY = - PlayerPrefs.GetInt("steeringPosY", 30);
		steeringPosX = 20;
		steeringPosY = - 30;
		GUIManager.resizeGUIItem(286, 286, false);
		if(GUIManager.width > 400)
		{
			GUIManager.width = 400;
			GUIManager.height = 400;
		}
		size = new Vector2(GUIManager.width, GUIManager.height);
		// The offset puts the wheel's edge, not its centre, at the margins. With a BottomLeft
		// anchor, a 480 px screen and width 286, pos is (20 + 143, 480 - 30 - 143) = (163, 307).
		// The rect then starts 20 px from the left and ends 30 px above the bottom.
		relativePosition.x = steeringPosX + GUIManager.width / 2;
		relativePosition.y = steeringPosY + GUIManager.width / 2 * -1;
	}
	
	public virtual void UpdateSettings()
	{
		updateTextureSize();
		Vector2 anchor = new Vector2(0, 0);
		if(ScreenpointToAlign == AlignmentScreenpoint.TopLeft)
		{
			anchor = new Vector2(0, 0);
		}
		else if(ScreenpointToAlign == AlignmentScreenpoint.TopMiddle)
		{
			anchor = new Vector2(Screen.width / 2, 0);
		}
		else if(ScreenpointToAlign == AlignmentScreenpoint.TopRight)
		{
			anchor = new Vector2(Screen.width, 0);
		}
		else if(ScreenpointToAlign == AlignmentScreenpoint.LeftMiddle)
		{
			anchor = new Vector2(0, Screen.height / 2);
		}
		else if(ScreenpointToAlign == AlignmentScreenpoint.RightMiddle)
		{
			anchor = new Vector2(Screen.width, Screen.height / 2);
		}
		else if(ScreenpointToAlign == AlignmentScreenpoint.BottomLeft)
		{
			anchor = new Vector2(0, Screen.height);
		}
		else if(ScreenpointToAlign == AlignmentScreenpoint.BottomMiddle)
		{
			anchor = new Vector2(Screen.width / 2, Screen.height);
		}
		else if(ScreenpointToAlign == AlignmentScreenpoint.BottomRight)
		{
			anchor = new Vector2(Screen.width, Screen.height);
		}
		pos = anchor + relativePosition;
		// rect and pivot are in GUI coordinates, with y growing downward from the top of the
		// screen.
		rect = new Rect(pos.x - size.x * 0.5f, pos.y - size.y * 0.5f, size.x, size.y);
		pivot = new Vector2(rect.xMin + rect.width * 0.5f, rect.yMin + rect.height * 0.5f);
		dummyx = pivot.x - 50;
		dummyy = pivot.y + 150;
	}
	
	public virtual bool isTouch(Vector2 touchPos)
	{
		return (touchPos - pos).magnitude < 20;
	}
	
	public virtual void setSettingsActive(bool active)
	{
		settingsActive = active;
	}
	
	public virtual void detectSteeringGesture()
	{
		Vector2 touchPos = new Vector2(100000, 100000);
		for (int i = 0; i < Input.touchCount; i++)
		{
			Touch touch = Input.GetTouch(i);
			// Only the first touch in the left 40% of the width and below the top 20% is used,
			// since touch y counts from the bottom. With no such touch, touchPos stays far to the
			// upper right.
			if(touch.position.x < Screen.width * 0.4f && touch.position.y < Screen.height * 0.8f)
			{
				touchPos = touch.position;
				if(touch.phase == TouchPhase.Began)
				{
					steering = true;
					steeringAccel = 0;
					startTouchPos = touch.position;
					lastTouchPos = startTouchPos;
					lastPos = TouchRegion.None;
					currentDir = SteeringDir.None;
				}
				else if(touch.phase == TouchPhase.Ended)
				{
					steering = false;
					steeringEndTime = Time.time + 0.5f;
				}
				break;
			}
		}
		// Screen.height - pivot.y converts the GUI-space pivot into touch space; with pivot y 307
		// on a 480 px screen, the split is at 173. A missing touch falls into TopRight.
		if(touchPos.x < pivot.x && touchPos.y >= Screen.height - pivot.y)
		{
			currentPos = TouchRegion.TopLeft;
		}
		else if(touchPos.x < pivot.x && touchPos.y <= Screen.height - pivot.y)
		{
			currentPos = TouchRegion.BottomLeft;
		}
		else if(touchPos.x > pivot.x && touchPos.y >= Screen.height - pivot.y)
		{
			currentPos = TouchRegion.TopRight;
		}
		else if(touchPos.x > pivot.x && touchPos.y <= Screen.height - pivot.y)
		{
			currentPos = TouchRegion.BottomRight;
		}
		// Moving between adjacent regions clockwise (TopLeft, TopRight, BottomRight, BottomLeft)
		// gives Right, and moving counter-clockwise gives Left. A jump between TopRight and
		// BottomLeft keeps the previous direction.
		if(lastPos != TouchRegion.None)
		{
			if(lastPos == TouchRegion.TopLeft && currentPos == TouchRegion.TopRight)
			{
				currentDir = SteeringDir.Right;
			}
			else if(lastPos == TouchRegion.TopRight && currentPos == TouchRegion.BottomRight)
			{
				currentDir = SteeringDir.Right;
			}
			else if(lastPos == TouchRegion.BottomRight && currentPos == TouchRegion.BottomLeft)
			{
				currentDir = SteeringDir.Right;
			}
			else if(lastPos == TouchRegion.BottomLeft && currentPos == TouchRegion.TopLeft)
			{
				currentDir = SteeringDir.Right;
			}else if(lastPos == TouchRegion.TopLeft && currentPos == TouchRegion.BottomRight)
			{
				currentDir = SteeringDir.Right;
			}
			else if(lastPos == TouchRegion.BottomRight && currentPos == TouchRegion.TopLeft)
			{
				currentDir = SteeringDir.Right;
			}
			else if(lastPos == TouchRegion.TopLeft && currentPos == TouchRegion.BottomLeft)
			{
				currentDir = SteeringDir.Left;
			}
			else if(lastPos == TouchRegion.BottomLeft && currentPos == TouchRegion.BottomRight)
			{
				currentDir = SteeringDir.Left;
			}
			else if(lastPos == TouchRegion.BottomRight && currentPos == TouchRegion.TopRight)
			{
				currentDir = SteeringDir.Left;
			}
			else if(lastPos == TouchRegion.TopRight && currentPos == TouchRegion.TopLeft)
			{
				currentDir = SteeringDir.Left;
			}
			else if(lastPos == TouchRegion.TopLeft && currentPos == TouchRegion.BottomRight)
			{
				currentDir = SteeringDir.Left;
			}
			else if(lastPos == TouchRegion.BottomRight && currentPos == TouchRegion.TopLeft)
			{
				currentDir = SteeringDir.Left;
			}
			float touchMoveMagnitude = (touchPos - lastTouchPos).magnitude;
			if(lastPos == currentPos)
			{
				// Inside one region the direction comes from the signs of the move. In TopLeft,
				// moving right and up follows the rim clockwise and gives Right. Moves of 1 px or
				// less keep the previous direction.
				if(touchMoveMagnitude > 1)
				{
					if(lastPos == TouchRegion.TopLeft)
					{
						if(touchPos.x <= lastTouchPos.x && touchPos.y <= lastTouchPos.y)
						{
							currentDir = SteeringDir.Left;
						}else if(touchPos.x >= lastTouchPos.x && touchPos.y >= lastTouchPos.y)
						{
							currentDir = SteeringDir.Right;
						}
					}else if(lastPos == TouchRegion.TopRight)
					{
						if(touchPos.x <= lastTouchPos.x && touchPos.y >= lastTouchPos.y)
						{
							currentDir = SteeringDir.Left;
						}else if(touchPos.x >= lastTouchPos.x && touchPos.y <= lastTouchPos.y)
						{
							currentDir = SteeringDir.Right;
						}
					}else if(lastPos == TouchRegion.BottomLeft)
					{
						if(touchPos.x <= lastTouchPos.x && touchPos.y >= lastTouchPos.y)
						{
							currentDir = SteeringDir.Right;
						}else if(touchPos.x >= lastTouchPos.x && touchPos.y <= lastTouchPos.y)
						{
							currentDir = SteeringDir.Left;
						}
					}else if(lastPos == TouchRegion.BottomRight)
					{
						if(touchPos.x <= lastTouchPos.x && touchPos.y <= lastTouchPos.y)
						{
							currentDir = SteeringDir.Right;
						}else if(touchPos.x >= lastTouchPos.x && touchPos.y >= lastTouchPos.y)
						{
							currentDir = SteeringDir.Left;
						}
					}
				}
			}
			// A still finger stops turning and lets steeringAccel fall by 0.01 a frame down to 0,
			// while steeringSpeed keeps its value.
			if(lastTouchPos.x == touchPos.x && lastTouchPos.y == touchPos.y)
			{
				currentDir = SteeringDir.None;
				steeringAccel -= 0.01f;
				if(steeringAccel < 0)
				{
					steeringAccel = 0;
				}
			}else{
				// With the default sensitivity 100 the cap is 2.2, so steeringSpeed becomes 2.2 on
				// every moving frame.
				steeringAccel = steeringSensitivity;
				// The saved sensitivity (1..200) is capped at 1.2 + 1% of itself, 1.21 to 3.2.
				float maxSteeringAccel = 1.2f + steeringSensitivity * 0.01f;
				if(steeringAccel > maxSteeringAccel)
				{
					steeringAccel = maxSteeringAccel;
				}
				steeringSpeed = steeringAccel;
			}
			lastTouchPos = touchPos;
			lastPos = currentPos;
		}
		else
		{
			// Right after a touch begins lastPos is None, so that frame only records the region.
			lastPos = currentPos;
		}
	}
	
	public virtual void detectSteeringGesture2()
	{
		// Reads the gesture as a change of touch angle around the pivot. Each Moved frame adds
		// (startAngle - currentAngle) * deltaTime * 30 to angle, so a 10 degree sweep at 60 fps
		// adds 5.
		Vector2 touchPos = new Vector2(100000, 100000);
		for (int i = 0; i < Input.touchCount; i++)
		{
			Touch touch = Input.GetTouch(i);
			if(touch.position.x < Screen.width * 0.4f && touch.position.y < Screen.height * 0.8f)
			{
				touchPos = touch.position;
				if(touch.phase == TouchPhase.Began)
				{
					for (int j = 0; j < quadrantTouched.Length; j++)
					{
						quadrantTouched[j] = false;
					}
					steering = true;
					startAngle = getAngle(touchPos.x, touchPos.y);
				}
				else if(touch.phase == TouchPhase.Moved)
				{
					float currentAngle = getAngle(touchPos.x, touchPos.y);
					angle = (int)(angle + (startAngle - currentAngle) * Time.deltaTime * 30);
					startAngle = currentAngle;
					quadrantTouched[getQuadrant(touchPos.x - pivot.x, Screen.height - touchPos.y - pivot.y)] = true;
					steering = true;
				}
				else if(touch.phase == TouchPhase.Ended)
				{
					steering = false;
				}
				break;
			}
		}
	}
	
	public virtual double hypot(double side1, double side2)
	{
		return Math.Sqrt(side1 * side1 + side2 * side2);
	}
	
	public virtual float getAngle(float xTouch, float yTouch)
	{
		// Offsets use GUI orientation, with y growing downward from the pivot. Quadrants 1 to 4
		// map the arcsine into 0..90, 90..180, 180..270 and 270..360. A point straight left gives
		// 180 and one straight up gives 270.
		float xPos = xTouch - pivot.x;
		float yPos = Screen.height - yTouch - pivot.y;
		int quadrant = getQuadrant(xPos, yPos);
		if(quadrant == 1)
		{
			return Mathf.Asin((float)(yPos / hypot(xPos, yPos))) * 180 / Mathf.PI;
		}
		if(quadrant == 2 || quadrant == 3)
		{
			return 180 - Mathf.Asin((float)(yPos / hypot(xPos, yPos))) * 180 / Mathf.PI;
		}
		if(quadrant == 4)
		{
			return 360 + Mathf.Asin((float)(yPos / hypot(xPos, yPos))) * 180 / Mathf.PI;
		}
		return 0;
	}
	
	public virtual int getQuadrant(double x, double y)
	{
		// A zero coordinate counts as non-negative, so points on an axis never land in quadrant 3.
		if(x < 0)
		{
			if(y < 0)
			{
				return 3;
			}
			else
			{
				return 2;
			}
		}
		else
		{
			if(y < 0)
			{
				return 4;
			}
			else
			{
				return 1;
			}
		}
	}
	
	public virtual void setSteeringSensitivity(float sensitivity)
	{
		steeringSensitivity = sensitivity;
	}
	
	public virtual void updateSteeringSensitivity()
	{
		// Reads the saved integer sensitivity, or 100 if unset; setSteeringSensitivity overrides
		// it until this runs again.
		steeringSensitivity = PlayerPrefs.GetInt("steeringSensitivity", 100);
	}
	
	public virtual void Update()
	{
		if(gameManager == null)
		{
			gameManager = (GameManager)FindObjectOfType(typeof(GameManager));
		}
		// In the editor the layout is recomputed every frame, so size and anchor changes show at
		// once. On a device it is only recomputed at Start or through updateSteeringPos.
		if(Application.isEditor)
		{
			UpdateSettings();
		}
		detectSteeringGesture();
		updateSteering();
	}
	
	public virtual void updateSteering()
	{
		if(steering)
		{
			if(currentDir == SteeringDir.Right)
			{
				// At 60 fps with steeringSpeed 2.2 the step is 2.87, which the int cast truncates,
				// so from 0 the wheel moves 2 degrees a frame. The ±540 limit allows one and a
				// half turns each way.
				angle = (int)(angle + (steeringSpeed + Time.deltaTime * 40));
			}else if(currentDir == SteeringDir.Left)
			{
				angle = (int)(angle - (steeringSpeed + Time.deltaTime * 40));
			}
			if(angle > 540)
			{
				angle = 540;
			}
			else if(angle < - 540)
			{
				angle = - 540;
			}
		}
		else if(!steering)
		{
			if(angle > 0)
			{
				// Once released, the wheel returns by 2 + deltaTime * 60, which is 3 degrees a
				// frame at 60 fps. The snap below clears the small remainder so the angle settles
				// at 0.
				angle = (int)(angle - (2 + Time.deltaTime * 60));
			}
			else if(angle < 0)
			{
				angle = (int)(angle + (2 + Time.deltaTime * 60));
			}
			if(angle <= 2 && angle > 0)
			{
				angle = 0;
			}
			else if(angle >= - 2 && angle < 0)
			{
				angle = 0;
			}
		}
	}
	
	public virtual void OnGUI()
	{
		// While the round is over, nothing is drawn and no steering is sent.
		if(gameManager.isCrashed() || gameManager.isLevelCompleted() || gameManager.isTimeisUp())
		{
			return;
		}
		// The GUI matrix is saved and restored so that only the wheel texture is rotated.
		Matrix4x4 tempMatrix = GUI.matrix;
		GUIUtility.RotateAroundPivot(angle, pivot);
		GUI.DrawTexture(rect, texture);
		GUI.matrix = tempMatrix;
		// Full lock is reached at 250 degrees: 125 degrees gives 0.5, and anything from 250 up to
		// 540 stays at ±1.
		float steer = angle * 0.004f;
		if(steer > 1f)
		{
			steer = 1f;
		}
		else if(steer < - 1f)
		{
			steer = - 1f;
		}
		gameManager.setSteer(steer);
	}
	
}
