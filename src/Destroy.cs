/*
 * Breaks a wall section when a sphere named Item of the matching colour hits it: bodies named 123
 * within 1.5 units are freed, this object is removed after 0.8 s, and a linked wall is hidden.
 */
using UnityEngine;

public class Destroy : MonoBehaviour {

	public GameObject[] parts;
	public AudioClip attack;
	private float timer;
	public bool go;
	public string color;
	public GameObject wall;

	void Start () {
	
	}

	// Update is called once per frame
	void Update () {
	}

	void OnCollisionEnter(Collision col)
	{
		if (col.gameObject.name == "Item" && col.gameObject.GetComponent<Sphere>().curColor == color)
		{
			Collider[] cols = Physics.OverlapSphere(transform.position, 1.5f);
			for (int i = 0; i < cols.Length; i++)
			{
				if (cols[i].name == "123")
				{
					// Clearing every constraint hands those pieces to physics so they fall.
					cols[i].gameObject.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.None;
					Destroy(this.gameObject, 0.8f);
				}
			}
			if (wall != null && wall.active)
				wall.active = false;
		}
	}
}
