/*
 * Drives a four-wheeled vehicle through Unity WheelColliders and draws its touch controls,
 * speedometer and dialogs with the immediate-mode GUI. Each frame, Update turns touches into the
 * brake, wheelInput and isDirForward fields, toggles GameManager.GAME_QUIT on Escape, and then
 * calls SteerCar. FixedUpdate turns those fields into motor and brake torque, then sets engine
 * pitch from the front wheels' rpm. OnTriggerEnter raises levelComplete, gameOver or gamefail, and
 * OnGUI shows the matching dialog, which sets Time.timeScale to 0 and loads a scene from its
 * buttons. Start must run before OnGUI, because it sizes every rectangle from the screen and loads
 * the button textures.
 */
using UnityEngine;

[System.Serializable]
public class buscontrol : MonoBehaviour
{

public Vector3 centerOfMass;
public WheelCollider wheelFL;
public WheelCollider wheelFR;
public WheelCollider wheelRL;
public WheelCollider wheelRR;
public Transform wheelFLTrans;
public Transform wheelFRTrans;
public Transform wheelRLTrans;
public Transform wheelRRTrans;
/// <summary>
/// Divisor in SteerCar's velocityRatio; a speed at or above this value gives a ratio of 1 or more,
/// which Mathf.Lerp clamps to the high-speed angle.
/// </summary>
public float lowestSteerAtSpeed= 50;
public float lowSpeedSteerAngel= 25;
public float highSpeedSteerAngel= 25;
public float decellarationSpeed= 30;
public float maxTorque;
public GameObject brakeLights;
public float currentSpeed;
/// <summary>
/// Holds -1, 0 or 1 from the accelerator touch; off the Windows editor, FixedUpdate multiplies
/// maxTorque by it on all four wheels.
/// </summary>
public int wheelInput;
/// <summary>
/// Set to 1 through 4 by the finish triggers, and read by the Next button to choose which scene to
/// load.
/// </summary>
public static int Levelcount;


private bool isDirForward= true;


public static float xAxis;
private bool brake;
public float topSpeed= 50;
public float maxReverseSpeed= 50;
private bool braked;
public float maxBrakeTorque= 100;
private float mySidewayFriction;
private float myForwardFriction;
private float slipSidewayFriction;
private float slipForwardFriction;
public Texture2D speedOMeterDial;
public Texture2D speedOMeterPointer;
public Texture2D GareTexFwd;
public Texture2D GareTexRev;
public Rect GareRectFwd;
public Rect GareRectRev;
public int[] gearRatio;
private bool isQuit;
public GUIStyle QuitTex;
public GUIStyle yes;
public GUIStyle no;
private Rect QuitRect;
public Rect Dilogrect;
public GUIStyle GameOverDilogtex;
public AudioSource sound;
public bool showAd= true;
public GameObject interst;
public GameObject obj;
private const float AccelerometerUpdateInterval= 1.0f/60.0f;
private const float LowPassKernelWidthInSeconds= 5.0f;
/// <summary>
/// With these constants the factor is (1/60)/5 = 1/300, so each call moves lowPassValue about 0.33%
/// of the way toward the current reading.
/// </summary>
private float LowPassFilterFactor= AccelerometerUpdateInterval/LowPassKernelWidthInSeconds;
private Vector3 lowPassValue= Vector3.zero;
public int CurrentSpeed;
private Rect BrakeRect;
private Rect accRect;
public Rect GareRect;
private Rect yesr;
public Rect nor;
public Rect ControlRect;
public GUIStyle accStyle;
public GUIStyle brakeStyle;
public GUIStyle restarttex;
public GUIStyle maintex;
public GUIStyle nexttex;
public GUIStyle Dilogtex;
public GUIStyle GamefailDilogtex;
public Rect restartbtn;
public Rect mainbtn;
public Rect nextbtn;
public int w;
public int h;
public float speedValue;
public bool levelComplete;
public bool gameOver;
public bool gamefail;
public int minAnglePointer= -30;
public int maxAnglePointer= 180;

public virtual Vector3 LowPassFilterAccelerometer()
{
	// Example: from x = 0, a steady tilt of 0.3 gives x = 0.001 after one call, so the average
	// follows a held tilt only slowly.
	lowPassValue = Vector3.Lerp(lowPassValue, Input.acceleration, LowPassFilterFactor);
	return lowPassValue;
}

public virtual void  SteerCar()
{
	// True when the Horizontal axis or the accelerometer's x reading is nonzero; the final test,
	// !(x <= 0), passes for any x above 0.
	if(Input.GetAxis("Horizontal") < 0 || Input.GetAxis("Horizontal") > 0 || Input.acceleration.x < 0 || !(Input.acceleration.x <= 0))
	{
	// With tilt present, steering uses the tilt minus its slow average, so a tilt held steady
	// fades toward straight as the average catches up.
	var steerInput = (Input.acceleration.x != 0 ? (Input.acceleration.x - LowPassFilterAccelerometer().x) : Input.GetAxis("Horizontal"));
	var velocityRatio = rigidbody.velocity.magnitude / lowestSteerAtSpeed;
	// Both angles default to 25, so by default the Lerp returns 25 whatever the speed.
	var steerAngel = Mathf.Lerp(lowSpeedSteerAngel, highSpeedSteerAngel, velocityRatio);
	// Example: a tilt 0.2 above the average gives 25 × 0.2 × 5 = 25 degrees.
	steerAngel *= (steerInput) * 5;
	wheelFL.steerAngle = steerAngel;
	wheelFR.steerAngle = steerAngel;
	}
	else
	{
		wheelFR.steerAngle = 0;
		wheelFL.steerAngle = 0;
	}
}

public virtual void  OnTriggerEnter( Collider  collider )
{
	print("collider name :" + collider.name);
	// Only one finish name can match in this chain; belowGround is tested separately below.
	if(collider.gameObject.name == "finish")
	{
		Levelcount = 1;
		levelComplete = true;
		obj = Instantiate(interst, transform.position, Quaternion.identity) as GameObject;
		Destroy(obj, 2.0f);
	}
	else if(collider.gameObject.name == "finish1")
	{
		Levelcount = 2;
		levelComplete = true;
		obj = Instantiate(interst, transform.position, Quaternion.identity) as GameObject;
		Destroy(obj, 2.0f);
	}
	else if(collider.gameObject.name == "finish2")
	{
		Levelcount = 3;
		levelComplete = true;
		obj = Instantiate(interst, transform.position, Quaternion.identity) as GameObject;
		Destroy(obj, 2.0f);
	}
	else if(collider.gameObject.name == "finish3")
	{
		Levelcount = 4;
		levelComplete = true;
		obj = Instantiate(interst, transform.position, Quaternion.identity) as GameObject;
		Destroy(obj, 2.0f);
	}
	else if(collider.gameObject.name == "finish4")
	{
		// The last finish raises gameOver instead of levelComplete and leaves Levelcount
		// unchanged.
		gameOver = true;
		obj = Instantiate(interst, transform.position, Quaternion.identity) as GameObject;
		Destroy(obj, 2.0f);
	}


	if(collider.gameObject.name == "belowGround")
	{
		gamefail = true;
		obj = Instantiate(interst, transform.position, Quaternion.identity) as GameObject;
		Destroy(obj, 2.0f);
	}

}

public virtual void  Awake()
{
	// Any stored value other than exactly "true" pauses the sound; with no stored key, the default
	// plays it.
	if(PlayerPrefs.GetString("SOUND", "true") == "true")
	audio.Play();
	else
	audio.Pause();
}

// Use this for initialization
public virtual void  Start()
{
	// Every dialog sets timeScale to 0 before it loads a scene, so the loaded scene restores
	// normal time here.
	Time.timeScale = 1;
	GameManager.ResetData();
	// Layout is computed once from these values and does not follow later resolution changes.
	w = Screen.width;
	h = Screen.height;
	// Centres a box 70% of the screen in size; on a 1280×720 screen it is (192, 108, 896, 504).
	Dilogrect = new Rect(0.5f*w - 0.7f*w*0.5f,0.5f*h - 0.7f*h*0.5f,0.7f*w,0.7f*h);
	BrakeRect = new  Rect(0.03f*w,0.83f*h,0.1f*w,0.13f*h);
	accRect = new  Rect(0.88f*w,0.83f*h,0.1f*w,0.13f*h);
	GareRectFwd = new Rect(w*0.9f, h*0.6f, w*0.08f, h*0.15f);
	GareRectRev = new Rect(w*0.9f, h*0.4f, w*0.08f, h*0.15f);
	GareRect = new Rect(w*0.85f, h*0.38f, w*0.13f, h*0.3f);
	ControlRect = new Rect(0.7f*w,0.65f*h,0.3f*w,0.3f*h);
	QuitRect = new Rect(w*0.5f - 0.6f*w*0.5f, h*0.5f - 0.5f*h*0.5f, 0.6f*w, 0.5f*h);
	accStyle.normal.background = (Texture2D)Resources.Load("race");
	brakeStyle.normal.background = (Texture2D)Resources.Load("break");
	GareTexFwd = (Texture2D)Resources.Load("parking");
	GareTexRev = (Texture2D)Resources.Load("reverse");

	QuitTex.normal.background = (Texture2D)Resources.Load("quit");
	yes.normal.background = (Texture2D)Resources.Load("yes");
	no.normal.background = (Texture2D)Resources.Load("no");

	// The top of each button is 0.7h − 0.25h = 0.45h; Yes shares its x with Restart, and No shares
	// its x with Main.
	restartbtn = new Rect(0.3f*w, 0.7f*h -0.5f*h*0.5f, 0.11f*w, 0.12f*h);
	yesr = new Rect(0.3f*w, 0.7f*h -0.5f*h*0.5f, 0.15f*w, 0.15f*h);
	nor = new Rect(0.45f*w, 0.7f*h -0.5f*h*0.5f, 0.15f*w, 0.15f*h);
	mainbtn = new Rect(0.45f*w, 0.7f*h -0.5f*h*0.5f, 0.11f*w, 0.12f*h);
	nextbtn = new Rect(0.6f*w, 0.7f*h -0.5f*h*0.5f, 0.11f*w, 0.12f*h);

	Dilogtex.normal.background = Resources.Load("complete") as Texture2D;
	GameOverDilogtex.normal.background = (Texture2D)Resources.Load("game_over");
	GamefailDilogtex.normal.background = (Texture2D)Resources.Load("level_failed");
	nexttex.normal.background = Resources.Load("next") as Texture2D;
	restarttex.normal.background = Resources.Load("restart") as Texture2D;
	maintex.normal.background = Resources.Load("menu") as Texture2D;

	var yLevel = -0.98f;
	Vector3 centerOfMassValue = rigidbody.centerOfMass;
	
	// Only y is replaced, which lowers the body's centre of mass and keeps the x and z values the
	// physics engine computed.
	centerOfMassValue.y= yLevel;
	rigidbody.centerOfMass = centerOfMassValue;

	SetValues();
}

public virtual void  SetValues()
{
	// Stores the rear right wheel's current stiffness values as reference values before any
	// change.
	myForwardFriction = wheelRR.forwardFriction.stiffness;
	mySidewayFriction = wheelRR.sidewaysFriction.stiffness;
	slipForwardFriction = 0.05f;
	slipSidewayFriction = 0.085f;
}



public virtual void  FixedUpdate()
{


	// The brake field comes only from the brake touch; releasing it here clears rear brake torque
	// every step.
	if(!brake)
	{
		brakeLights.SetActive(false);
		wheelRR.brakeTorque = 0;
		wheelRL.brakeTorque = 0;
	
		// In the Windows editor, the keyboard axes drive all four wheels and set steering at 15
		// degrees per unit, replacing the angle SteerCar set that frame.
		if(Application.platform == RuntimePlatform.WindowsEditor)
			{	
		wheelRL.motorTorque = maxTorque*Input.GetAxis("Vertical");
		wheelRR.motorTorque = maxTorque*Input.GetAxis("Vertical");
		wheelFL.motorTorque = maxTorque*Input.GetAxis("Vertical");
		wheelFR.motorTorque = maxTorque*Input.GetAxis("Vertical");
		wheelFL.steerAngle = Input.GetAxis("Horizontal")*15;
		wheelFR.steerAngle = Input.GetAxis("Horizontal")*15;
		}
			else
		{
		wheelRL.motorTorque = maxTorque*wheelInput;
		wheelRR.motorTorque = maxTorque*wheelInput;
		wheelFL.motorTorque = maxTorque*wheelInput;
		wheelFR.motorTorque = maxTorque*wheelInput;
		}
	}
	else
	{
		// This fixed 100 is used instead of maxBrakeTorque. Motor torque is cleared on all four
		// wheels, so the front wheels do not drive against the brakes.
		wheelRR.brakeTorque = 100;
		wheelRL.brakeTorque = 100;
		wheelRR.motorTorque = 0;
		wheelRL.motorTorque = 0;
		wheelFR.motorTorque = 0;
		wheelFL.motorTorque = 0;
	}	
	
	// Space brakes whatever the brake field holds, but it does not set that field, so the next
	// step without Space clears the brake torque again.
	if(Input.GetKey(KeyCode.Space))
	{
		wheelRR.brakeTorque = 100;
		wheelRL.brakeTorque = 100;
		wheelRR.motorTorque = 0;
		wheelRL.motorTorque = 0;
		wheelFR.motorTorque = 0;
		wheelFL.motorTorque = 0;
		brakeLights.SetActive(true);
	}
	else if(Input.GetKeyUp(KeyCode.Space))
	{
	}
	
	
	// Example: both front wheels at 175 rpm give 175/350 + 1 = 1.5; from an average of 350 rpm
	// upward, the pitch is capped at 2 below.
	audio.pitch = Mathf.Abs((wheelFL.rpm + wheelFR.rpm)/2/350)+1;
	if(audio.pitch <= 2.0f)
	{
		
	}
	else
	audio.pitch = 2;
}
	
public virtual void  Update ()
{
	// Converts metres per second to kilometres per hour.
	speedValue = rigidbody.velocity.magnitude*3.6f;
	
	foreach (Touch touch in Input.touches)
	{
		if(touch.phase != TouchPhase.Ended && touch.phase != TouchPhase.Canceled)
		{
			// Touch positions start at the bottom left and GUI rectangles at the top left, so y is
			// flipped before the hit tests.
			Vector2 touchPos = new Vector2(touch.position.x, Screen.height - touch.position.y);
			// Only the Began phase toggles direction, so holding the gear button does not flip it
			// every frame.
			if(touch.phase == TouchPhase.Began && GareRectFwd.Contains(touchPos))
			{
			isDirForward = !isDirForward;
			}
			// For a single touch, brake wins over accelerate; touches outside both buttons leave
			// the fields unchanged.
			if(BrakeRect.Contains(touchPos))
			{
				brake = true;
				brakeLights.SetActive(true);
			}
			else if(accRect.Contains(touchPos))
			{
				if(isDirForward == true)
				wheelInput = 1;
				else
				wheelInput = -1;
				
					
			}
		}
		else if(touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Canceled)
		{		
				// Any finger that lifts clears both brake and throttle, even while another finger
				// stays on a button.
				brake = false;
				wheelInput = 0;
				brakeLights.SetActive(false);
		}
			
	}
	
	// This only flips the flag; ShowQuitDialog pauses time while the flag stays set.
	if(Input.GetKeyDown(KeyCode.Escape))
	{
	GameManager.GAME_QUIT = !GameManager.GAME_QUIT;
	// Closing the quit dialog with Escape resumes the game, as its No button does.
	if(!GameManager.GAME_QUIT)
	Time.timeScale = 1;
	}
	

	SteerCar();
}


public virtual void  OnGUI()
{
	// Dialogs take priority in the order game over, level complete, level failed, and the driving
	// controls are hidden while any of them shows.
	if(gameOver)
	{
		showGameOverDailog();
	}
	else if(levelComplete)
	{
		ShowCompliteDilog();
	}
	else if(gamefail)
	{
		showGamefailDailog();
	}
	else
	{

		GUI.Button(BrakeRect, "", brakeStyle);
		GUI.Button(accRect, "", accStyle);
		// The same rectangle shows either the forward or the reverse texture, matching the
		// direction the touch toggles.
		if(isDirForward)
		GUI.DrawTexture(GareRectFwd, GareTexFwd);
		else
		GUI.DrawTexture(GareRectFwd, GareTexRev);

	if(GameManager.GAME_QUIT)
	{
		ShowQuitDialog();

		// OnGUI runs several times a frame, so the interstitial is spawned only on the pass that
		// opens the dialog.
		if(!isQuit)
		{
		obj = Instantiate(interst, transform.position, Quaternion.identity) as GameObject;
		Destroy(obj, 2.0f);
		}
	}
	isQuit = GameManager.GAME_QUIT;

	//Speedmeter
	Rect circularRect = new Rect(0.78f * w, 0.2f * h, 0.2f * w, 0.2f * w);
	GUI.BeginGroup(circularRect);
	GUI.DrawTexture(new Rect(0, 0, 0.2f * w, 0.2f * w), speedOMeterDial);

	// Centres the pointer, 0.015w wide, in the 0.2w dial: x = 0.1w − 0.0075w = 0.0925w, and y is
	// about 0.043w.
	float rotX = (0.2f*w)/2 - (0.015f*w)/2;
	float rotY = (0.2f*w)/4.7f;

	Rect speedPointer = new Rect(rotX, rotY, 0.015f*w, 0.06f*w);
	// The pivot is at the pointer's horizontal centre, a quarter of its width above its bottom
	// edge.
	Vector2 pivot = new Vector2(rotX + ((0.015f*w)/2), rotY + (0.06f*w) - ((0.015f*w)/4));
	// With topSpeed 50 the angle is −140 degrees at rest and 10 degrees at 50 km/h.
	GUIUtility.RotateAroundPivot(speedValue*3 - topSpeed*2.8f, pivot);
	Matrix4x4 matrixBackup = GUI.matrix;
		
    GUI.DrawTexture(speedPointer, speedOMeterPointer);
    GUI.matrix = matrixBackup;

	GUI.EndGroup();

	}
}

public virtual void  ShowQuitDialog()
{
	// This is called every OnGUI pass while the dialog is open, so the game stays paused until No
	// or Escape closes it.
	Time.timeScale = 0;
	GUI.Box( QuitRect ,"",QuitTex);
	if(GUI.Button(yesr,"",yes))
	{
		// Quitting has no effect in the editor, where the dialog stays open.
		Application.Quit();
	}
	if(GUI.Button(nor,"",no))
	{
		Time.timeScale = 1;
		GameManager.GAME_QUIT = false;
	}

}

public virtual void  ShowCompliteDilog()
{
	Time.timeScale = 0;
	GUI.Box( Dilogrect ,"",Dilogtex);
	if(GUI.Button(restartbtn, "", restarttex))
	{
		levelComplete = false;
		// Reloads the current scene; index 0 below is the first scene in the build list.
		Application.LoadLevel( Application.loadedLevel );
	}

	if(GUI.Button(mainbtn, "", maintex))
	{
		levelComplete = false;
		Application.LoadLevel(0);
	}

	if(GUI.Button(nextbtn, "", nexttex))
	{
		// Levelcount 1 to 4 picks the second to fifth level scene; any other value loads nothing,
		// but the flag is still cleared.
		if(Levelcount == 1)
		Application.LoadLevel("2ndlevel");
		else if(Levelcount == 2)
		Application.LoadLevel("3rdlevel");
		else if(Levelcount == 3)
		Application.LoadLevel("4thlevel");
		else if(Levelcount == 4)
		Application.LoadLevel("5thlevel");

		levelComplete = false;
	}

}

public virtual void  showGamefailDailog()
{
	// Unlike the completion dialog, a failed level offers only Restart and Main.
	Time.timeScale = 0;
	GUI.Box( Dilogrect ,"",GamefailDilogtex);

	if(GUI.Button(restartbtn, "", restarttex))
	{
		gamefail = false;
		Application.LoadLevel( Application.loadedLevel );
	}


	if(GUI.Button(mainbtn, "", maintex))
	{
		gamefail = false;
		Application.LoadLevel(0);
	}
}

public virtual void  showGameOverDailog()
{
	Time.timeScale = 0;
	GUI.Box( Dilogrect ,"",GameOverDilogtex);

	if(GUI.Button(restartbtn, "", restarttex))
	{
		gameOver = false;
		Application.LoadLevel( Application.loadedLevel );
	}


	if(GUI.Button(mainbtn, "", maintex))
	{
		gameOver = false;
		Application.LoadLevel(0);
	}
}

public virtual void  Main()
{
}

}
