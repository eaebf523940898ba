/*
 * Start syncs color with the object's name for six colors, the three primaries plus orange, purple
 * and green. An empty color copies a matching name, and a set color renames the object and loads
 * the material named color plus "_door".
 */
using UnityEngine;

public class Door : MonoBehaviour {
	public string color;

	// Use this for initialization
	void Start () {
		if(color == string.Empty) {
			if(this.gameObject.name == "red" || 
			this.gameObject.name == "yellow" || 
			this.gameObject.name == "blue" || 
			this.gameObject.name == "orange" || 
			this.gameObject.name == "purple" || this.gameObject.name == "green") {
				color = string.Empty + this.gameObject.name;
			}
		}
		else if(color == "red" || color == "yellow" || color == "blue" || color == "orange" || color == "purple" || color == "green") {
			this.gameObject.name = color;
			// For example, color "green" loads the resource "green_door".
			this.GetComponent<Renderer>().material = Resources.Load(color + "_door") as Material; 
		}
	}
}
