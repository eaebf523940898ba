using UnityEngine;

public class Level16Script : MonoBehaviour {
	
	// Use this for initialization
	void Start ()
	{
	
	}
	
	// Update is called once per frame
	void Update () {
		// Spins about local forward at 40 degrees per second, independent of frame rate.
		transform.Rotate(Vector3.forward * Time.deltaTime * 40);
	}
}
