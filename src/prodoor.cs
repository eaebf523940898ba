/*
 * Color gates that share one static check across all instances. At Start, the object named
 * "prodoor" configures two gate components in objs[0] and objs[1]. When either gate is enabled, it
 * also puts the "green_laser" material on that gate's three objects in objs. An item entering an
 * enabled gate sets check to 1, and entering a disabled gate steps 1 to 2. A mismatched color is
 * repainted or stripped depending on check. Leaving steps check down and keeps or strips the
 * color.
 */
using UnityEngine;

public class prodoor : MonoBehaviour {
	public string mycolornow;
	public GameObject main;

	public string one_color;
	public string second_color;

	public bool one_enable;
	public bool second_enable;
	public GameObject[] objs;

	/// <summary>
	/// Being static, check is one value shared by every prodoor in the scene.
	/// </summary>
	public static int check;

	void Start () {
		// Only the configuring object runs setup, and objs needs at least eight entries. The
		// second gate's flag goes into its one_enable, which is the only flag the gates read.
		if (name == "prodoor") {
			objs[0].GetComponent<prodoor>().mycolornow = one_color;
			objs[1].GetComponent<prodoor>().mycolornow = second_color;

			objs[0].GetComponent<prodoor>().one_enable = one_enable;
			objs[1].GetComponent<prodoor>().one_enable = second_enable;

			objs[0].GetComponent<Renderer>().material = Resources.Load(one_color) as Material;
			objs[1].GetComponent<Renderer>().material = Resources.Load(second_color) as Material;
			
			for(int i = 2; i <= 4; i++){
				if(one_enable){
					objs[i].GetComponent<Renderer>().material = Resources.Load("green_laser") as Material;
				}
			}
			
			for(int i = 5; i <= 7; i++){
				if(second_enable){
					objs[i].GetComponent<Renderer>().material = Resources.Load("green_laser") as Material;
				}
			}
		}
	}

	void OnTriggerEnter(Collider col){
		if (col.gameObject.name == "Item") {
			// A "black" gate never changes the item's color; it only steps check.
			if(mycolornow != "black"){
				if(mycolornow == col.gameObject.GetComponent<Sphere>().curColor) {
					if(one_enable){
						check = 1;
					}else if(!one_enable){
						// At a disabled gate with a matching color, the item is stripped unless
						// check is 1, in which case check becomes 2 and the color is kept.
						if(check != 1){
							col.gameObject.GetComponent<Renderer>().material = Resources.Load("Wall") as Material;
							col.gameObject.GetComponent<Sphere>().curColor = string.Empty;
							col.gameObject.GetComponent<Sphere>().color1 = string.Empty;
							col.gameObject.GetComponent<Sphere>().color2 = string.Empty;
							col.gameObject.GetComponent<Sphere>().mainColor = false;
						}
						if(check == 1){
							check = 2;
						}
					}
				}else if(mycolornow != col.gameObject.GetComponent<Sphere>().curColor){
					// On a mismatch, a check of 1 repaints the item to the gate's color; only
					// curColor changes here, while color1 is set on exit.
					if(check == 1){
						check = 2;
						col.gameObject.GetComponent<Renderer>().material = Resources.Load(mycolornow) as Material;
						col.gameObject.GetComponent<Sphere>().curColor = "" + mycolornow;
					}else{
						col.gameObject.GetComponent<Renderer>().material = Resources.Load("Wall") as Material;
						col.gameObject.GetComponent<Sphere>().curColor = string.Empty;
						col.gameObject.GetComponent<Sphere>().color1 = string.Empty;
						col.gameObject.GetComponent<Sphere>().color2 = string.Empty;
						col.gameObject.GetComponent<Sphere>().mainColor = false;
					}
				}
			}else if(mycolornow == "black"){

			if(one_enable){
				check = 1;
			}

			if(!one_enable && check == 1){
				check = 2;
			}
			}
		}
	}

	void OnTriggerExit(Collider col){
		if (col.gameObject.name == "Item") {
			// Leaving with check 2 or 1 copies curColor into color1 so Sphere can mix from it, and
			// sets mainColor for red, blue or yellow. Check then drops one step (2→1, 1→0).
			// Leaving with check 0 strips the item.
			if(check == 2){
				col.gameObject.GetComponent<Sphere>().color1 = col.gameObject.GetComponent<Sphere>().curColor;
				if(col.gameObject.GetComponent<Sphere>().curColor == "red" || col.gameObject.GetComponent<Sphere>().curColor == "blue" || col.gameObject.GetComponent<Sphere>().curColor == "yellow"){
					col.gameObject.GetComponent<Sphere>().mainColor = true;
				}else{
					col.gameObject.GetComponent<Sphere>().mainColor = false;
				}
				check = 1;
			}else if(check == 1){
				col.gameObject.GetComponent<Sphere>().color1 = col.gameObject.GetComponent<Sphere>().curColor;
				if(col.gameObject.GetComponent<Sphere>().curColor == "red" || col.gameObject.GetComponent<Sphere>().curColor == "blue" || col.gameObject.GetComponent<Sphere>().curColor == "yellow"){
					col.gameObject.GetComponent<Sphere>().mainColor = true;
				}else{
					col.gameObject.GetComponent<Sphere>().mainColor = false;
				}
				check = 0;
			}else if(check == 0){
				col.gameObject.GetComponent<Renderer>().material = Resources.Load("Wall") as Material;
				col.gameObject.GetComponent<Sphere>().curColor = string.Empty;
				col.gameObject.GetComponent<Sphere>().color1 = string.Empty;
				col.gameObject.GetComponent<Sphere>().color2 = string.Empty;
				col.gameObject.GetComponent<Sphere>().mainColor = false;
			}
		}
	}

	void Update () {
		if(Input.GetKeyDown(KeyCode.Space)){
			// Space logs the shared check value.
			Debug.Log(check);
		}
	}
}
