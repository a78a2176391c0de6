/*
 * Runs the end of a lap race. A trigger collider counts laps for the car whose collider is named
 * "Car_Body_LOD11", removes a car after set counts of other crossings, and decides win or loss
 * once that car has finished its third lap. The lap number is kept in the "levelEnd" PlayerPrefs
 * key: Start resets it, OnTriggerEnter increments it, and OnGUI reads it back on every pass. The
 * complete and fail flags set by the trigger switch OnGUI to a result screen. That screen shows
 * one ad, saves the unlock flag that MainMenu reads, and loads the next or the same scene with a
 * matching "startLevel" value.
 */
using UnityEngine;
using UnityEngine.Advertisements;



public class LevelEndScript : MonoBehaviour {
		public GUIStyle lapCounter;
		public GUIStyle showLap;
		public GUIStyle btnMenu; 
		public GUIStyle btnRestart;
		public GUIStyle btnMore;
		public GUIStyle btnNext;
		public GUIStyle lapsLabel;
		public GUIStyle noOfCars;
		/// <summary>
		/// Scene index saved under "startLevel" before a scene loads: Scene22, Scene5, Scene4,
		/// Scene3 and "Scene 1" map to 1 through 5, in that order.
		/// </summary>
		public int startLevel;
		/// <summary>
		/// Screen size is cached in Start, and every Rect in OnGUI is a fraction of it. On
		/// 1280x720, for example, the Next button at 0.44w, 0.48h is 192x144 pixels placed at
		/// (563.2, 345.6).
		/// </summary>
		public int w;
		public int h;
		/// <summary>
		/// These level fields are set to 1 and saved under keys of the same name when a race is
		/// won; MainMenu unlocks a level button only when its key reads 1.
		/// </summary>
		public int level2;
		public int level3;
		public int level4;
		public int level5;
		/// <summary>
		/// Counts crossings by "Car_Body_LOD0" and by the player collider. Reaching 3 in the first
		/// stage, or 2 in the second, lets the next qualifying collider destroy its car, and the
		/// count then resets to 0.
		/// </summary>
		private int carCounter;
		/// <summary>
		/// firstLap and secondLap mark the two removal stages. Start enables the first, the first
		/// removal moves on to the second, and the second removal clears both so no more cars are
		/// removed.
		/// </summary>
		public bool firstLap;
		public bool secondLap;
		public bool thirdlap;
		public Texture2D levelCompBox;
		public Texture2D levelEndBox;
		public Texture2D lapCountBar;
		public bool complete;
		public bool fail;
		public bool notifyLabLabel;
		/// <summary>
		/// Lets OnGUI show an ad only once per result screen, because OnGUI runs many times while
		/// that screen stays up.
		/// </summary>
		public bool adShow;
    	public GameObject admobInt;
	
		void Awake() {
        // The second argument turns Unity Ads test mode off.
        Advertisement.Initialize("YOUR_UNITY_ADS_GAME_ID", false);
}
		/// <summary>
		/// Starts at 1 for lap 1 of 3; a value of 4 means the final lap is over.
		/// </summary>
		private int levelEnd=1;
	
	// Use this for initialization
	void Start () {
		GoogleMobileAdsDemoScript.HideBanner();
		w = Screen.width;
		h =Screen.height;
		firstLap=true;
		secondLap=false;
		complete = false;
		fail = false;
		adShow = true;
		// The lap count is read back from "levelEnd", so each race starts it at 1.
		PlayerPrefs.SetInt("levelEnd", levelEnd);
		btnRestart.normal.background = Resources.Load("restart") as Texture2D;
		btnMenu.normal.background = Resources.Load("menu") as Texture2D;
		btnMore.normal.background = Resources.Load("more") as Texture2D;
		btnNext.normal.background = Resources.Load("next") as Texture2D;
	
	}
	
	// Update is called once per frame
	void Update () {
		// OnGUI refreshes this field from PlayerPrefs, so the text follows the saved lap count.
		GetComponent<GUIText>().text = levelEnd.ToString();
		

	}
	
	void OnTriggerEnter(Collider other) {
	
	// Colliders with any of the listed names never cause a removal. Destroy takes effect at the
	// end of the frame, so the lap check further down still sees this object's name.
	if(carCounter == 3 && other.gameObject.name != "Car_Body_LOD1" && firstLap && other.gameObject.name != "coll" && other.gameObject.name != "BackCollider" && other.gameObject.name != "1car1" && other.gameObject.name != "1car2" && other.gameObject.name != "2car1" && other.gameObject.name != "2car2" && other.gameObject.name != "3car1" && other.gameObject.name != "3car2") 
	{
		// Removes the whole car through its root object, not just the collider that entered.
		Destroy(other.transform.root.gameObject);
		Debug.Log("Destroyed object is " + other.transform.root + carCounter);
		if(other.gameObject.name == "Car_Body_LOD11") 
		{
		Debug.Log("Game over");
		fail = true;
		}
		carCounter=0;
		firstLap=false;
		secondLap=true;
		
	}
	else if(carCounter == 2 && other.gameObject.name != "Car_Body_LOD1" && secondLap && other.gameObject.name != "coll" && other.gameObject.name != "BackCollider" && other.gameObject.name != "1car1" && other.gameObject.name != "1car2" && other.gameObject.name != "2car1" && other.gameObject.name != "2car2" && other.gameObject.name != "3car1" && other.gameObject.name != "3car2")
	{
		Destroy(other.transform.root.gameObject);
		Debug.Log("Destroyed object is " + other.transform.root + carCounter);
		if(other.gameObject.name == "Car_Body_LOD11") 
		{
		Debug.Log("Game over");
		fail = true;
		}
		carCounter=0;
		firstLap=false;
		secondLap=false;
		
	}

	// Each pass of the player collider adds a lap, taking 1 to 2, then 3, then 4, and also adds to
	// carCounter.
	if(other.gameObject.name == "Car_Body_LOD11")
	{	
		levelEnd =PlayerPrefs.GetInt("levelEnd");
		levelEnd++;
		notifyLabLabel = true;
		Debug.Log(levelEnd);
		PlayerPrefs.SetInt("levelEnd",levelEnd);
		carCounter=carCounter+1;
	}	
	else if(levelEnd == 4)
	{
	Debug.Log("YES1");
	var location = CarPositionScript3.position;
	if(other.gameObject.name == "coll" || other.gameObject.name == "BackCollider") 
	{
	Debug.Log("YES2");
	if(location == 1)
		{
		Debug.Log("level End");
		complete = true;
		// Winning a scene unlocks the next level in menu order: Scene22 unlocks level2, Scene5
		// unlocks level3, Scene4 unlocks level4 and Scene3 unlocks level5.
		if(Application.loadedLevelName == "Scene22")
			{
			level2 = 1;
			PlayerPrefs.SetInt("level2",level2);
			}
		else if(Application.loadedLevelName =="Scene5")
			{
			level3 = 1;
			PlayerPrefs.SetInt("level3",level3);
			}
		else if(Application.loadedLevelName =="Scene4")
			{
			level4 = 1;
			PlayerPrefs.SetInt("level4",level4);
			}
		else if(Application.loadedLevelName =="Scene3")
			{
			level5 = 1;
 			PlayerPrefs.SetInt("level5",level5);
			}
		}
	else
		{
		Debug.Log("Game over");
		fail = true;
		}
	
	}
	}
	else if(other.gameObject.name == "Car_Body_LOD0")
	{	
	carCounter=carCounter+1;
	Debug.Log("car counter" + carCounter);
	}
	}
	
	
	void OnGUI()
	{
		
GUI.DrawTexture(new Rect(0.75f*w,0.10f*h,0.23f*w ,0.14f*h), lapCountBar);
levelEnd =PlayerPrefs.GetInt("levelEnd");	
GUI.Label(new Rect(0.8f*w,0.06f*h,0.23f*w ,0.23f*h),"Laps", lapsLabel);
	// At 4 the race is over, so the "n/ 3" counter is hidden.
	if(levelEnd != 4)
	{
GUI.Label(new Rect(0.8f*w,0.145f*h,0.23f*w ,0.23f*h), levelEnd + "/ 3 " , lapCounter);
	}
	
	if(complete == true)
		{
			if(adShow)
			{
			Advertisement.Show(null, null);
			adShow = false;
			}
		GUI.DrawTexture(new Rect(0,0,Screen.width,Screen.height), levelCompBox);
			// Next follows the chain Scene22, Scene5, Scene4, Scene3, "Scene 1" and back to
			// Scene22, saving the target scene's index as startLevel.
			if(GUI.Button(new Rect(0.44f*w,0.48f*h, 0.15f*w ,0.2f*h), " ",btnNext))
			{
			 if(Application.loadedLevelName == "Scene22")
				{
				startLevel = 2;
				PlayerPrefs.SetInt("startLevel",startLevel);
				Application.LoadLevel("Scene5");
				}
			 else if(Application.loadedLevelName == "Scene5")
				{
				startLevel = 3;
				PlayerPrefs.SetInt("startLevel",startLevel);
				Application.LoadLevel("Scene4");
				}
			else if(Application.loadedLevelName == "Scene4")
				{
				startLevel = 4;
				PlayerPrefs.SetInt("startLevel",startLevel);
				Application.LoadLevel("Scene3");
				}
			else if(Application.loadedLevelName == "Scene3")
				{
				startLevel = 5;
				PlayerPrefs.SetInt("startLevel",startLevel);
				Application.LoadLevel("Scene 1");
				}
			else if(Application.loadedLevelName == "Scene 1")
				{
				startLevel = 1;
				PlayerPrefs.SetInt("startLevel",startLevel);
				Application.LoadLevel("Scene22");
				}
			}
			
			if(GUI.Button(new Rect(0.26f*w,0.48f*h, 0.15f*w ,0.2f*h)," ",btnMore)) 
			{
			Application.OpenURL ("https://play.google.com/store/search?q=obnovio");
			Debug.Log("resume");
			// Re-arms the ad, so it shows again on the next OnGUI pass while the result screen is
			// still up.
			adShow =true;
			}
			
			if(GUI.Button(new Rect(0.62f*w,0.48f*h, 0.15f*w ,0.2f*h), " ",btnMenu))
			{ 
			Debug.Log("menu");
			Application.LoadLevel("AdShow");
			}	

		}
		
	else if (fail == true)
		{
		if(adShow)
			{
			// The failure screen uses HZInterstitialAd in place of Unity Ads, under the same
			// once-only flag.
			HZInterstitialAd.show("default");
			adShow = false;
			}
		GUI.DrawTexture(new Rect(0,0,Screen.width,Screen.height), levelEndBox);
		
			// Restart reloads the current scene with that scene's own index; Scene4, for example,
			// stores 3.
			if(GUI.Button(new Rect(0.44f*w,0.48f*h, 0.15f*w ,0.2f*h), " ",btnRestart))
			{
			 Debug.Log("restart");
			 if(Application.loadedLevelName == "Scene22")
				{
				startLevel = 1;
				PlayerPrefs.SetInt("startLevel",startLevel);
				Application.LoadLevel("Scene22");
				}
			 else if(Application.loadedLevelName == "Scene5")
				{
				startLevel = 2;
				PlayerPrefs.SetInt("startLevel",startLevel);
				Application.LoadLevel("Scene5");
				}
			else if(Application.loadedLevelName == "Scene4")
				{
				startLevel = 3;
				PlayerPrefs.SetInt("startLevel",startLevel);
				Application.LoadLevel("Scene4");
				}
			else if(Application.loadedLevelName == "Scene3")
				{
				startLevel = 4;
				PlayerPrefs.SetInt("startLevel",startLevel);
				Application.LoadLevel("Scene3");
				}
			else if(Application.loadedLevelName == "Scene 1")
				{
				startLevel = 5;
				PlayerPrefs.SetInt("startLevel",startLevel);
				Application.LoadLevel("Scene 1");
				}
			}
			
			if(GUI.Button(new Rect(0.26f*w,0.48f*h, 0.15f*w ,0.2f*h), " ",btnMore) )
			{ 
			Application.OpenURL ("https://play.google.com/store/search?q=obnovio");
			Debug.Log("resume");
			adShow =true;
			}
			
			if(GUI.Button(new Rect(0.62f*w,0.48f*h, 0.15f*w ,0.2f*h), " ",btnMenu)) 
			{ 
			Debug.Log("menu");
			Application.LoadLevel("AdShow");
			}
				
		}
	// Lap banners show only after a lap increment sets notifyLabLabel: "lap 2" at 2 and "Final
	// lap" at 3.
	if(notifyLabLabel && levelEnd == 2)
		{
	GUI.Label(new Rect(0.44f*w,0.8f*h,0.23f*w ,0.23f*h), "lap " + levelEnd , showLap);
	// SetNotifyFalse first runs 10 seconds later, and the very long repeat interval keeps it from
	// repeating within a race.
	InvokeRepeating("SetNotifyFalse",10.0f,10000000f);
		}
	else if(notifyLabLabel && levelEnd == 3)
		{
	GUI.Label(new Rect(0.4f*w,0.8f*h,0.23f*w ,0.23f*h), "Final lap" , showLap);
	InvokeRepeating("SetNotifyFalse",10.0f,10000000f);
		}
	}

	/// <summary>
	/// Hides the lap banner; it is reached only through InvokeRepeating.
	/// </summary>
	void SetNotifyFalse ()
	{
	notifyLabLabel = false;
	}
}
