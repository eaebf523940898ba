/*
 * Drops the floor away while a sphere or the player stays in this trigger and the linked wall is
 * still shown.
 */
using UnityEngine;

public class Die13level : MonoBehaviour {

	public GameObject wall;
	public GameObject floor;

	void OnTriggerStay(Collider col)
	{
		if(col.gameObject.name == "Item" || col.gameObject.name == "FPSController")
		{
            if(wall.active)
            {
                floor.SetActive(false);
            }
		}
	}
}
