/*
 * Tracks the player's race position from trigger hits and draws it over the count of objects
 * tagged "Cars". Position starts at 4. It drops by one when a collider named "1car1", "2car1" or
 * "3car1" enters, and rises again on the matching "car2" name. One flag per pair makes each pair
 * count only once until it is reversed. Hits on "Cube" count laps, and the static position is read
 * by LevelEndScript3 when it judges the last lap.
 */
using UnityEngine;
using EasyRoads3D;


public class CarPositionScript3:MonoBehaviour
{
	
	public bool car1 = false;
	public bool car2=false;
	public bool car3=false;
	int w;
	int h;
	int countlaps;
	public GUIStyle pos;
	public GUIStyle posLabel;
	GameObject[] cars;
	public static int position;
	public Texture2D carPositionBar;
	
	void Start()
	{
		car1=false;
		car2=false;
		car3=false;
		
		position = 4;
		w = Screen.width;
		h = Screen.height;
		countlaps = 1;
		
	}
	void Update()
	{
		cars = GameObject.FindGameObjectsWithTag ("Cars");
		GetComponent<GUIText>().text = cars.Length.ToString();
	}
	
	void OnTriggerEnter(Collider other)
	{
		if (other.gameObject.name == "1car1")
		{
			if(!car1)
			{
				position--;
				Debug.Log(position);
				car1=true;}
		}
		
		else
			
			if (other.gameObject.name == "1car2"&& car1)
		{
			position++;
			Debug.Log(position);
			car1=false;
		}
		if (other.gameObject.name == "2car1")
		{
			if(!car2)
			{
				position--;
				Debug.Log(position);
				car2=true;}
		}
		
		else
			
			if (other.gameObject.name == "2car2" && car2 )
		{
			position++;
			Debug.Log(position);
			car2=false;
		}
		if (other.gameObject.name == "3car1")
		{
			if(!car3)
			{
				position--;
				Debug.Log(position);
				car3=true;}
		}
		
		else
			
			if (other.gameObject.name == "3car2" && car3)
		{
			position++;
			Debug.Log(position);
			car3=false;
		}
		if(other.gameObject.name == "Cube")
		{
			countlaps++;
			Debug.Log("countlaps "+countlaps);
			// countlaps starts at 1, so the fourth value comes after three "Cube" hits.
			if(countlaps==4)
			{
				if(position==1)
				{
					Debug.Log("Level Complete");
				}
				else
				{
					Debug.Log ("GameOver");
				}
			}
			
		}
		
		
	}
	
	void OnGUI()
	{
		GUI.DrawTexture(new Rect(0.02f*w, 0.1f*h, 0.23f*w, 0.14f*h), carPositionBar);
		GUI.Label (new Rect(0.09f*w,0.06f*h,0.23f*w, 0.23f*h), "Pos ", posLabel);
		GUI.Label (new Rect(0.14f*w,0.145f*h,0.23f*w, 0.23f*h), position.ToString() +"/ "+ cars.Length.ToString(), pos);
		
	}
}
