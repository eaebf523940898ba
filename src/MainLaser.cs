/*
 * Tracks one laser beam's colour and repaints its parts. secondcolor is the beam's own colour, set
 * from a placed sphere, and color is the colour shown past a meeting point. When this trigger
 * meets another object of the same name, the two secondcolors decide color, and leaving resets it.
 * Update repaints on the frame after a flag is raised, and check takes priority over secondcheck.
 */
using UnityEngine;

public class MainLaser : MonoBehaviour {
    public GameObject[] col_lasers;
    public bool omg;
    public string color;
    public string secondcolor;
    public bool off;
    public bool check;
    public bool secondcheck;
	public int num;
    public GameObject[] laser_parts;

    void Update()
    {
        // Parts from num onward take color, and parts below num except part 0 take secondcolor;
        // with num 0, every part takes color.
        if(check)
        {
            for(int i = num; i < laser_parts.Length; i++)
            {
                check = false;
                laser_parts[i].GetComponent<Renderer>().material = Resources.Load(color + "_laser") as Material;
            }
            for(int i = num - 1; i > 0; i--)
            {
                check = false;
                laser_parts[i].GetComponent<Renderer>().material = Resources.Load(secondcolor + "_laser") as Material; 
            }
        }
        else if(secondcheck)
        {
            // Otherwise the whole beam takes its own colour, and omg is set to true.
            for(int i = 0; i < laser_parts.Length; i++)
            {
                omg = true;
                secondcheck = false;
                laser_parts[i].GetComponent<Renderer>().material = Resources.Load(secondcolor + "_laser") as Material;
            }
        }
       
    }

    void OnTriggerEnter(Collider col)
    {
        // Only a same-named object counts as a meeting, so the two beams' trigger objects must
        // share a name.
        if(col.gameObject.name == this.gameObject.name)
        {
			// Each pair of different main colours gives its mix and raises check; for example, red
			// with blue gives purple.
			if (((this.gameObject.GetComponent<MainLaser>().secondcolor == "red") && (col.gameObject.GetComponent<MainLaser>().secondcolor == "blue")) ||
				((this.gameObject.GetComponent<MainLaser>().secondcolor == "blue") && (col.gameObject.GetComponent<MainLaser>().secondcolor == "red")))
			{
				color = "purple";
				check = true;
			}
            if (((this.gameObject.GetComponent<MainLaser>().secondcolor == "yellow") && (col.gameObject.GetComponent<MainLaser>().secondcolor == "blue")) ||
                ((this.gameObject.GetComponent<MainLaser>().secondcolor == "blue") && (col.gameObject.GetComponent<MainLaser>().secondcolor == "yellow")))
            {
                color = "green";
                check = true;
            }
            if (((this.gameObject.GetComponent<MainLaser>().secondcolor == "red") && (col.gameObject.GetComponent<MainLaser>().secondcolor == "yellow")) ||
                ((this.gameObject.GetComponent<MainLaser>().secondcolor == "yellow") && (col.gameObject.GetComponent<MainLaser>().secondcolor == "red")))
            {
                color = "orange";
                check = true;
            }
            // A white partner shows this beam's own colour without raising check.
            if ((col.gameObject.GetComponent<MainLaser>().secondcolor == "white"))
            {
                color = secondcolor;
            }

            // In loaded scene 14 a green partner also colours this beam green; in scene 15 the
            // partner's colour is copied without raising a flag.
            if (Application.loadedLevel == 14 && (col.gameObject.GetComponent<MainLaser>().secondcolor == "green"))
            {
                color = "green";
                check = true;
            }

            if (Application.loadedLevel == 15)
            {
                color = col.gameObject.GetComponent<MainLaser>().secondcolor;
            }
        } 
    }

    void OnTriggerExit(Collider col)
    {
        if(col.gameObject.name == this.gameObject.name)
        {
            // Leaving returns every part to the beam's own colour and clears the meeting index.
            color = secondcolor;
            secondcheck = true;
			num = 0;
        }
    }
}
