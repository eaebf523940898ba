/*
 * Hover buttons that steer a laser while the left mouse button is held. OnMouseEnter stores the
 * button's object name in status. Update then rotates laser_main for "left" and "right", or moves
 * laser by 0.05 per frame for "up" and "down"; transf is true only while rotating.
 */
using UnityEngine;

public class LaserTransform : MonoBehaviour {
	public static bool transf;

	public float top;

	public GameObject top_obj;

	public GameObject laser_main;

	public GameObject top_button;

	public GameObject laser;

	public string status;

	void OnMouseEnter() {
		status = this.gameObject.name;
	}

	void OnMouseExit() {
		transf = false;
		status = null;
	}

	// Update is called once per frame
	void Update () {
		if (Input.GetMouseButton(0)) {
			if(status == "left") {
				transf = true;
				laser_main.transform.Rotate(-Vector3.up * Time.deltaTime * 50f);
			}
			else if(status == "right") {
				transf = true;
				laser_main.transform.Rotate(Vector3.up * Time.deltaTime * 50f);
			}
			else if(status == "up") {
				transf = false;
				if(top < 1.5f) {
					top+= 0.05f;
					laser.transform.position += new Vector3(0,0.05f,0);
				}
			}
			else if(status == "down") {
				transf = false;
				// Down reads and lowers the counter on top_button, not its own, so up and down
				// share one range only when top_button points at the up button.
				if(top_button.GetComponent<LaserTransform>().top > -2.5f) {
					top_button.GetComponent<LaserTransform>().top -= 0.05f;
					laser.transform.position -= new Vector3(0,0.05f,0);
				}
			}
		}
	}
}
