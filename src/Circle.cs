/*
 * Turns a parent object or a linked object through fixed orientations, one step per left click,
 * while the cursor is over the clickable object whose index is 0 in the shared side array. In
 * colour mode the parent swings between two yaw poses. In box mode the linked object cycles
 * through four 90-degree headings. Each accepted click also dips this button, which then eases
 * back up over two seconds before the next click is taken.
 */
using UnityEngine;

public class Circle : MonoBehaviour {

	public bool color_circle;
    public bool box_circle;
    public GameObject obj;
    private float timer;
    /// <summary>
    /// Static, so every Circle shares it; slot n is true while the cursor is over the Circle whose
    /// object is named n, and only slot 0 gates clicks.
    /// </summary>
    public static bool[] side = new bool[2];
	private Vector3 button;
	private float lol;
	public int state;

    void Start () {
		// Rest position remembered so the pressed button can ease back to it.
		button = transform.position;
	}

	void Update ()
	{

        if (color_circle)
        {
            
            if (Input.GetMouseButtonDown(0) && side[0])
            {
                // Cycles 1, 2, 1; from the initial 0 the first click gives 1.
                state++;
                if(state == 3)
                {
                    state = 1;
                }
            }

            // Lerp with deltaTime*2.5 covers a fraction of the remaining angle each frame, so the
            // turn slows as it nears the target.
            if (state == 1)
                transform.parent.transform.rotation = Quaternion.Lerp(transform.parent.transform.rotation, Quaternion.Euler(new Vector3(270, -45, 0)), Time.deltaTime * 2.5f);
            else if (state == 2)
                transform.parent.transform.rotation = Quaternion.Lerp(transform.parent.transform.rotation, Quaternion.Euler(new Vector3(270, 45, 0)), Time.deltaTime * 2.5f);

        }
        else if (box_circle)
        {
            // For two seconds after a press, the button moves 2% of the way back to its rest
            // position each frame.
            if (timer < 2)
            {
                transform.position = Vector3.Lerp(transform.position, button, 0.02f);
                timer += Time.deltaTime;
            }
            

            if (timer >= 2f && Input.GetMouseButtonDown(0) && side[0])
            {
                transform.position = new Vector3(button.x, button.y - 0.3f, button.z);
                state++;
                timer = 0;
                // Cycles 1 to 4, so four clicks bring the object through 90, 180, 270 and 0
                // degrees about Y.
                if (state == 5)
                {
                    state = 1;
                }
               
            }

            if (state == 1)
                obj.transform.rotation = Quaternion.Lerp(obj.transform.rotation, Quaternion.Euler(new Vector3(0, 90, 0)), Time.deltaTime * 2);

            else if (state == 2)
                obj.transform.rotation = Quaternion.Lerp(obj.transform.rotation, Quaternion.Euler(new Vector3(0, 180, 0)), Time.deltaTime * 2);

            else if (state == 3)
                obj.transform.rotation = Quaternion.Lerp(obj.transform.rotation, Quaternion.Euler(new Vector3(0, 270, 0)), Time.deltaTime * 2);

            else if (state == 4)
                obj.transform.rotation = Quaternion.Lerp(obj.transform.rotation, Quaternion.Euler(new Vector3(0, 0, 0)), Time.deltaTime * 2);

        }
    }

    void OnMouseEnter()
    {
        // The object name must parse as an index into side, so 0 or 1; any other name throws.
        side[int.Parse(gameObject.name)] = true;
    }

    void OnMouseExit()
    {
        side[int.Parse(gameObject.name)] = false;
    }
}
