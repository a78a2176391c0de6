/*
 * Runs a race track's finish line. Each frame it counts the active objects tagged Cars into this
 * object's GUIText. When the player car's body or its coll part enters the trigger, the race is
 * complete; when any other collider enters, it has failed. OnGUI draws the lap counter, then the
 * complete, fail and pause screens, whose buttons store startLevel in PlayerPrefs and load a
 * track, go to the menu by way of AdShow, or open a store page. adShow lets a screen show one ad
 * when it first draws, and More and Resume set it again.
 */
using UnityEngine;
using EasyRoads3D;
using UnityEngine.Advertisements;



public class LevelEndScript2:MonoBehaviour
{
	
	public GUIStyle lapCounter;
	public GUIStyle btnPause;
	public GUIStyle btnResume;
	public GUIStyle btnRestart;
	public GUIStyle btnMenu;
	public GUIStyle btnMore;
	public GUIStyle btnNext;
	public GUIStyle lapsLabel;
	public Texture2D lapCountBar;
	public bool GUIEnabled;
	public bool complete;
	public bool fail;
	public bool adShow;
	public GameObject admobInt;
	public GUIStyle noOfCars;
	/// <summary>
	/// Starts at 1 and becomes 2 on finishing, so the lap text reads "1/ 1" during the race and "2/
	/// 1" after it.
	/// </summary>
	int levelEnd=1;
	GameObject[] cars;
	
	public int startLevel;
	public int w;
	public int h;
	int carCounter;
	public bool firstLap;
	public bool secondLap;
	public bool thirdlap;
	
	public Texture2D levelEndBox;
	public Texture2D paused;
	public Texture2D levelCompBox;

	void Awake() {
		Advertisement.Initialize("UNITY_ADS_GAME_ID", false);
	}

	void Start() {
		GoogleMobileAdsDemoScript.HideBanner ();
		// The screen size is read once here, so every rect built from w and h keeps the size the
		// screen had at Start.
		w = Screen.width;
		h = Screen.height;
		
		GUIEnabled=false;
		adShow = true;
		// Resources.Load(...) as Texture2D gives null when nothing loads or the asset is not a
		// texture, so the button keeps no background.
		btnPause.normal.background=Resources.Load("pause")as Texture2D;
		btnResume.normal.background=Resources.Load("resume")as Texture2D;
		btnRestart.normal.background=Resources.Load("restart")as Texture2D;
		btnMenu.normal.background=Resources.Load("menu")as Texture2D;
		btnMore.normal.background=Resources.Load("more")as Texture2D;
		btnNext.normal.background=Resources.Load("next")as Texture2D;
	}
	
	void Update()
	{
		GetComponent<GUIText>().text = levelEnd.ToString();
		cars = GameObject.FindGameObjectsWithTag("Cars");
		// This replaces the levelEnd text written just above in the same Update, so the GUIText
		// ends each frame as the count of active Cars.
		GetComponent<GUIText>().text = cars.Length.ToString();
	}
	
	void OnTriggerEnter(Collider other)
	{
		Debug.Log (other.gameObject.name);
		// The match is on the object's name, so any object named Car_Body_LOD11 or coll counts as
		// the player.
		if (other.gameObject.name == "Car_Body_LOD11" || other.gameObject.name=="coll")
		{
			levelEnd = 2;
				Debug.Log("level End");
				complete=true;
		}
		else 
		{
				Debug.Log ("GameOver");
			// Any other collider fails the race, for example a rival's Car_Body_LOD0.
			fail=true;
			
		}
	}
	
	void OnGUI()
	{
		// Rects are fractions of the screen. At 1000x600 this bar sits at (750, 60) and is 230 by
		// 120.
		GUI.DrawTexture(new Rect(0.75f * w, 0.1f * h, 0.23f * w, 0.2f * h), lapCountBar);
		GUI.Label (new Rect(0.82f*w,0.07f*h,0.23f*w, 0.23f*h), "Laps", lapsLabel);
		GUI.Label (new Rect(0.8f*w,0.18f*h,0.23f*w, 0.23f*h), levelEnd.ToString () + "/ 1 ", lapCounter);
		
		// The complete screen wins, so a race that is both complete and failed shows only the
		// complete screen.
		if (complete)
		{
			// OnGUI runs every frame, so without clearing adShow the ad would show again on each
			// pass.
			if(adShow) {
				Advertisement.Show(null,null);
				adShow = false;
			}
			GUI.DrawTexture(new Rect (0, 0, Screen.width, Screen.height), levelCompBox);
			
			if (GUI.Button (new Rect (0.4f*w,0.48f*h,0.15f*w,0.2f*h), "", btnNext))
				
			{
				// Track order is Scene22 → Scene5 → Scene4 → Scene3 → Scene 1, and "startLevel"
				// 1..5 names the track the loading screen opens. From Scene 1, "Next" wraps back to
				// Scene22.
				if(Application.loadedLevelName == "Scene22")
				{
					startLevel = 2;
					PlayerPrefs.SetInt ("startLevel", startLevel);
					Application.LoadLevel("Scene5");
				}
				else if(Application.loadedLevelName == "Scene5")
				{
					startLevel = 3;
					PlayerPrefs.SetInt ("startLevel", startLevel);
					Application.LoadLevel("Scene4");
				}
				else if(Application.loadedLevelName == "Scene4")
				{
					startLevel = 4;
					PlayerPrefs.SetInt ("startLevel", startLevel);
					Application.LoadLevel("Scene3");
				}
				else if(Application.loadedLevelName == "Scene3")
				{
					startLevel = 5;
					PlayerPrefs.SetInt ("startLevel", startLevel);
					Application.LoadLevel("Scene 1");
				}
				else if(Application.loadedLevelName == "Scene 1"){
					startLevel = 1;
					PlayerPrefs.SetInt ("startLevel", startLevel);
					Application.LoadLevel("Scene22");
				}
			}
			
			if (GUI.Button (new Rect (0.22f*w,0.48f*h,0.15f*w,0.2f*h), "", btnMore)) {
				Application.OpenURL("https://play.google.com/store/search?q=obnovio");
				// Setting adShow again makes the next pass of this screen show its ad once more.
				adShow = true;
			}
			
			if (GUI.Button (new Rect (0.58f*w,0.48f*h,0.15f*w,0.2f*h), "", btnMenu))
			{
				Debug.Log ("menu");
				// Going to the menu passes through the AdShow level first.
				Application.LoadLevel ("AdShow");
				
			}
			
		}
		else if(fail){
			if(adShow) {
				HZInterstitialAd.show("default");
				adShow = false;
			}
			GUI.DrawTexture(new Rect (0, 0, Screen.width, Screen.height), levelEndBox);
			
			
			if (GUI.Button (new Rect (0.22f*w,0.48f*h,0.15f*w,0.2f*h), "", btnMore)) {
				Application.OpenURL("https://play.google.com/store/search?q=obnovio");
				adShow = true;
			}
			
			if (GUI.Button (new Rect (0.58f*w,0.48f*h,0.15f*w,0.2f*h), "", btnMenu))
			{
				Debug.Log ("menu");
				Application.LoadLevel ("AdShow");
				
			}
			
			if (GUI.Button (new Rect (0.4f*w,0.48f*h,0.15f*w,0.2f*h), "", btnRestart))
			{
				Debug.Log ("restart");
				// Restart stores the current track's own startLevel: Scene22=1, Scene5=2,
				// Scene4=3, Scene3=4, Scene 1=5.
				if(Application.loadedLevelName == "Scene22")
				{
					startLevel = 1;
					PlayerPrefs.SetInt ("startLevel", startLevel);
					Application.LoadLevel("Scene22");
				}
				else if(Application.loadedLevelName == "Scene5")
				{
					startLevel = 2;
					PlayerPrefs.SetInt ("startLevel", startLevel);
					Application.LoadLevel("Scene5");
				}
				else if(Application.loadedLevelName == "Scene4")
				{
					startLevel = 3;
					PlayerPrefs.SetInt ("startLevel", startLevel);
					Application.LoadLevel("Scene4");
				}
				else if(Application.loadedLevelName == "Scene3")
				{
					startLevel = 4;
					PlayerPrefs.SetInt ("startLevel", startLevel);
					Application.LoadLevel("Scene3");
				}
				else if(Application.loadedLevelName == "Scene 1"){
					startLevel = 5;
					PlayerPrefs.SetInt ("startLevel", startLevel);
					Application.LoadLevel("Scene 1");
				}
				
			}
			
		}
		
		// The pause button is drawn on every pass, over the complete and fail screens too.
		if (GUI.Button (new Rect (0.94f*w,0.02f*h,0.05f*w,0.09f*h), "", btnPause))
			
		{
			Debug.Log ("pause");
			// A timeScale of 0 stops FixedUpdate and the advance of game time, while Update and
			// OnGUI keep running.
			Time.timeScale = 0;
			
			GUIEnabled=true;
			
		}
		
		// This check comes after the pause button, so a click on pause shows the paused screen in
		// the same pass.
		if (GUIEnabled)
		{
			if(adShow) {
				AdBuddizBinding.ShowAd();
				adShow = false;
			}
			GUI.DrawTexture(new Rect (0, 0, Screen.width, Screen.height), paused);
			
			if (GUI.Button (new Rect (0.22f*w,0.48f*h,0.15f*w,0.2f*h), "", btnResume))
				
			{
				
				adShow = true;
				Debug.Log ("resume");
				// Each button that leaves the pause screen sets timeScale back to 1, or the loaded
				// level would start frozen.
				Time.timeScale=1;
				
				GUIEnabled=false;
				
			}
			
			if (GUI.Button (new Rect (0.4f*w,0.48f*h,0.15f*w,0.2f*h), "", btnRestart))
				
			{
				Debug.Log ("restart");
				Time.timeScale=1;
				
				startLevel = 5;
				PlayerPrefs.SetInt ("startLevel", startLevel);
				// Reloads the current level by its index, not by its name.
				Application.LoadLevel(Application.loadedLevel);
				
			}
			
			if (GUI.Button (new Rect (0.58f*w,0.48f*h,0.15f*w,0.2f*h), "", btnMenu))
				
			{
				Debug.Log ("menu");
				Time.timeScale=1;
				Application.LoadLevel("AdShow");
				
			}
			
		}
	}
}
