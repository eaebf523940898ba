/*
 * Holds static state shared by door pieces: the count of satisfied pieces, the current colour and
 * the sphere being worked on. ColorFunction paints or strips that sphere, so callers must set
 * curSphere first, and color as well for mode 2.
 */
using UnityEngine;

public class DoorMain : MonoBehaviour {

	public static GameObject first_enter;
	public static GameObject second_enter;
	public static int num;
	public static string color;
	public static GameObject curSphere;

	public void ColorFunction(int mode)
	{
		// 1 strips the sphere to the uncoloured "Wall" material; 2 paints it with the shared
		// static colour.
		if(mode == 1)
		{
			curSphere.GetComponent<Renderer>().material = (Resources.Load("Wall") as Material);
			curSphere.GetComponent<Sphere>().curColor = string.Empty;
			curSphere.GetComponent<Sphere>().color1 = string.Empty;
			curSphere.GetComponent<Sphere>().color2 = string.Empty;
			curSphere.GetComponent<Sphere>().mainColor = false;
		}
		else if (mode == 2)
		{
			curSphere.GetComponent<Renderer>().material = (Resources.Load(color) as Material);
			curSphere.GetComponent<Sphere>().curColor = color;
			curSphere.GetComponent<Sphere>().color1 = color;
			curSphere.GetComponent<Sphere>().color2 = color;
			// Only red, blue and yellow count as main colours; any other name, including mixed
			// ones, clears the flag.
			if(color == "red" || color == "blue" || color == "yellow")
			{
				curSphere.GetComponent<Sphere>().mainColor = true;
			}
			else
			{
				curSphere.GetComponent<Sphere>().mainColor = false;
			}
		}
	}

	void Update () {
	
	}
}
