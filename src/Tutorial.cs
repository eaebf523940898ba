/*
 * Shows a tutorial panel once, when the object named "FPSController" enters the trigger. The
 * PlayerPrefs key tut_number is set to 1 so that later entries are ignored. The "tut" animation
 * then plays, and the first input/description texts are filled, plus the second pair when twoTut
 * is set.
 */
using UnityEngine;
using UnityEngine.UI;

public class Tutorial : MonoBehaviour {
	public string tut_number;
	public bool twoTut;
	private bool on;
	private float timer;
	
	public GameObject[] input_Obj;
	public GameObject[] descr_Obj;
	
	
	public GameObject main2;
	
	
	public string[] input_Text;
	public string[] descr_Text;
	
	public KeyCode[] thisKeyCode;
	
	// Use this for initialization
	void Start () {
		Debug.Log (PlayerPrefs.GetInt (tut_number));
	}
	
	void OnTriggerEnter(Collider col){
		// GetInt returns 0 for a key that does not exist, so the panel shows on the first visit.
		if (col.gameObject.name == "FPSController" && PlayerPrefs.GetInt (tut_number) == 0) {
			
			PlayerPrefs.SetInt(tut_number, 1);
			on = true;
			GetComponent<Animation>().Play("tut");
			input_Obj[0].GetComponent<Text>().text = "" + input_Text[0];
			descr_Obj[0].GetComponent<Text>().text = "" + descr_Text[0];
			
			if(twoTut){
				main2.SetActive(true);
				input_Obj[1].GetComponent<Text>().text = "" + input_Text[1];
				descr_Obj[1].GetComponent<Text>().text = "" + descr_Text[1];
			}
		}
	}
	
	// Update is called once per frame
	void Update () {
		// on is cleared after 10 seconds or when either of the first two key codes is pressed, so
		// thisKeyCode needs at least two entries.
		if (on) {
			timer += Time.deltaTime;
			if(timer > 10){
				on = false;
				timer = 0;
			}
			if(Input.GetKeyDown(thisKeyCode[0]) || Input.GetKeyDown(thisKeyCode[1])){
				on = false;
				timer = 0;
			}
		}
	}
}
