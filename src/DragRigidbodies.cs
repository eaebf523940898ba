/*
 * Lets the player pick up a sphere named Item with the right mouse button, carry it, throw it with
 * the left button, and move it nearer or farther with the scroll wheel. A DragMark transform is
 * the carry target: it starts at the sphere, is walked toward the player until within 4.7 units,
 * and is then nudged by scrolling. Each frame the held body's velocity points at the mark and
 * scales with its distance, which gives a springy pull. The cursor image shows at 0.35 alpha while
 * dragging and is hidden otherwise.
 */
using UnityEngine;
using UnityEngine.UI;
public class DragRigidbodies : MonoBehaviour
{
	public bool gotoplayer;
	public GameObject player;
	public float dist;
    public GameObject cursor;
    public float speed;
	public bool drag;
	private Transform cam;
	private Transform dragMark;
	private float startSpeed;
	private Rigidbody rigid;
    private void Start()
    {
        cursor = GameObject.Find("cursor2");
        if (GameObject.Find("DragMark")) dragMark = GameObject.Find("DragMark").transform;
        else Debug.LogError("No DragMark found. Make sure there's an empty GameObject called DragMark that's attached to the Main Camera");
        if (Camera.main != null) cam = Camera.main.transform;
        else Debug.LogError("No Main Camera found. Make sure there's a camera tagged as MainCamera");

        startSpeed = speed;
    }
    void Update()
    {
		if(!drag)
		{
			// The colour must match exactly, so only the dragging tint set below is cleared; a
			// cursor of any other colour is left alone.
			if(cursor.GetComponent<Image>().color == new Color(0.215f, 0.4f, 0.4f, 0.35f))
			{
				cursor.GetComponent<Image>().color = new Color(0.215f, 0.4f, 0.4f, 0f);
			}
		}
		else if(drag)
		{
			cursor.GetComponent<Image>().color = new Color(0.215f, 0.4f, 0.4f, 0.35f);
		}
		// If the held body is gone, dragging ends before anything below uses it.
		if(rigid == null && drag)
		{
			drag = false;
		}
        if (dragMark == null || cam == null) return;
		// Aims from the screen centre, not from the mouse position.
		Ray ray = Camera.main.ScreenPointToRay(new Vector2(Screen.width / 2, Screen.height / 2));
		RaycastHit hit;
		if(Input.GetMouseButtonDown(1) && !drag)
		{
			if(Physics.Raycast(ray, out hit, 10) && hit.collider.GetComponent<Rigidbody>() != null && hit.collider.gameObject.name == "Item")
			{
				// Rotation is frozen while the sphere is held, so it doesn't spin as it is pulled.
				hit.collider.gameObject.GetComponent<Rigidbody>().isKinematic = false;
				rigid = hit.collider.GetComponent<Rigidbody>();
				dragMark.position = rigid.position;
				rigid.constraints = RigidbodyConstraints.FreezeRotation;
				gotoplayer = true;
				drag = true;
			}
		}
		else if (Input.GetMouseButtonDown(1) && drag)
		{
			// A second right click drops the sphere and frees its rotation.
			rigid.constraints = RigidbodyConstraints.None;
			drag = false;
		}
		if(gotoplayer)
		{
			// The mark moves one unit per frame along the player's facing; for example, a pickup
			// straight ahead 8 units out goes 7, 6, 5, 4 and then stops.
			if (Vector3.Distance(dragMark.position, transform.position) > 4.7)
			{
				dragMark.position -= transform.forward;
			}
			else
			{
				gotoplayer = false;
			}
		}
		
		if(Input.GetMouseButtonDown(0) && drag)
		{
			rigid.constraints = RigidbodyConstraints.None;
			drag = false;
			// Throwing frees the constraints and pushes the sphere along the player's facing.
			rigid.AddForce(transform.forward*250);
		}
		
		
        if (Input.GetAxis("Mouse ScrollWheel") > 0 && rigid) // вперед
        {
            dist = Vector3.Distance(dragMark.position, transform.position);
            // A forward step runs only while the mark is closer than 5.5 units, so a one-unit step
            // can leave it up to about 6.5 away.
            if(dist < 5.5)
            {
                dragMark.position += transform.forward;
            }
            
        }
        if (Input.GetAxis("Mouse ScrollWheel") < 0 && rigid) // назад
        {
            dist = Vector3.Distance(dragMark.position, transform.position);
            // A backward step runs only at 4.2 units or more, so the mark can end as close as
            // about 3.2.
            if (dist >= 4.2)
            {
                dragMark.position -= transform.forward;
            }
        }

        if (rigid == null || !drag) return;

        // Simulated elastic effect. Change strength in inspector.
        float distance = Vector3.Distance(dragMark.position, rigid.position);
        // Capped at 3 units; a mark 1.5 units off gives startSpeed*1.5, half the top speed.
        distance = Mathf.Clamp(distance, 0f, 3f);
        speed = startSpeed * distance;
        Vector3 direction = (dragMark.position - rigid.position).normalized;
        rigid.velocity = direction * speed;
    }
}
