/*
 * Strips the colour from any sphere named Item that enters this trigger with one of the listed
 * colours, resetting its colour fields and giving it the Wall material.
 */
using UnityEngine;

public class Door2 : MonoBehaviour {

	public string[] colors;

	void OnTriggerEnter (Collider col)
	{
		if(col.gameObject.name == "Item")
		{
			for(int i = 0; i < colors.Length; i++)
			{
				if(col.gameObject.GetComponent<Sphere>().curColor == colors[i])
				{
					col.gameObject.GetComponent<Sphere>().curColor = string.Empty;
					col.gameObject.GetComponent<Sphere>().color1 = string.Empty;
					col.gameObject.GetComponent<Sphere>().color2 = string.Empty;
					col.gameObject.GetComponent<Sphere>().mainColor = false;
					col.gameObject.GetComponent<Renderer>().material = (Resources.Load("Wall") as Material);
				}
			}
		}
	}
}
