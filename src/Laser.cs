/*
 * Colours laser beams built from segment objects. A segment tagged laser_pl takes a main colour
 * from an entering sphere named Item and paints the whole beam, and an Item leaving resets the
 * beam to white. Where laser-tagged segments of two beams under differently named parents meet,
 * the pair's colours choose a mix. Segments past the meeting index take the mix, and earlier ones
 * keep this beam's colour. Trigger callbacks only set values and transcolor flags, and Update
 * repaints on the next frame.
 */
using UnityEngine;

public class Laser : MonoBehaviour {

    public string colorl;
    public GameObject sphere;
    public GameObject secondlaser;
    public string laser_color;
    /// <summary>
    /// Raised by the trigger callbacks and consumed in Update: 1 paints the whole beam, 2 paints
    /// around a meeting point, and 3 clears the beam to white.
    /// </summary>
    bool transcolor1;
    bool transcolor2;
	bool transcolor3;
	public int num;
    public GameObject[] laser_parts;
	// Use this for initialization
	void Start () {
	
	}

    void OnTriggerEnter(Collider col)
    {
        // Comparing parent names keeps a beam from reacting to its own segments.
        if (col.gameObject.tag == "laser" && this.gameObject.tag == "laser" && col.gameObject.transform.parent.name != this.gameObject.transform.parent.name)
        {
            // Two different main colours mix to purple, green or orange, and two equal ones keep
            // that colour; for example, red meeting blue gives purple.
            if (((this.GetComponent<Laser>().laser_color == "red")     && (col.gameObject.GetComponent<Laser>().laser_color == "blue"))     || 
                ((this.GetComponent<Laser>().laser_color == "blue")    && (col.gameObject.GetComponent<Laser>().laser_color == "red")))
            {
                colorl = "purple";
            }
            else if (((this.GetComponent<Laser>().laser_color == "yellow") && (col.gameObject.GetComponent<Laser>().laser_color == "blue")) ||
                ((this.GetComponent<Laser>().laser_color == "blue") && (col.gameObject.GetComponent<Laser>().laser_color == "yellow")))
            {
                colorl = "green";
            }
            else if (((this.GetComponent<Laser>().laser_color == "red") && (col.gameObject.GetComponent<Laser>().laser_color == "yellow")) ||
                ((this.GetComponent<Laser>().laser_color == "yellow") && (col.gameObject.GetComponent<Laser>().laser_color == "red")))
            {
                colorl = "orange";
            }
            else if (((this.GetComponent<Laser>().laser_color == "red") && (col.gameObject.GetComponent<Laser>().laser_color == "red")) ||
                ((this.GetComponent<Laser>().laser_color == "red") && (col.gameObject.GetComponent<Laser>().laser_color == "red")) )
            {
                colorl = "red";
            }
            else if (((this.GetComponent<Laser>().laser_color == "blue") && (col.gameObject.GetComponent<Laser>().laser_color == "blue")) ||
                ((this.GetComponent<Laser>().laser_color == "blue") && (col.gameObject.GetComponent<Laser>().laser_color == "blue")))
            {
                colorl = "blue";
            }
            else if (((this.GetComponent<Laser>().laser_color == "yellow") && (col.gameObject.GetComponent<Laser>().laser_color == "yellow")) ||
                ((this.GetComponent<Laser>().laser_color == "yellow") && (col.gameObject.GetComponent<Laser>().laser_color == "yellow")))
            {
                colorl = "yellow";
            }
            else if (((this.GetComponent<Laser>().laser_color == string.Empty) && (col.gameObject.GetComponent<Laser>().laser_color == string.Empty)) ||
                ((this.GetComponent<Laser>().laser_color == string.Empty) && (col.gameObject.GetComponent<Laser>().laser_color == string.Empty)))
            {
                transcolor3 = true;
            }
			// The segment's name must parse as an integer, which is used as the meeting index into
			// laser_parts.
			num = int.Parse(this.gameObject.name);
            transcolor2 = true;
        }
        if (col.gameObject.name == "Item" && this.gameObject.tag == "laser_pl")
        {
            // Only main colours start a beam; a sphere of a mixed colour is ignored.
            if (col.gameObject.GetComponent<Sphere>().curColor == "red"     || 
                col.gameObject.GetComponent<Sphere>().curColor == "blue"    || 
                col.gameObject.GetComponent<Sphere>().curColor == "yellow")
            {
                laser_color = col.gameObject.GetComponent<Sphere>().curColor;
                transcolor1 = true;
            }
        }
    }

    void OnTriggerExit(Collider col)
    {
        if(col.gameObject.tag == "laser" && this.gameObject.tag == "laser")
        {
            Debug.Log("ВЫШЕЛ");
        }
        if (col.gameObject.name == "Item" && this.gameObject.tag == "laser_pl")
        {
            transcolor3 = true;
        }
    }

    // Update is called once per frame
    void Update () {
	if(transcolor2)
	{
		// For example, with a meeting at index 3 of 8 parts, parts 4 to 7 get the mix and parts 2
		// and 1 keep laser_color, while parts 3 and 0 are left as they were.
		for(int i = num+1; i < laser_parts.Length; i++)
		{
			laser_parts[i].GetComponent<Renderer>().material = Resources.Load(colorl + "_laser") as Material;
            transcolor2 = false;
		}
		
		for(int i = num-1; i > 0; i--)
		{
			laser_parts[i].GetComponent<Renderer>().material = Resources.Load(laser_color + "_laser") as Material;
            transcolor2 = false;
        }
	}
	if(transcolor1)
		{
			for(int i = 0; i < laser_parts.Length; i++)
			{
				// Disabling and re-enabling the collider makes it re-enter the triggers it
				// overlaps, so meetings are checked again with the new colour.
				laser_parts[i].GetComponent<MeshCollider>().enabled = false;
				laser_parts[i].GetComponent<Laser>().laser_color = laser_color;
				laser_parts[i].GetComponent<Renderer>().material = Resources.Load(laser_color + "_laser") as Material;
				laser_parts[i].GetComponent<MeshCollider>().enabled = true;
				transcolor1 = false;
			}
		}
		if(transcolor3)
        {
			for(int i = 0; i < laser_parts.Length; i++)
			{
				laser_parts[i].GetComponent<MeshCollider>().enabled = false;
                // Every part is left with an empty colour, which a later meeting of two cleared
                // beams reads as the empty-pair case.
                laser_parts[i].GetComponent<Laser>().laser_color = string.Empty;
				laser_parts[i].GetComponent<Renderer>().material = Resources.Load("white_laser") as Material;
                transcolor3 = false;
            }
        }
    }
}
