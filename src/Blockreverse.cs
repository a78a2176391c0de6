/*
 * Each frame, reads PlayerPrefs "trig"; once it is 1, makes this collider a trigger.
 */
using UnityEngine;
using EasyRoads3D;


public class Blockreverse:MonoBehaviour{

	public int trig;

	void Start(){

	}

	void Update(){
		trig = PlayerPrefs.GetInt ("trig");

		if (trig == 1)
		{
			collider.isTrigger = true;
		}

	}



}
