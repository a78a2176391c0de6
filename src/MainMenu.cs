/*
 * Shows the title menu and the level picker, plus sound, help and quit overlays chosen by the
 * mainMenu, GUILevels, help and quit flags. Start loads the button textures and applies the saved
 * "sound" setting, where 1 means muted. Update reapplies that setting every frame and maps Escape
 * to closing help or opening the quit dialog. OnGUI draws each flagged panel in turn, so the quit
 * and help panels cover anything drawn before them in the same pass. Levels 2 to 5 unlock when
 * their "level2" to "level5" keys read 1, and choosing a level saves its index under "startLevel"
 * before loading its scene.
 */
using UnityEngine;

public class MainMenu : MonoBehaviour
{
	// Buttons
	public GUIStyle btnHelp;
	public GUIStyle btnMore;
	public GUIStyle btnSoundOn;
	public GUIStyle btnSoundOff;
	public GUIStyle btnPlay;
	
	// Textures
	public Texture background;
	public Texture levels;
	public Texture helpScreen;
	public Texture quitScreen;
	
	/// <summary>
	/// Panel flags; more than one can be true at once, and OnGUI draws every panel whose flag is
	/// true.
	/// </summary>
	private bool GUILevels;
	private bool quit;
	private bool help;
	/// <summary>
	/// Saved sound setting: 1 mutes through AudioListener.pause and any other value leaves audio
	/// on. A missing key reads as 0, so audio starts on.
	/// </summary>
	public int sound;
	public int startLevel;
	
	public GUIStyle btnLevel1;
	public GUIStyle btnLevel2;
	public GUIStyle btnLock1;
	public GUIStyle btnLevel3;
	public GUIStyle btnLevel4;
	public GUIStyle btnLevel5;
	public GUIStyle btnBack;
	public GUIStyle btnYes;
	public GUIStyle btnNo;
	
	// Other
	private bool mainMenu = true;
	/// <summary>
	/// Screen size cached in Start; every layout Rect is a fraction of it.
	/// </summary>
	public int w;
	public int h;
	
	void Start()
	{
	w = Screen.width;
	h = Screen.height;		
	
	btnLevel1.normal.background = Resources.Load("1")  as Texture2D;	
	btnLevel2.normal.background = Resources.Load("2")  as Texture2D;	
	btnLock1.normal.background = Resources.Load("lock")  as Texture2D;	
	btnLevel3.normal.background = Resources.Load("3")  as Texture2D;
	btnLevel4.normal.background = Resources.Load("4")  as Texture2D;
	btnLevel5.normal.background = Resources.Load("5")  as Texture2D;
	btnBack.normal.background = Resources.Load("back") as Texture2D;	
	btnNo.normal.background = Resources.Load("no") as Texture2D;	
	btnYes.normal.background = Resources.Load("yes3") as Texture2D;	
	btnMore.normal.background = Resources.Load("more 1") as Texture2D;	
	btnSoundOn.normal.background = Resources.Load("sound_on") as Texture2D;
	btnSoundOff.normal.background = Resources.Load("sound_off") as Texture2D;
	btnHelp.normal.background = Resources.Load("help") as Texture2D;
	btnPlay.normal.background = Resources.Load("play") as Texture2D;
	sound = PlayerPrefs.GetInt("sound");
	
		if(sound == 1)
		{
		AudioListener.pause = true;
		}
		else
		{
		AudioListener.pause = false;
		}

	}

	void Update()
	{
		
		// Reapplied every frame, so by the next Update AudioListener.pause matches sound again,
		// whatever changed it in between.
		if(1==sound)
		{
		AudioListener.pause = true;
		
		}
		else
		{
		AudioListener.pause = false;
		}
	
		// Escape leaves help and returns to the main menu; from any other state it opens the quit
		// dialog.
		if(Input.GetKeyDown(KeyCode.Escape))
		{
			if(help == true)
			{
			help = false;
			mainMenu = true;
			}
			else
			{
			quit = true;
			}
		}
	}
 
    void OnGUI() 
    {
		GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), background);
	if(mainMenu)
	{    
		if (GUI.Button(new Rect(0.685f*w,0.68f*h, 0.2f*w ,0.14f*h)," ", btnHelp)) 
		{
		help = true;
		mainMenu = false;
		}
		
		// The button reflects the current state: when muted it shows the Off button, and pressing
		// it unmutes and saves 0. The other branch does the reverse and saves 1.
		if(sound == 1)
		{
			if (GUI.Button(new Rect(0.685f*w,0.4f*h, 0.2f*w ,0.14f*h)," ", btnSoundOff)) 
			{
			AudioListener.pause = false;
			sound = 0;
			PlayerPrefs.SetInt("sound",sound);
			}
		}
		
		else
		{
			if (GUI.Button(new Rect(0.685f*w,0.4f*h, 0.2f*w ,0.14f*h)," ", btnSoundOn)) 
			{
    		AudioListener.pause = true;
			sound = 1;
			PlayerPrefs.SetInt("sound",sound);
			}
		}
			
		if (GUI.Button(new Rect(0.685f*w,0.54f*h, 0.2f*w ,0.14f*h)," ", btnMore)) 
		{
		Debug.Log("more");
		Application.OpenURL ("https://play.google.com/store/search?q=obnovio");
		}
		
		
		if (GUI.Button(new Rect(0.066f*w,0.07f*h, 0.2f*w ,0.3f*h)," ", btnPlay)) 
		{
		Debug.Log("play");
		GUILevels = true;
		mainMenu = false;
		}
	}
	
		if(GUILevels == true)
		{
		GUI.backgroundColor = Color.white;
		GUI.DrawTexture(new Rect(0,0,Screen.width,Screen.height), levels);
			
			// Level 1 is always open; it loads Scene22 with startLevel 1.
			if(GUI.Button(new Rect(0.32f*w,0.34f*h, 0.18f*w ,0.2f*h), " ",btnLevel1))
			{
	     	Debug.Log("level1");
			startLevel = 1;
			PlayerPrefs.SetInt("startLevel",startLevel);
			Application.LoadLevel("Scene22"); 
			}
			
			// An unset key reads as 0, so level 2 stays locked until a win in Scene22 saves 1
			// through LevelEndScript.
			int level2 = PlayerPrefs.GetInt("level2");
			if (level2==1) 
			{
				if(GUI.Button(new Rect(0.53f*w, 0.34f*h , 0.18f*w ,0.2f*h)," ",btnLevel2))
				{
				Debug.Log("level2");
				startLevel = 2;
				PlayerPrefs.SetInt("startLevel",startLevel);
				Application.LoadLevel("Scene5");
				}
			}
			else 
			{
				// A locked level draws the lock style in the same spot, and pressing it only
				// writes a log message.
				if(GUI.Button(new Rect(0.53f*w, 0.34f*h , 0.18f*w ,0.2f*h)," ",btnLock1))
            	{ 
				Debug.Log("level2Lock");
				}
			}
			
			int level3 = PlayerPrefs.GetInt("level3");
			if (level3==1) 
			{
				if(GUI.Button(new Rect(0.75f*w, 0.34f*h , 0.18f*w ,0.2f*h)," ", btnLevel3))
				{
				Debug.Log("level3");
				startLevel = 3;
				PlayerPrefs.SetInt("startLevel",startLevel);
				Application.LoadLevel("Scene4");
             	}
			}
			else 
			{
				if(GUI.Button(new Rect(0.75f*w, 0.34f*h , 0.18f*w ,0.2f*h)," ",btnLock1))
				{ 
				Debug.Log("level3Lock");
				}
			}
			
			int level4 = PlayerPrefs.GetInt("level4");
			if ( level4 == 1) 
			{
				if(GUI.Button(new Rect(0.43f*w, 0.59f*h , 0.18f*w ,0.2f*h)," ", btnLevel4))
				{
				Debug.Log("level4");
				startLevel = 4;
				PlayerPrefs.SetInt("startLevel",startLevel);
				Application.LoadLevel("Scene3");
				}
			}
			else 
			{
				if(GUI.Button(new Rect(0.43f*w, 0.59f*h , 0.18f*w ,0.2f*h)," ",btnLock1))
				{ 
				Debug.Log("level4Lock");
				}
			}

			int level5 = PlayerPrefs.GetInt("level5");
			if ( level5 == 1) 
			{
				if(GUI.Button(new Rect(0.65f*w, 0.59f*h , 0.18f*w ,0.2f*h)," ", btnLevel5))
				{
				Debug.Log("level5");
				startLevel = 5;
				PlayerPrefs.SetInt("startLevel",startLevel);
				Application.LoadLevel("Scene 1");
				}
			}
			else 
			{
				if(GUI.Button(new Rect(0.65f*w, 0.59f*h , 0.18f*w ,0.2f*h)," ",btnLock1))
				{ 
				Debug.Log("level5Lock");
				}
			}
			
			// Back loads the "GUI" scene instead of clearing GUILevels.
			if(GUI.Button(new Rect(0,0.83f*h , 0.14f*w ,0.1f*w)," ",btnBack))
			{ 
				Debug.Log("back");
				Application.LoadLevel("GUI");
			}	
			
     	}
		
		// Opening quit clears mainMenu and GUILevels, so pressing No brings back only the main
		// menu.
		if(quit == true)
		{
		GUI.backgroundColor = Color.white;
		mainMenu = false;
		GUILevels = false;
		GUI.DrawTexture(new Rect(0,0,Screen.width,Screen.height), quitScreen);
		
		if(GUI.Button(new Rect(0.43f*w,0.4f*h, 0.2f*w ,0.3f*h)," ", btnYes))
		Application.Quit();
		
		if(GUI.Button(new Rect(0.69f*w,0.4f*h, 0.2f*w ,0.3f*h)," ", btnNo))
		{
		quit = false;
		mainMenu = true;
		}
		}
		
		// Help has no close button on screen; only Escape, handled in Update, leaves it.
		if(help == true)
		{	
		GUI.DrawTexture(new Rect(0,0,Screen.width,Screen.height), helpScreen);
		mainMenu = false;
		}
    }
}
