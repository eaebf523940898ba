/*
 * Moves the object toward down while the mouse is over it and toward up otherwise, easing by
 * deltaTime × 5.5 each frame. Each hover change sets timer to -0.3, which delays the movement by
 * about 0.3 seconds.
 */
using UnityEngine;

public class level7 : MonoBehaviour {

	private bool lookat;
	public float timer;
	public GameObject up;
	public GameObject down;
	
	// Update is called once per frame
	void Update () {
		// timer only counts up while it is at or below zero, so it stops at a small positive
		// value.
		if (timer <= 0) {
			timer += Time.deltaTime;
		}

		if(lookat && timer >= 0){
			transform.position = Vector3.Lerp(transform.position, down.gameObject.transform.position, Time.deltaTime * 5.5f);
		}else if(!lookat && timer >= 0){
			transform.position = Vector3.Lerp(transform.position, up.gameObject.transform.position, Time.deltaTime * 5.5f);
		}
	}
	
	void OnMouseEnter()
	{
		timer = -0.3f;
		lookat = true;
	}
	
	void OnMouseExit()
	{
		timer = -0.3f;
		lookat = false;
	}
}
