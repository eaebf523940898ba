/*
 * Tracks an item's color and keeps its material in step with it. Touching objects tagged "Color"
 * sets a first primary color, records a second one, replaces a mixed color, or clears everything
 * for "white". Touching a "Door" whose name differs from the current color resets the item to the
 * "Wall" material. Each frame, Update mixes the color1/color2 pair into purple, green or orange,
 * and it sets collision between the player and the item from platform. TimeAction, prodoor and
 * WaterDie read and write curColor, color1, color2 and mainColor directly. Color names double as
 * material names loaded from Resources.
 */
using UnityEngine;

public class Sphere : MonoBehaviour {

	public float timer;

	public string item_type;

	public bool stay;
	public bool platform;
	public GameObject player;

	//colors
	public bool mainColor;
	public string color1;
	public string color2;
	public string curColor;
	//colors

	// Use this for initialization
	void Start () {
		// TimeAction, prodoor, WaterDie and Teleporter find items by this exact name.
		name = "Item";
		if (player == null) {
			player = GameObject.Find ("FPSController");
		}
	}

	void OnTriggerEnter(Collider col){
		

		if (col.gameObject.tag == "Color") {
			// A mixed color is replaced outright, and clearing mainColor makes the next block
			// treat the touched color as a fresh first color; e.g. curColor "green" touching "red"
			// ends with curColor "red", color1 "red", mainColor true.
			if(GetComponent<Sphere>().curColor == "purple" || GetComponent<Sphere>().curColor == "orange" || GetComponent<Sphere>().curColor == "green"){
				curColor = col.gameObject.name;
				color1 = string.Empty;
				color2 = string.Empty;
				mainColor = false;
				GetComponent<Renderer> ().material = Resources.Load (curColor) as Material;
			}
		}


		if(col.gameObject.tag == "Color" && !mainColor){
			mainColor = true;
			curColor = col.gameObject.name;
			GetComponent<Renderer> ().material = Resources.Load (col.gameObject.name) as Material;
			color1 = col.gameObject.name;
		}else if(col.gameObject.tag == "Door" && col.gameObject.name != curColor){
			GetComponent<Renderer> ().material = Resources.Load ("Wall") as Material;
			curColor = string.Empty;
			color1 = string.Empty;
			color2 = string.Empty;
			mainColor = false;
		}


		// In the same contact that sets color1, this block cannot fire because color1 already
		// equals the name, so color2 is only set by a later, different color; e.g. color1 "red"
		// then touching "blue" sets color2 "blue".
		if(col.gameObject.tag == "Color" && color1 != col.gameObject.name && mainColor){
			curColor = col.gameObject.name;
			color2 = col.gameObject.name;
		}


		// White runs last, so it overrides whatever the earlier blocks set during the same
		// contact.
		if(col.gameObject.tag == "Color" && col.gameObject.name == "white"){
			curColor = string.Empty;
			color1 = string.Empty;
			color2 = string.Empty;
			mainColor = false;
			GetComponent<Renderer>().material = Resources.Load("Wall") as Material;
		}


	}

	// Update is called once per frame
	void Update () {

		// Each pair is accepted in either order; a pair matching none of the three mixes stays in
		// color1/color2, with curColor holding the second color.
		if((color1 == "red" && color2 == "blue") || (color1 == "blue" && color2 == "red")){
			GetComponent<Renderer> ().material = Resources.Load ("purple") as Material;
			mainColor = false;
			color1 = string.Empty;
			color2 = string.Empty;
			curColor = "purple";
		}

		if((color1 == "yellow" && color2 == "blue") || (color1 == "blue" && color2 == "yellow")){
			GetComponent<Renderer> ().material = Resources.Load ("green") as Material;
			mainColor = false;
			color1 = string.Empty;
			color2 = string.Empty;
			curColor = "green";
		}

		if((color1 == "yellow" && color2 == "red") || (color1 == "red" && color2 == "yellow")){
			GetComponent<Renderer> ().material = Resources.Load ("orange") as Material;
			mainColor = false;
			color1 = string.Empty;
			color2 = string.Empty;
			curColor = "orange";
		}

		// Without platform the player passes through the item; with platform collision is turned
		// back on. This is reapplied every frame while the player is active.
		if (player.activeInHierarchy) {
			if (!platform) {
				Physics.IgnoreCollision (player.GetComponent<Collider> (), GetComponent<Collider> ());
			} else if (platform) {
				Physics.IgnoreCollision (player.GetComponent<Collider> (), GetComponent<Collider> (), false);
			}
		}
	}

}
