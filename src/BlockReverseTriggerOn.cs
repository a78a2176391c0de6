/*
 * Writes trig to PlayerPrefs "trig" at start, and writes 1 there once any collider enters.
 */
using UnityEngine;
using EasyRoads3D;



public class BlockReverseTriggerOn:MonoBehaviour{
	
	public int trig;
	
	void Start(){
		PlayerPrefs.SetInt ("trig", trig);
		
	}
	
	void Update(){
		
	}
	void OnTriggerEnter(Collider other){
		
	
		trig=1;
		PlayerPrefs.SetInt ("trig", trig);
		
	}
	
}
