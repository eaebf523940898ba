/*
 * Places and removes level objects in the editor. OnClicked records the pressed button's name in
 * obj_str and shows the matching options panel; for cube, laser and start it closes the menu at
 * once. GetOptions applies a panel's fields to the template objects and closes the menu, toggling
 * the first-person controller and mouse lock and showing the cursor object. While cursor is
 * active, Update places a copy of the chosen template beside whatever the screen-centre ray hits
 * on left click and deletes hits on layer on right click. Z and X move the player up and down.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.Characters.FirstPerson;
///<summary>
/// active_objs[0] - Colorant
/// active_objs[1] - Start
/// active_objs[3] - Finish
/// active_objs[7] - Sphere
/// active_objs[8] - Bar
/// active_objs[9] - Cube
/// active_objs[10] - Door (wall)
/// active_objs[11] - Devider
/// colorant_options - 0
/// wall_options - 1
/// devider_options - 2
/// item_options - 3
/// finish_options - 4
/// </summary>
public class MakeWorld : MonoBehaviour {
	/// <summary>
	/// Templates copied when placing. GetOptions edits these templates, so later placements inherit
	/// the chosen material or flags.
	/// </summary>
	public GameObject[] active_objs;
	public GameObject[] active_objs_options;
	/// <summary>
	/// The indices used are: 0 colorant name, 1 wall color, 2 wall rotation, 3 and 4 divider
	/// toggles, 5 divider rotation, 6 item kind and 7 finish color.
	/// </summary>
	public GameObject[] active_objs_field;
	public LayerMask layer;

	public GameObject levels;

	public string obj_str;

	/// <summary>
	/// Throttles clicks: a placement sets it to -0.2 and a deletion to -0.15, and Update adds frame
	/// time only while it is at or below zero, so the next action waits that long.
	/// </summary>
	float timer;

	public GameObject cam;

	public GameObject player;

	public GameObject cursor;

	public GameObject menu;

	public void OnClicked (Button button) {
		obj_str = button.name;
		if(obj_str == "colorant") {
			// The loop hides every options panel and on its last pass shows panel 0, so only that
			// panel stays visible; an empty array shows nothing. The next four branches work the
			// same way.
			for(int i = 0; i < active_objs_options.Length; i++) {
				active_objs_options[i].active = false;
				if(i == active_objs_options.Length-1)
				{
					active_objs_options[0].active = true;
				}
			}
		}
		if(obj_str == "wall") {
			for(int i = 0; i < active_objs_options.Length; i++) {
				active_objs_options[i].active = false;
				if(i == active_objs_options.Length-1)
				{
					active_objs_options[1].active = true;
				}
			}
		}
		if(obj_str == "devider") {
			for(int i = 0; i < active_objs_options.Length; i++) {
				active_objs_options[i].active = false;
				if(i == active_objs_options.Length-1)
				{
					active_objs_options[2].active = true;
				}
			}
		}
		if(obj_str == "item") {
			for(int i = 0; i < active_objs_options.Length; i++) {
				active_objs_options[i].active = false;
				if(i == active_objs_options.Length-1)
				{
					active_objs_options[3].active = true;
				}
			}
		}
		// This else-if joins the finish check, so cube, laser and start skip the panels and close
		// the menu straight away.
		if(obj_str == "finish") {
			for(int i = 0; i < active_objs_options.Length; i++) {
				active_objs_options[i].active = false;
				if(i == active_objs_options.Length-1)
				{
					active_objs_options[4].active = true;
				}
			}
		}
		else if(obj_str == "cube" || obj_str == "laser" || obj_str == "start") {
			menu.active = false;
			// These toggle rather than set, so their state depends on how many times the menu has
			// been closed.
			player.GetComponent<FirstPersonController>().enabled = !player.GetComponent<FirstPersonController>().enabled;
			cam.GetComponent<MouseLock>().enabled = !cam.GetComponent<MouseLock>().enabled;
			Cursor.visible = true;
			Screen.lockCursor = false;
			cursor.active = true;

		}
	}
	
	public void GetOptions() {
		if(obj_str == "colorant") {
			// The typed text names both the template and the material resource loaded for it.
			active_objs[0].gameObject.name = active_objs_field[0].GetComponent<InputField>().text;
			active_objs[0].GetComponent<Renderer>().material = Resources.Load(active_objs_field[0].GetComponent<InputField>().text) as Material;
			active_objs_options[0].active = false;
			menu.active = false;
			player.GetComponent<FirstPersonController>().enabled = !player.GetComponent<FirstPersonController>().enabled;
			cam.GetComponent<MouseLock>().enabled = !cam.GetComponent<MouseLock>().enabled;
			Cursor.visible = true;
			Screen.lockCursor = false;
			cursor.active = true;
		}
		if(obj_str == "wall") {
			// Uses the same material naming as Door: "green" loads "green_door".
			active_objs[10].GetComponent<Renderer>().material = Resources.Load(active_objs_field[1].GetComponent<InputField>().text + "_door") as Material;
			active_objs_options[1].active = false;
			menu.active = false;
			player.GetComponent<FirstPersonController>().enabled = !player.GetComponent<FirstPersonController>().enabled;
			cam.GetComponent<MouseLock>().enabled = !cam.GetComponent<MouseLock>().enabled;
			Cursor.visible = true;
			Screen.lockCursor = false;
			cursor.active = true;
		}
		if(obj_str == "devider") {
			// The two toggles go to the divider template's ColorCrasher flags, the same flags a
			// loaded divider's color sets.
			active_objs[11].GetComponent<ColorCrasher>().first = active_objs_field[3].GetComponent<Toggle>().isOn;
			active_objs[11].GetComponent<ColorCrasher>().second = active_objs_field[4].GetComponent<Toggle>().isOn;
			active_objs_options[2].active = false;
			menu.active = false;
			player.GetComponent<FirstPersonController>().enabled = !player.GetComponent<FirstPersonController>().enabled;
			cam.GetComponent<MouseLock>().enabled = !cam.GetComponent<MouseLock>().enabled;
			Cursor.visible = true;
			Screen.lockCursor = false;
			cursor.active = true;
		}
		if(obj_str == "item") {
			active_objs_options[3].active = false;
			menu.active = false;
			player.GetComponent<FirstPersonController>().enabled = !player.GetComponent<FirstPersonController>().enabled;
			cam.GetComponent<MouseLock>().enabled = !cam.GetComponent<MouseLock>().enabled;
			Cursor.visible = true;
			Screen.lockCursor = false;
			cursor.active = true;
		}
		if(obj_str == "finish") {
			active_objs_options[4].active = false;
			menu.active = false;
			player.GetComponent<FirstPersonController>().enabled = !player.GetComponent<FirstPersonController>().enabled;
			cam.GetComponent<MouseLock>().enabled = !cam.GetComponent<MouseLock>().enabled;
			Cursor.visible = true;
			Screen.lockCursor = false;
			cursor.active = true;
		}
	}

	void Update() {
		if(timer <= 0) {
			timer+= Time.deltaTime;
		}
		if(Input.GetMouseButton(0) && timer >= 0 && cursor.active) {
			MainSave.reset = true;
			RaycastHit hit;

			// The ray goes through the screen centre, so placement follows the view direction, not
			// the mouse position.
			if(Physics.Raycast(Camera.main.ScreenPointToRay(new Vector3(Screen.width/2, Screen.height/2, 0)),out hit))
			{
				if(obj_str == "wall") {
					// The rotation text is split on space, comma, period or colon, so a decimal
					// point also splits a number; it needs three whole-number parts, such as "0 90
					// 0" or "0, 90, 0".
					char[] ch = {' ',',','.',':'};
					string text = active_objs_field[2].GetComponent<InputField>().text;
					string[] cor = text.Split(ch, System.StringSplitOptions.RemoveEmptyEntries);

					timer = -0.2f;
					// New objects are placed from the hit collider's centre, not from the hit
					// point, and offset along the surface normal. With normal (0,1,0), a wall
					// lands 2 units above that centre.
					Vector3 pos_col = hit.collider.transform.position;
					Vector3 pos   = new Vector3 (pos_col.x, hit.collider.transform.position.y, hit.collider.transform.position.z);
					pos += hit.normal*2;
					GameObject wall = Instantiate(active_objs[10],pos,Quaternion.Euler(float.Parse(cor[0]),float.Parse(cor[1]),float.Parse(cor[2]))) as GameObject;
					wall.GetComponent<SaveObject>().load = false;
					// Naming the wall after the typed color gives Door a name to fall back on when
					// its color field is empty.
					wall.gameObject.name = string.Empty + active_objs_field[1].GetComponent<InputField>().text;
				}
				else if(obj_str == "item") {
					timer = -0.2f;
					// Only the exact texts "sphere" and "bar" place an item; any other text still
					// starts the 0.2-second wait.
					if(active_objs_field[6].GetComponent<InputField>().text == "sphere") {
						timer = -0.2f;
						Vector3 pos_col = hit.collider.transform.position;
						Vector3 pos   = new Vector3 (pos_col.x, hit.collider.transform.position.y, hit.collider.transform.position.z);
						pos += hit.normal*2;
						GameObject sphere = Instantiate(active_objs[7],pos,transform.rotation) as GameObject;
						sphere.GetComponent<SaveObject>().load = false;
					}
					//bar
					else if(active_objs_field[6].GetComponent<InputField>().text == "bar") {
						timer = -0.2f;
						Vector3 pos_col = hit.collider.transform.position;
						Vector3 pos   = new Vector3 (pos_col.x, hit.collider.transform.position.y, hit.collider.transform.position.z);
						pos += hit.normal*2;
						GameObject bar = Instantiate(active_objs[8],pos,transform.rotation) as GameObject;
						bar.GetComponent<SaveObject>().load = false;
					}
				}
				else if(obj_str == "colorant") {
					timer = -0.2f;
					Vector3 pos_col = hit.collider.transform.position;
					Vector3 pos   = new Vector3 (pos_col.x, hit.collider.transform.position.y, hit.collider.transform.position.z);
					pos += hit.normal*1;
					GameObject colorant = Instantiate(active_objs[0],pos,active_objs[0].transform.rotation) as GameObject;
					// Named after the typed color, which Colorant falls back on when its color
					// field is empty.
					colorant.gameObject.name = active_objs_field[0].GetComponent<InputField>().text + string.Empty;
					colorant.GetComponent<SaveObject>().load = false;
				}
				else if(obj_str == "devider") {
					char[] ch = {' ',',','.',':'};
					string text = active_objs_field[5].GetComponent<InputField>().text;
					string[] cor = text.Split(ch, System.StringSplitOptions.RemoveEmptyEntries);

					timer = -0.2f;
					Vector3 pos_col = hit.collider.transform.position;
					// Worked example: a hit on a collider centred at (0,0,0) with normal (1,0,0)
					// gives (0.8517157, 1.45, 0).
					Vector3 pos   = new Vector3(
						pos_col.x + 0.05f,
						hit.collider.transform.position.y+ 1.45f,
						hit.collider.transform.position.z);
					pos += hit.normal* 0.8017157f;
					GameObject plane = Instantiate(active_objs[11],pos,
						Quaternion.Euler(float.Parse(cor[0]),float.Parse(cor[1]),float.Parse(cor[2]))) as GameObject;
					plane.GetComponent<SaveObject>().load = false;
				}
				else if(obj_str == "cube") {
					timer = -0.2f;
					Vector3 pos_col = hit.collider.transform.position;
					Vector3 pos   = new Vector3 (pos_col.x, hit.collider.transform.position.y, hit.collider.transform.position.z);
					pos += hit.normal*2;
					GameObject cube = Instantiate(active_objs[9],pos,active_objs[9].transform.rotation) as GameObject;
					cube.GetComponent<SaveObject>().load = false;
				}
				else if(obj_str == "start") {
					timer = -0.2f;
					Vector3 pos_col = hit.collider.transform.position;
					Vector3 pos   = new Vector3 (pos_col.x, hit.collider.transform.position.y, hit.collider.transform.position.z);
					pos += hit.normal*1;
					GameObject start = Instantiate(active_objs[1],pos,active_objs[1].transform.rotation) as GameObject;
					start.GetComponent<SaveObject>().load = false;
				}
				else if(obj_str == "finish") {
					// Each finish placed raises the shared Levels counter by one; deleting an
					// object named "finish" sets it back to -1.
					Levels.number_static = Levels.number_static + 1;
					timer = -0.2f;
					Vector3 pos_col = hit.collider.transform.position;
					Vector3 pos   = new Vector3 (pos_col.x, hit.collider.transform.position.y + 0.45f, hit.collider.transform.position.z);
					pos += hit.normal*1;
					GameObject finish = Instantiate(active_objs[3],pos,active_objs[3].transform.rotation) as GameObject;
					finish.GetComponent<Levels>().color = active_objs_field[7].GetComponent<InputField>().text + string.Empty;
					finish.GetComponent<SaveObject>().load = false;
				}
			}
		}
		if(Input.GetMouseButton(1) && timer >= 0 && cursor.active) {
			RaycastHit hit;
			// The layer mask limits deletion to colliders on layer.
			if(Physics.Raycast(Camera.main.ScreenPointToRay(new Vector3(Screen.width/2, Screen.height/2, 0)),out hit, Mathf.Infinity, layer ))
			{
				// Destroy takes effect at the end of the frame, so the name check below can still
				// read the object.
				Destroy(hit.collider.gameObject);
				timer = -0.15f;
				if(hit.collider.gameObject.name == "finish") {
					Levels.number_static = -1;
				}
			}
		}

		// Movement is 0.15 units per frame, so speed follows frame rate: 9 units per second at 60
		// fps.
		if(Input.GetKey(KeyCode.Z)) {
			player.transform.position += new Vector3(0,0.15f,0);
		}
		if(Input.GetKey(KeyCode.X)) {
			player.transform.position -= new Vector3(0,0.15f,0);
		}
	}
}
