/*
 * Runs the end of a race level: trigger hits count laps and remove cars, and OnGUI draws the win,
 * fail and pause screens with their ads and scene buttons. Lap progress lives in PlayerPrefs
 * "levelEnd", which Start sets to 1 and each entry of "Car_Body_LOD11" raises. The trigger handler
 * and OnGUI share that value through PlayerPrefs. Once it reaches 4, a hit on "coll" reads
 * CarPositionScript3.position to set complete or fail. Next and restart buttons store a level
 * number from 1 to 5 in "startLevel", the numbering LoadingScreen reads.
 */
using UnityEngine;
using UnityEngine.Advertisements;

public class LevelEndScript3:MonoBehaviour
{
	
	public GUIStyle lapCounter;
	public GUIStyle showLap;
	public GUIStyle btnPause;
	public GUIStyle btnResume;
	public GUIStyle btnRestart;
	public GUIStyle btnMenu;
	public GUIStyle btnNext;
	public GUIStyle btnMore;
	public bool GUIEnabled;
	public bool adShow;
	public GameObject admobInt;
	/// <summary>
	/// Lap number mirrored from PlayerPrefs; its initial 1 is what Start writes there.
	/// </summary>
	int levelEnd = 1;
	public int startLevel;
	public int w;
	public int h;
	/// <summary>
	/// Counts car passes since the last removal and is reset to 0 after each removal.
	/// </summary>
	int carCounter;
	
	public bool firstLap;
	public bool secondLap;
	public bool thirdlap;
	
	
	public Texture2D levelCompBox;
	public Texture2D paused;
	public Texture2D levelEndBox;
	
	public bool complete;
	public bool fail;
	public bool notifyLabLabel;
	public int sound1;
	
	/// <summary>
	/// Unity Ads is initialized in Awake so it runs before Start and before OnGUI can call
	/// Advertisement.Show.
	/// </summary>
	void Awake() {
		Advertisement.Initialize("UNITY_ADS_GAME_ID", false);
	}
	
	void Start()
	{
		GoogleMobileAdsDemoScript.HideBanner ();
		w = Screen.width;
		h=Screen.height;
		firstLap=true;
		secondLap=false;
		complete=false;
		fail=false;
		PlayerPrefs.SetInt ("levelEnd", levelEnd);
		GUIEnabled=false;
		adShow = true;
		// Button backgrounds are loaded by name from Resources; if an asset is missing, the
		// as-cast leaves the background null.
		btnPause.normal.background=Resources.Load("pause")as Texture2D;
		btnResume.normal.background=Resources.Load("resume")as Texture2D;
		btnRestart.normal.background=Resources.Load("restart")as Texture2D;
		btnMenu.normal.background=Resources.Load("menu")as Texture2D;
		btnNext.normal.background=Resources.Load("next")as Texture2D;
		btnMore.normal.background=Resources.Load("more")as Texture2D;
		// A stored "sound" of 1 pauses all audio through AudioListener.pause; any other value,
		// including 0 for an unset key, resumes it.
		sound1 = PlayerPrefs.GetInt ("sound");
		if (sound1 ==1) {
			AudioListener.pause=true;
		} else {
			AudioListener.pause=false;
		}
	}
	void Update()
	{
		// Shows the cached lap number, which the trigger handler and OnGUI refresh from
		// PlayerPrefs.
		GetComponent<GUIText>().text = levelEnd.ToString();
		
	}
	
	void OnTriggerEnter(Collider other)
	{
		Debug.Log (other.gameObject.name);
		// First removal: with carCounter at 2 during the first pass, the next entering collider
		// whose name is not in the excluded list has its whole root object destroyed.
		if(carCounter == 2 && other.gameObject.name != "Car_Body_LOD1" && firstLap && other.gameObject.name !="coll" && other.gameObject.name!="BackCollider" && other.gameObject.name!="1car1" && other.gameObject.name!="1car2"&& other.gameObject.name!="2car1" && other.gameObject.name!="2car2" && other.gameObject.name !="3car1" && other.gameObject.name != "3car2")
		
		{
			Destroy(other.transform.root.gameObject);
			Debug.Log("Destroyed object is " + other.transform.root + carCounter);
			if(other.gameObject.name == "Car_Body_LOD11")
			{
				Debug.Log ("Game over");
				fail=true;
			}
			// Resetting carCounter makes the next removal count passes afresh.
			carCounter =0;
			firstLap = false;
			secondLap = true;
		}
		else if(carCounter == 3 && other.gameObject.name != "Car_Body_LOD1" &&  secondLap && other.gameObject.name !="coll"&& other.gameObject.name!="BackCollider" && other.gameObject.name!="1car1" && other.gameObject.name!="1car2"&& other.gameObject.name!="2car1" && other.gameObject.name!="2car2" && other.gameObject.name !="3car1" && other.gameObject.name != "3car2")
		{
			// The second removal works the same way but needs carCounter 3 and secondLap, and it
			// clears both flags, so at most two objects are removed per level.
			Destroy(other.transform.root.gameObject);
			Debug.Log("Destroyed object is " + other.transform.root + carCounter);
			if(other.gameObject.name == "Car_Body_LOD11")
			{
				Debug.Log ("Game over");
				fail=true;
			}
			carCounter =0;
			firstLap = false;
			secondLap = false;
		}
		
		// Each entry of "Car_Body_LOD11" advances the stored lap (for example 1 becomes 2, which
		// shows "lap 2") and also counts as a car pass.
		if (other.gameObject.name == "Car_Body_LOD11")
		{
			levelEnd=PlayerPrefs.GetInt("levelEnd");
			levelEnd++;
			notifyLabLabel=true;
			
			
			Debug.Log(levelEnd + " for 3");
			
			PlayerPrefs.SetInt ("levelEnd", levelEnd);
			carCounter = carCounter+1;
			Debug.Log("car counter"+carCounter);
			
			
		}
		else if(levelEnd == 4)
		{
			// From the fourth lap on, only "coll" decides the result: position 1 completes the
			// level and any other position fails it. Because this is an else branch,
			// "Car_Body_LOD0" passes are no longer counted from then on.
			int pos=CarPositionScript3.position;
			if (other.gameObject.name == "coll")
			{
				if (pos == 1)
				{
					Debug.Log("level End");
					complete=true;
				}
				else 
				{
					Debug.Log ("Game over");
					fail=true;
					
				}
			}
			
		}
		
		else if(other.gameObject.name == "Car_Body_LOD0"){
			// Passes of "Car_Body_LOD0" count toward the carCounter thresholds of 2 and 3 above.
			carCounter = carCounter+1;
			Debug.Log("car counter" + carCounter);
		}
	}
	
	void OnGUI()
	{
		// Read again on each GUI event so the lap notices below see what the trigger handler
		// stored.
		levelEnd=PlayerPrefs.GetInt("levelEnd");
		// complete is checked first, so only one result screen is drawn even if both flags are
		// set.
		if (complete)
		{
			GUI.DrawTexture(new Rect (0, 0, Screen.width, Screen.height), levelCompBox);
			
			// Next walks the order Scene22, Scene5, Scene4, Scene3, "Scene 1" and back to Scene22,
			// storing the target scene's number from 1 to 5 in startLevel.
			if (GUI.Button (new Rect (0.44f*w,0.48f*h,0.15f*w,0.2f*h), "", btnNext))
				
			{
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
					// The scene name "Scene 1" has a space, matching LoadingScreen.
					Application.LoadLevel("Scene 1");
				}
				else if(Application.loadedLevelName == "Scene 1"){
					startLevel = 1;
					PlayerPrefs.SetInt ("startLevel", startLevel);
					Application.LoadLevel("Scene22");
				}
			}
			// adShow makes the ad show once per result screen instead of on every GUI event; the
			// More button sets it true again, so the next GUI event shows another.
			if(adShow) {
				Advertisement.Show();
				adShow = false;
			}
			if (GUI.Button (new Rect (0.26f*w,0.48f*h,0.15f*w,0.2f*h), "", btnMore)) {
				Application.OpenURL("https://play.google.com/store/search?q=obnovio");
				Debug.Log ("resume");
				adShow = true;
			}
			
			
			
			if (GUI.Button (new Rect (0.62f*w,0.48f*h,0.15f*w,0.2f*h), "", btnMenu))
			{
				Debug.Log ("menu");
				// Menu leaves through the scene named "AdShow".
				Application.LoadLevel("AdShow");
				
			}
			
			
		}
		else if(fail){
			GUI.DrawTexture(new Rect (0, 0, Screen.width, Screen.height), levelEndBox);
			
			// Restart reloads the current scene and stores that scene's own number, using the same
			// 1 to 5 numbering as Next.
			if (GUI.Button (new Rect (0.44f*w,0.48f*h,0.15f*w,0.2f*h), "", btnRestart))
			{
				Debug.Log ("restart");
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
			// The fail screen uses a different interstitial call, gated by the same adShow flag.
			if(adShow) {
				HZInterstitialAd.show("default");
				adShow = false;
			}
			
			if (GUI.Button (new Rect (0.26f*w,0.48f*h,0.15f*w,0.2f*h), "", btnMore)) {
				Application.OpenURL("https://play.google.com/store/search?q=obnovio");
				Debug.Log ("resume");
				adShow = true;
			}
			
			
			if (GUI.Button (new Rect (0.62f*w,0.48f*h,0.15f*w,0.2f*h), "", btnMenu))
			{
				Debug.Log ("menu");
				Application.LoadLevel("AdShow");
				
			}
			
		}
		
		// The pause button is drawn over every screen, including the result screens. Setting
		// timeScale to 0 stops time-scaled updates, so each exit from the pause screen first sets
		// it back to 1.
		if (GUI.Button (new Rect (0.945f*w,0.01f*h,0.05f*w,0.09f*h), "", btnPause))
			
		{
			Debug.Log ("pause");
			Time.timeScale = 0;
			
			GUIEnabled=true;
			// Here the pause button shows an AdBuddiz ad directly and clears adShow, so the
			// guarded call below does not show another in the same pause.
			AdBuddizBinding.ShowAd();
			adShow = false;
		}
		
		
		
		// The pause overlay is drawn after any result screen, so it and its buttons appear on top.
		if (GUIEnabled)
		{
			if(adShow) {
				AdBuddizBinding.ShowAd();
				adShow = false;
			}
			GUI.DrawTexture(new Rect (0, 0, Screen.width, Screen.height), paused);
			
			if (GUI.Button (new Rect (0.25f*w,0.48f*h,0.15f*w,0.2f*h), "", btnResume))
				
			{
				// Resume sets adShow again for the later ad calls and restores normal time.
				adShow = true;
				Debug.Log ("resume");
				Time.timeScale=1;
				GUIEnabled=false;
				
			}
			
			if (GUI.Button (new Rect (0.43f*w,0.48f*h,0.15f*w,0.2f*h), "", btnRestart))
				
			{
				Debug.Log ("restart");
				// timeScale is global and outlasts a scene load, so it is restored before the
				// scene is loaded.
				Time.timeScale=1;
				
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
			
			if (GUI.Button (new Rect (0.61f*w,0.48f*h,0.15f*w,0.2f*h), "", btnMenu))
				
			{
				Debug.Log ("menu");
				Time.timeScale=1;
				Application.LoadLevel("AdShow");
				
			}
		}
		
		
		// Lap notices appear only while notifyLabLabel is set: levelEnd 2 shows "lap 2" and
		// levelEnd 3 shows "Final lap".
		if(notifyLabLabel && levelEnd ==2) 
		{
			GUI.Label (new Rect(0.44f*w,0.8f*h,0.23f*w, 0.23f*h), "lap "+levelEnd.ToString(), showLap);
			
			// SetNotifyFalse first runs 10 seconds after this call and then repeats only every 1e7
			// seconds, so the label hides about 10 seconds later.
			InvokeRepeating("SetNotifyFalse",10,1e+7f);
		}
		else if(notifyLabLabel && levelEnd ==3)
		{
			GUI.Label (new Rect(0.4f*w,0.8f*h,0.23f*w, 0.23f*h), "Final lap", showLap);
			InvokeRepeating("SetNotifyFalse",10,1e+7f);
		}
		
	}
	
	/// <summary>
	/// Called by name through InvokeRepeating, so renaming it breaks that string reference.
	/// </summary>
	void SetNotifyFalse()
	{
		notifyLabLabel = false;
	}
}
