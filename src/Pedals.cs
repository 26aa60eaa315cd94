/*
 * Reads touches on two on-screen pedal textures and turns them into a brake flag and a signed
 * throttle for the GameManager. Start finds the Brake and Gas objects, then sizes and places them.
 * Each Update runs the touch pass, sends both values, and lets an unheld throttle decay. The
 * throttle curve depends on the gear from a Gear component on this object and on the rpm set
 * through setRpm. A held pedal is shown by sliding its inset down a few pixels per frame.
 */
using UnityEngine;

public class Pedals : MonoBehaviour
{
	public GUITexture brakePedal;
	
	public GUITexture gasPedal;
	
	public GameObject bus;
	
	/// <summary>
	/// Throttle limits: held gas in gear 1 starts accel at minForwardAccel and climbs toward
	/// maxForwardAccel; in gear 0 it starts at -minBackwardAccel and falls toward
	/// -maxBackwardAccel.
	/// </summary>
	public float maxForwardAccel;
	
	public float maxBackwardAccel;
	
	public float minForwardAccel;
	
	public float minBackwardAccel;
	
	public float forwardAccel;
	
	private float accel;
	
	public float backwardAccel;
	
	private bool bBrake;
	
	private bool bAccel;
	
	private float rpm;
	
	private float realWidthBrake;
	
	private float realHeightBrake;
	
	private float realInsetXBrake;
	
	private float realInsetYBrake;
	
	private float realWidthGas;
	
	private float realHeightGas;
	
	private float realInsetXGas;
	
	private float realInsetYGas;
	
	private float pedalsUpdateTime;
	
	private GameManager gameManager;
	
	public Pedals()
	{
		maxForwardAccel = 1.2f;
		maxBackwardAccel = 1.3f;
		minForwardAccel = 0.8f;
		minBackwardAccel = 0.8f;
		forwardAccel = 0.025f;
		backwardAccel = 0.025f;
		realWidthBrake = 125;
		realHeightBrake = 125;
		realInsetXBrake = -230;
		realInsetYBrake = 50;
		realWidthGas = 90;
		realHeightGas = 180;
		realInsetXGas = -110;
		realInsetYGas = 30;
	}
	
	public virtual void Start()
	{
		gameManager = (GameManager)FindObjectOfType(typeof(GameManager));
		brakePedal = (GUITexture)GameObject.Find("Brake").GetComponent(typeof(GUITexture));
		gasPedal = (GUITexture)GameObject.Find("Gas").GetComponent(typeof(GUITexture));
		accel = 0;
		rpm = 0;
		gasPedal.enabled = true;
		brakePedal.enabled = true;
		// resizeGUIItem is given a 125x125 reference and the resulting size is capped at 180. The
		// brake sits two widths left of its anchor, which is inset x -360 at the cap.
		GUIManager.resizeGUIItem(125, 125, false);
		if(GUIManager.width > 180)
		{
			GUIManager.width = 180;
			GUIManager.height = 180;
		}
		Rect brakeInset = brakePedal.pixelInset;
		brakeInset.width = GUIManager.width;
		brakeInset.height = GUIManager.height;
		brakeInset.x = GUIManager.width * 2 * - 1;
		brakePedal.pixelInset = brakeInset;
		// The gas cap keeps its 1:2 shape at 120x240. The pedal is placed 1.4 widths left, which
		// is inset x -168 at the cap.
		GUIManager.resizeGUIItem(90, 180, false);
		if(GUIManager.width > 120)
		{
			GUIManager.width = 120;
			GUIManager.height = 240;
		}
		Rect gasInset = gasPedal.pixelInset;
		gasInset.width = GUIManager.width;
		gasInset.height = GUIManager.height;
		gasInset.x = GUIManager.width * 1.4f * - 1;
		gasPedal.pixelInset = gasInset;
	}
	
	public virtual void setAccel(float faccel)
	{
		accel = faccel;
	}
	
	public virtual void setRpm(float frpm)
	{
		rpm = frpm;
	}
	
	public virtual void checkMouseInput()
	{
		bBrake = false;
		bAccel = false;
		if(brakePedal.HitTest(Input.mousePosition))
		{
			bBrake = true;
			accel = 0;
			Rect brakeInset = brakePedal.pixelInset;
			brakeInset.y = brakeInset.y - 5;
			if(brakeInset.y < 40)
			{
				brakeInset.y = 40;
			}
			brakePedal.pixelInset = brakeInset;
		}
		if(gasPedal.HitTest(Input.mousePosition))
		{
			int gear = ((Gear)GetComponent(typeof(Gear))).getGear();
			if(gear == 1)
			{
				if(rpm <= 40 + maxForwardAccel * 30)
				{
					if(accel < maxForwardAccel)
					{
						accel += forwardAccel * Time.deltaTime * 60;
					}
					if(accel < minForwardAccel)
					{
						accel = minForwardAccel;
					}
					if(accel > maxForwardAccel && rpm >= 40 + maxForwardAccel * 30)
					{
						accel = maxForwardAccel;
					}
				}
			}
			else
			{
				if(gear == 0)
				{
					if(rpm >= -50 && accel > -maxBackwardAccel)
					{
						accel -= backwardAccel * Time.deltaTime * 30;
					}
					if(accel > -minBackwardAccel)
					{
						accel = -minBackwardAccel;
					}
					if(accel < -maxBackwardAccel && rpm <= -30)
					{
						accel = -maxBackwardAccel;
					}
				}
			}
			bAccel = true;
			Rect gasInset = gasPedal.pixelInset;
			gasInset.y = gasInset.y - 5;
			if(gasInset.y < 10)
			{
				gasInset.y = 10;
			}
			gasPedal.pixelInset = gasInset;
		}
	}
	
	public virtual void checkIOSInput()
	{
		bBrake = false;
		bAccel = false;
		int touchCount = Input.touchCount;
		// Touches run in index order and a brake touch zeroes accel, so with both pedals held the
		// later touch decides between 0 and the gas floor.
		for (int i = 0; i < touchCount; i++)
		{
			Touch t = Input.GetTouch(i);
			if(brakePedal.HitTest(t.position))
			{
				bBrake = true;
				accel = 0;
				Rect brakeInset = brakePedal.pixelInset;
				brakeInset.y = brakeInset.y - 5;
				if(brakeInset.y < 40)
				{
					brakeInset.y = 40;
				}
				brakePedal.pixelInset = brakeInset;
			}
			if(gasPedal.HitTest(t.position))
			{
				int gear = ((Gear)GetComponent(typeof(Gear))).getGear();
				if(gear == 1)
				{
					// Throttle only grows while rpm is at most 40 + 1.2 * 30 = 76, by 0.025 per
					// 1/60 s. After the floor lifts it to 0.8, reaching 1.2 takes about 16 frames
					// at 60 fps.
					if(rpm <= 40 + maxForwardAccel * 30 && accel < maxForwardAccel)
					{
						accel += forwardAccel * Time.deltaTime * 60;
					}
					if(accel < minForwardAccel)
					{
						accel = minForwardAccel;
					}
					if(accel > maxForwardAccel && rpm >= 40 + maxForwardAccel * 30)
					{
						accel = maxForwardAccel;
					}
				}
				else
				{
					if(gear == 0)
					{
						if(rpm >= -50 && accel > -maxBackwardAccel)
						{
							// Reverse steps at half that rate, 0.0125 a frame at 60 fps, so going
							// from -0.8 to -1.3 takes about 40 frames.
							accel -= backwardAccel * Time.deltaTime * 30;
						}
						if(accel > -minBackwardAccel)
						{
							accel = -minBackwardAccel;
						}
						if(accel < -maxBackwardAccel && rpm <= -10)
						{
							accel = -maxBackwardAccel;
						}
					}
				}
				bAccel = true;
				Rect gasInset = gasPedal.pixelInset;
				gasInset.y = gasInset.y - 5;
				// The inset moves 5 px per frame down to 20, and Update puts it back at 30 once
				// the pedal is released.
				if(gasInset.y < 20)
				{
					gasInset.y = 20;
				}
				gasPedal.pixelInset = gasInset;
			}
		}
	}
	
	public virtual void Update()
	{
		if(gameManager == null)
		{
			gameManager = (GameManager)FindObjectOfType(typeof(GameManager));
		}
		// Once crashed, completed or out of time, the pedals are hidden and no brake or throttle
		// is sent from here.
		if(gameManager.isCrashed() || gameManager.isLevelCompleted() || gameManager.isTimeisUp())
		{
			gasPedal.enabled = false;
			brakePedal.enabled = false;
		}
		else
		{
			checkIOSInput();
			gameManager.setBrake(bBrake);
			gameManager.setAccel(accel);
			if(!bBrake)
			{
				Rect brakeInset = brakePedal.pixelInset;
				brakeInset.y = 50;
				brakePedal.pixelInset = brakeInset;
			}
			if(!bAccel)
			{
				// Decay comes after the send, at 2% per frame, so 1.2 falls to about 0.36 over 60
				// frames.
				accel *= 0.98f;
				Rect gasInset = gasPedal.pixelInset;
				gasInset.y = 30;
				gasPedal.pixelInset = gasInset;
			}
		}
	}
	
}
