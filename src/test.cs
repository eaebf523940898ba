/*
 * Every frame, sets every collider on this object and its children to be a trigger.
 */
using UnityEngine;

public class test : MonoBehaviour {

	void Update () {
		Collider[] childrenCollider = GetComponentsInChildren<Collider>();

		foreach(Collider item in childrenCollider)
		{
			item.isTrigger = true;
		}
	}
}
