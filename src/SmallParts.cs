/*
 * While a laser-tagged collider with a different parent name stays in this trigger, stores this
 * object's name, which must parse as an integer, as the main laser's num and sets its check.
 */
using UnityEngine;

public class SmallParts : MonoBehaviour {

	public bool check;

	public GameObject mainlaser;

	void OnTriggerStay(Collider col) {
		
		if(col.gameObject.tag == "laser" && col.gameObject.transform.parent.name != this.gameObject.transform.parent.name && mainlaser.GetComponent<MainLaser>().num != int.Parse(gameObject.name))
		{
			mainlaser.GetComponent<MainLaser>().num = int.Parse(gameObject.name);
			mainlaser.GetComponent<MainLaser>().check = true;
		}

	}
}
