/*
 * Handles falls. On the object named "diediedie", any item or the player reloads the current
 * level. On other objects, the player is moved to savePosition[0] with dragging turned off. An
 * item entering sets loading, so the next Update restores every tracked item. objects[0] is the
 * player, and each objects[i] is paired with savePosition[i].
 */
using UnityEngine;

public class WaterDie : MonoBehaviour {

	public bool loading;

	public GameObject[] places;

	public GameObject[] objects;

	public GameObject[] savePosition;



	void OnTriggerEnter(Collider col){
		if (name == "diediedie") {
			if(col.gameObject.name == "Item" || col.gameObject.name == "FPSController"){
				Application.LoadLevel(Application.loadedLevel);
			}
		}else{
			if(col.gameObject.name == "FPSController"){
				
				// Clears drag on the DragRigidbodies under the player's "FirstPersonCharacter"
				// child before the player is moved.
				objects[0].transform.FindChild("FirstPersonCharacter").GetComponent<DragRigidbodies>().drag = false;
				objects[0].transform.position = savePosition[0].transform.position;
			}
			if(col.gameObject.name == "Item"){
				objects[0].transform.FindChild("FirstPersonCharacter").GetComponent<DragRigidbodies>().drag = false;
				loading = true;
			}

			
		}
	}

	void Update () {

		if (loading)
		{
			loading = false;
			
			// Index 0 is skipped because it is the player; each item gets its saved pose back, is
			// reactivated, and is stripped of color and constraints.
			for(int i = 1; i < objects.Length; i++){
				objects[i].transform.position = savePosition[i].transform.position;
				objects[i].transform.rotation = savePosition[i].transform.rotation;
				objects[i].SetActive(false);
				objects[i].SetActive(true);
				
				objects[i].GetComponent<Rigidbody>().isKinematic = true;
				objects[i].GetComponent<Rigidbody>().isKinematic = false;
				
				objects[i].GetComponent<Sphere>().stay = false;
				objects[i].GetComponent<Sphere>().platform = false;
				
				objects[i].GetComponent<Rigidbody>().constraints = RigidbodyConstraints.None;
				
				objects[i].GetComponent<Renderer>().material = Resources.Load("Wall") as Material;
				objects[i].GetComponent<Sphere>().curColor = string.Empty;
				objects[i].GetComponent<Sphere>().color1 = string.Empty;
				objects[i].GetComponent<Sphere>().color2 = string.Empty;
				objects[i].GetComponent<Sphere>().mainColor = false;
			}
			if(places.Length != 0){
				// Like objects, places starts at index 1; each place is marked free and its obj is
				// cleared.
				for(int j = 1; j < places.Length; j++){
					places[j].GetComponent<Place>().busy = false;
					places[j].GetComponent<Place>().obj = null;
				}
			}
		}
	}
}
