/*
 * A left click that hits a collider named "collider" within 10 units plays the "teleporter"
 * animation and starts a cycle. At 3 seconds ExplosionDamage runs once, guarded by stopExpl. At
 * 13.5 seconds the state resets so that another click is accepted.
 */
using UnityEngine;

public class Teleporter : MonoBehaviour {

	public bool stopExpl;
	public bool active;
	public float timer;

	public GameObject anim;
	public Vector3 vec;
	
	void Update () {

		if (Input.GetMouseButtonDown (0) && !active) {
		
			 RaycastHit hit = new RaycastHit();
			 Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
			 if (Physics.Raycast(ray, out hit, 10f))
			 {
				if (hit.collider.name == "collider"){
					anim.GetComponent<Animation>().Play("teleporter");
					active = true;
				}
			 }
			 
		}
		
		if (active)
		{
			timer += Time.deltaTime;
		
			if (timer >= 3f && !stopExpl)
			{
				stopExpl = true;
				ExplosionDamage();
			}
		
			if (timer >= 13.5f)
			{
				timer = 0;
				stopExpl = false;
				active = false;
			}
		}

	}

	void ExplosionDamage(){
		// Each item found within radius 3.7 is placed 1.5 higher than the previous one, so the
		// first lands at (18, -3.5, 18) and the second at (18, -2, 18).
		vec = new Vector3 (18f, -5f, 18f);
		Collider[] colliders = Physics.OverlapSphere(transform.position, 3.7f);
		foreach (Collider hit in colliders) {
			if(hit.name == "Item"){
				vec += new Vector3(0f, 1.5f, 0f);
				hit.gameObject.transform.position = vec;
			}
		}
	}
}
