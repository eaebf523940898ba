/*
 * Runs a colour-splitting or colour-saving machine for a sphere named Item. A left click that hits
 * the object named collider within 10 units plays an animation, and about five seconds later the
 * sphere in the trigger is either split into two output colours or has its colour moved onto one
 * output. The trigger callbacks keep curItem and colorSphere pointing at the sphere inside. The
 * first and second flags choose which colours can be split and the colour name stored on
 * SaveObject. A cycle lasts 11.5 seconds, during which further clicks are ignored.
 */
using UnityEngine;

public class ColorCrasher : MonoBehaviour {

	public bool first;
	public bool second;
	public GameObject first_obj;
	public GameObject second_obj;
	public GameObject curItem;
	void Start () {
		// With exactly one flag set, that flag's single colour is recorded and its marker shown;
		// with both set, the combined name is recorded and both markers are hidden; with neither
		// set, nothing changes.
		if(first && !second)
		{
			gameObject.GetComponent<SaveObject>().color = "red";
			first_obj.active = true;
		}
		else if (second && !first)
		{
			gameObject.GetComponent<SaveObject>().color = "purple";
			second_obj.active = true;
		}
		else if (second && first)
		{
			gameObject.GetComponent<SaveObject>().color = "red_purple";
			first_obj.active = false;
			second_obj.active = false;
		}
	}

	public string colorSphere;

	void OnTriggerEnter(Collider col)
	{
		if(col.gameObject.name == "Item")
		{
			curItem = col.gameObject;
			// The colour is read once on entry; later changes to the sphere are not seen here.
			colorSphere = col.gameObject.GetComponent<Sphere>().curColor;
		}
	}

	void OnTriggerExit(Collider col)
	{
		if(col.gameObject.name == "Item")
		{
			curItem = null;
			// Empty marks that no sphere is in the trigger, which both machine methods check
			// before touching curItem.
			colorSphere = string.Empty;
		}
	}

	public bool active;
	public bool saver;
	public GameObject anim;
	public float timer;
	bool off;
	void Update () {
		// A click counts only while the player controller exists in the scene and no cycle is
		// running.
		if(Input.GetMouseButtonDown(0) && !active && GameObject.Find("FPSController") != null)
		{
			RaycastHit hit = new RaycastHit();
			Ray ray = Camera.main.ScreenPointToRay (Input.mousePosition);
			if(Physics.Raycast (ray, out hit, 10) && hit.collider.name == "collider")
			{
				anim.GetComponent<Animation>().Play("colorcrash");
				active = true;
			}
		}
		if(active)
		{
			timer += Time.deltaTime;
			// off makes the machine act once per cycle even though timer stays past 5 for many
			// frames.
			if(timer >= 5 && !off)
			{
				off = true;
				if(this.saver == false)
				{
					Debug.Log("!this.saver");
					ColorCrasherFunction();
				}
				else if (this.saver)
				{
					ColorSaver();
				}
			}
			// The cycle resets here so a new click can start another; for example, a click at t=0
			// acts at about t=5 and frees the machine at about t=11.5.
			if (timer >= 11.5f)
			{
				timer = 0;
				active = false;
				off = false;
			}
		}
	}

	public GameObject color01;
	public GameObject color02;


	void ColorSaver()
	{
		// An empty colorSphere means no coloured ball is in the trigger, so curItem is not touched.
		if(colorSphere != string.Empty)
		{
			// The output takes both the colour's name and the material loaded by that name, so
			// colour names must match material assets in Resources.
			color01.gameObject.name = colorSphere;
			color01.GetComponent<Renderer>().material = (Resources.Load(string.Empty + colorSphere) as Material);
			// The sphere is then reset to white with no colours, so its colour is moved rather
			// than duplicated.
			curItem.GetComponent<Renderer>().material = (Resources.Load("white") as Material);
			curItem.GetComponent<Sphere>().curColor = string.Empty;
			curItem.GetComponent<Sphere>().color1 = string.Empty;
			curItem.GetComponent<Sphere>().color2 = string.Empty;
			curItem.GetComponent<Sphere>().mainColor = false;
			colorSphere = string.Empty;
		}
	}

	void ColorCrasherFunction()
	{
		if(colorSphere != string.Empty)
		{
			// The sphere is cleared before the split, so its colour survives only in colorSphere
			// for the checks below; then colorSphere is cleared too.
			curItem.GetComponent<Renderer>().material = (Resources.Load("white") as Material);
			curItem.GetComponent<Sphere>().curColor = string.Empty;
			curItem.GetComponent<Sphere>().color1 = string.Empty;
			curItem.GetComponent<Sphere>().color2 = string.Empty;
			curItem.GetComponent<Sphere>().mainColor = false;
				// first splits the three main colours and second splits the three mixed ones; for
				// example, red gives purple and orange, and purple gives red and blue. A colour
				// the flags don't allow still loses its colour, with no output.
				if(colorSphere == "red" && first)
				{
					color01.gameObject.name = "purple";
					color02.gameObject.name = "orange";
					color01.GetComponent<Renderer>().material = (Resources.Load("purple") as Material);
					color02.GetComponent<Renderer>().material = (Resources.Load("orange") as Material);
				}
				if(colorSphere == "yellow" && first)
				{
					color01.gameObject.name = "green";
					color02.gameObject.name = "orange";
					color01.GetComponent<Renderer>().material = (Resources.Load("green") as Material);
					color02.GetComponent<Renderer>().material = (Resources.Load("orange") as Material);
				}
				if(colorSphere == "blue" && first)
				{
					color01.gameObject.name = "purple";
					color02.gameObject.name = "green";
					color01.GetComponent<Renderer>().material = (Resources.Load("purple") as Material);
					color02.GetComponent<Renderer>().material = (Resources.Load("green") as Material);
				}
				if(colorSphere == "purple" && second)
				{
					color01.gameObject.name = "red";
					color02.gameObject.name = "blue";
					color01.GetComponent<Renderer>().material = (Resources.Load("red") as Material);
					color02.GetComponent<Renderer>().material = (Resources.Load("blue") as Material);
				}
				if(colorSphere == "green" && second)
				{
					color01.gameObject.name = "yellow";
					color02.gameObject.name = "blue";
					color01.GetComponent<Renderer>().material = (Resources.Load("yellow") as Material);
					color02.GetComponent<Renderer>().material = (Resources.Load("blue") as Material);
				}
				if(colorSphere == "orange" && second)
				{
					color01.gameObject.name = "red";
					color02.gameObject.name = "yellow";
					color01.GetComponent<Renderer>().material = (Resources.Load("red") as Material);
					color02.GetComponent<Renderer>().material = (Resources.Load("yellow") as Material);
				}
				colorSphere = string.Empty;
		}
		}
	}
