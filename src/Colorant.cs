/*
 * Start syncs color with the object's name: an empty color takes a red, yellow or blue name, and a
 * set primary color renames the object and loads its material.
 */
using UnityEngine;

public class Colorant : MonoBehaviour {

	public string color;

	// Use this for initialization
	void Start () {
		if(color == string.Empty) {
			if(this.gameObject.name == "red" || this.gameObject.name == "yellow" || this.gameObject.name == "blue") {
				color = string.Empty + this.gameObject.name;
			}
		}
		else if(color == "red" || color == "yellow" || color == "blue") {
			this.gameObject.name = color;
			this.GetComponent<Renderer>().material = Resources.Load(color) as Material; 
		}
	}
}
