using UnityEngine;

/// <summary>
/// Clickable switch that opens its door once; it never resets.
/// </summary>
public class Swipe : MonoBehaviour {

	private bool off;
	public GameObject door;
	private bool enter;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {

		if (!off)
		{
			if (Input.GetMouseButtonDown(0))
			{
				// The click counts only while the cursor is over this object.
				if (enter)
				{
					off = true;
					transform.localPosition = new Vector3(-0.34f, 0, 0);
					door.GetComponent<Animation>().Play();
				}
			}
		}
		
	}

	
	void OnMouseEnter()
	{
		enter = true;
	}
	
	void OnMouseExit()
	{
		enter = false;
	}
}
