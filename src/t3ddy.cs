/*
 * Makes the object appear only on the first run: Awake sets the "teddy" PlayerPrefs key to 1 the
 * first time, and destroys the object when the key is already 1. The object is also destroyed when
 * the player touches it or when F9 or F12 is pressed.
 */
using UnityEngine;

public class t3ddy : MonoBehaviour {

	// Use this for initialization
	void Awake () {
		if(PlayerPrefs.GetInt ("teddy") == 0){
			PlayerPrefs.SetInt ("teddy", 1);
		}else if(PlayerPrefs.GetInt ("teddy") == 1){
			Destroy(gameObject);
		}
	}

	void OnTriggerEnter(Collider col){
		if (col.gameObject.name == "FPSController") {
			Destroy(gameObject);
		}
	}

	void Update () {
		if(Input.GetKeyDown(KeyCode.F9) || Input.GetKeyDown(KeyCode.F12)){
			Destroy(gameObject);
		}
	}
}
