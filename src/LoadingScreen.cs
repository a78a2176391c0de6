/*
 * Draws a full-screen loading texture and, each frame, loads the scene chosen by PlayerPrefs
 * "startLevel" once it is fully streamed. The numbers 1 to 5 map to Scene22, Scene5, Scene4,
 * Scene3 and "Scene 1".
 */
using UnityEngine;
using EasyRoads3D;
public class LoadingScreen:MonoBehaviour{
	public Texture loading;	
	public int w;
	public int h;
	
	void Start(){
		w = Screen.width;
		h = Screen.height;
	}
	void Update(){
		int begin = PlayerPrefs.GetInt ("startLevel");
		// Any other value, including 0 for an unset key, keeps this screen up.
		if (begin == 1) {
			if (Application.GetStreamProgressForLevel("Scene22") == 1f){
				Application.LoadLevel("Scene22");
			}
		} else if (begin == 2) {
			if (Application.GetStreamProgressForLevel("Scene5") == 1f){
				Application.LoadLevel("Scene5");
			}
		} else if (begin == 3) {
			if (Application.GetStreamProgressForLevel("Scene4") == 1f){
				Application.LoadLevel("Scene4");
			}
		} else if (begin == 4) {
			if (Application.GetStreamProgressForLevel("Scene3") == 1f){
				Application.LoadLevel("Scene3");
			}
		} else if (begin == 5) {
			if (Application.GetStreamProgressForLevel("Scene 1") == 1f){
				Application.LoadLevel("Scene 1");
			}
		}
	}
	
	void OnGUI(){
		GUI.DrawTexture(new Rect (0, 0, Screen.width, Screen.height), loading);
	}
}
