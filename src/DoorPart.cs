/*
 * Counts spheres named Item into the static DoorMain.num as they enter this door piece. A matching
 * colour counts when the piece is enabled, and a non-matching sphere counts only when the total is
 * exactly one. Each counted sphere is remembered in counted so that its exit takes the total back
 * down.
 */
using UnityEngine;
using System.Collections.Generic;

public class DoorPart : MonoBehaviour {

	public string color;
	public bool enable;
	public GameObject[] objs;
	List<GameObject> counted = new List<GameObject>();

	void Start () {
		// The piece's material is loaded by its colour name, and enabled pieces also turn their
		// linked objects to the green laser material.
		GetComponent<Renderer>().material = (Resources.Load(color) as Material);
		if(enable)
		{
			for(int i = 0; i < objs.Length; i++)
			{
				objs[i].GetComponent<Renderer>().material = (Resources.Load("green_laser") as Material);
			}
		}
	}

	void OnTriggerEnter (Collider col)
	{
		if(col.gameObject.name == "Item")
		{
			if(color == col.gameObject.GetComponent<Sphere>().curColor)
			{
				if(enable)
				{
					DoorMain.num++;
					counted.Add(col.gameObject);
				}
			}
			if(color != col.gameObject.GetComponent<Sphere>().curColor)
			{
				if(DoorMain.num == 1)
				{
					DoorMain.num++;
					counted.Add(col.gameObject);
				}
            }
		}
	}

	void OnTriggerExit (Collider col)
	{
		// An exiting Item takes off only what its entry counted.
		if(col.gameObject.name == "Item" && counted.Remove(col.gameObject))
		{
			DoorMain.num--;
		}
	}

	// Update is called once per frame
	void Update () {
	
	}
}
