/*
 * Saves and loads editor levels as text files under Save/ with the extension .ctone, one object
 * per line as identify/position/rotation/color. Load and Save only set static flags and a file
 * name. Update does the work once the static timer passes 0.3 seconds: it first reads the lines
 * into the four parallel lists, then, once making is set, instantiates one prefab per entry chosen
 * by its identify code and clears the lists.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using System.IO;

public class MainSave : MonoBehaviour {
	public GameObject player;

	/// <summary>
	/// Parallel lists: entry i of each holds one field of the same object, so all four must stay
	/// the same length.
	/// </summary>
	public List<string> identify = new List<string>();
	public List<string> position = new List<string>(); 
	public List<string> rotation = new List<string>();
	public List<string> color = new List<string>();

	public GameObject objects;

	/// <summary>
	/// Set by Load while a file is pending; Save does nothing while it is true.
	/// </summary>
	public static bool deleteALL;

	public string nameload;
	
	public string namesave;

	public GameObject finish;

	public GameObject spawn;

	public GameObject sphere;

	public GameObject bar;

	public GameObject cube;

	public GameObject colorant;

	public GameObject door;

	public GameObject devider;

	public static bool deleting;

	public static bool saving;

	public static bool reset;

	public static bool loading;

	public static bool making;

	/// <summary>
	/// One delay counter shared by save and load; it is reset to -1 after each, so the first run
	/// waits 0.3 s and later ones about 1.3 s.
	/// </summary>
	public static float timer;

	public string filename;

	void Start() {
		// In the level_loader scene the cursor is shown and unlocked.
		if(Application.loadedLevelName == "level_loader") {
			Cursor.visible = true;
			Screen.lockCursor = false;
		}
	}

	public void Load() {
		if(Application.loadedLevelName == "level_loader") {
			GameObject.Find("FirstPersonCharacter").GetComponent<MouseLock>().enabled = true;
		}
		deleteALL = true;
		loading = true;
		nameload = GameObject.Find("LoadInput").GetComponent<InputField>().text;
		// For example, the name "level1" gives "Save/level1.ctone", relative to the working
		// directory.
		filename = "Save/"+nameload+".ctone";
		// A name with no file clears nothing and loads nothing.
		if(!File.Exists(filename)) {
			deleteALL = false;
			loading = false;
		}
	}

	public void Quit() {
		Application.Quit();
	}

	public void Save() {
		if(!deleteALL) {
			saving = true;
			namesave = GameObject.Find("SaveInput").GetComponent<InputField>().text;
			filename = "Save/"+namesave+".ctone";
		}
	}

	void Update() {
		if(saving) { // saving progress
				timer+= Time.deltaTime;
				if(timer > 0.3f) { 
					timer = -1f;
					saving = false;
					print(position.Count);
					// Writes one line per entry with the fields joined by '/'; StreamWriter
					// overwrites an existing file of the same name.
					StreamWriter writer = new StreamWriter(filename);
					for(int i = 0; i < identify.Count; i++) {
						writer.WriteLine(identify[i] + "/" + position[i] + "/" + rotation[i] + "/" + color[i]);
					}
					writer.Close();
					// Emptied after writing so the next save or load starts from empty lists.
					position.Clear();
					identify.Clear();
					rotation.Clear();
					color.Clear();
					
				}
		}

		if(loading && deleteALL) {
			timer+= Time.deltaTime;
			if(timer > 0.3f) {
				timer = -1f;
				loading = false;
				deleteALL = false;
				char[] ch = {'/'};
				StreamReader reader = new StreamReader(filename);
				if(reader != null)
				{
					while (!reader.EndOfStream)
					{
						// Each line needs at least four '/'-separated fields or s[3] throws; any
						// extra fields are ignored.
						string[] s = reader.ReadLine().Split(ch);
						identify.Add(s[0]);
						position.Add(s[1]);
						rotation.Add(s[2]);
						color.Add(s[3]);
					}
					if(reader.EndOfStream) {
						reader.Close();
						// Setting making lets the third block run in this same frame, since
						// loading and deleteALL were cleared above.
						making = true;
					}
				}
			}
		}

		if(making && !deleteALL && !loading) { // loading the file
			making = false;
			for(int i = 0; i < identify.Count; i++) {
				// string.Empty + 0 is the text "0". Codes 0 to 6 each choose a prefab, and any
				// other code creates nothing.
				if(identify[i] == string.Empty + 0) {

					char[] ch = {','};
					string[] pos_str = position[i].Split(ch);
					string[] rot_str = rotation[i].Split(ch);
					// Position and rotation are each three comma-separated floats, parsed with the
					// current culture; rotation is Euler angles in degrees.
					Vector3 pos_vec = new Vector3(float.Parse(pos_str[0]),float.Parse(pos_str[1]),float.Parse(pos_str[2]));
					Quaternion rot_quat = Quaternion.Euler(float.Parse(rot_str[0]),float.Parse(rot_str[1]),float.Parse(rot_str[2]));
					GameObject cu = Instantiate(cube,pos_vec,rot_quat) as GameObject;
					cu.transform.parent = objects.transform;
					// With load false, SaveObject saves and deletes the created object; new objects
					// are parented under objects.
					cu.GetComponent<SaveObject>().load = false;
				}
				if(identify[i] == string.Empty + 1) {

					char[] ch = {','};
					string[] pos_str = position[i].Split(ch);
					string[] rot_str = rotation[i].Split(ch);
					Vector3 pos_vec = new Vector3(float.Parse(pos_str[0]),float.Parse(pos_str[1]),float.Parse(pos_str[2]));
					Quaternion rot_quat = Quaternion.Euler(float.Parse(rot_str[0]),float.Parse(rot_str[1]),float.Parse(rot_str[2]));
					GameObject col = Instantiate(colorant,pos_vec,rot_quat) as GameObject;
					col.GetComponent<Colorant>().color = color[i];
					col.transform.parent = objects.transform;
					col.GetComponent<SaveObject>().load = false;
				}
				if(identify[i] == string.Empty + 2) {
					char[] ch = {','};
					string[] pos_str = position[i].Split(ch);
					string[] rot_str = rotation[i].Split(ch);
					Vector3 pos_vec = new Vector3(float.Parse(pos_str[0]),float.Parse(pos_str[1]),float.Parse(pos_str[2]));
					Quaternion rot_quat = Quaternion.Euler(float.Parse(rot_str[0]),float.Parse(rot_str[1]),float.Parse(rot_str[2]));
					GameObject doo = Instantiate(door,pos_vec,rot_quat) as GameObject;
					doo.GetComponent<Door>().color = color[i];
					doo.transform.parent = objects.transform;
					doo.GetComponent<SaveObject>().load = false;
				}
				if(identify[i] == string.Empty + 3) {
					char[] ch = {','};
					string[] pos_str = position[i].Split(ch);
					string[] rot_str = rotation[i].Split(ch);
					Vector3 pos_vec = new Vector3(float.Parse(pos_str[0]),float.Parse(pos_str[1]),float.Parse(pos_str[2]));
					Quaternion rot_quat = Quaternion.Euler(float.Parse(rot_str[0]),float.Parse(rot_str[1]),float.Parse(rot_str[2]));

					GameObject de = Instantiate(devider,pos_vec,rot_quat) as GameObject;
					de.transform.parent = objects.transform;
					de.GetComponent<SaveObject>().load = false;
					// The color field sets the divider's two flags: "red" gives first only,
					// "purple" second only, and any other value both.
					if(color[i] == "red") {
						de.GetComponent<ColorCrasher>().first = true;
						de.GetComponent<ColorCrasher>().second = false;
					}
					else if (color[i] == "purple") {
						de.GetComponent<ColorCrasher>().first = false;
						de.GetComponent<ColorCrasher>().second = true;
					}
					else {
						de.GetComponent<ColorCrasher>().first = true;
						de.GetComponent<ColorCrasher>().second = true;
					}
					de.transform.parent = objects.transform;
				}
				if(identify[i] == string.Empty + 4) {
					
					char[] ch = {','};
					string[] pos_str = position[i].Split(ch);
					string[] rot_str = rotation[i].Split(ch);
					Vector3 pos_vec = new Vector3(float.Parse(pos_str[0]),float.Parse(pos_str[1]),float.Parse(pos_str[2]));
					Quaternion rot_quat = Quaternion.Euler(float.Parse(rot_str[0]),float.Parse(rot_str[1]),float.Parse(rot_str[2]));
					// Code 4 picks the prefab by the color field, "sphere" or "bar". These are not
					// parented under objects, and other values create nothing.
					if(color[i] == "sphere") {
						GameObject sp = Instantiate(sphere,pos_vec, rot_quat) as GameObject;
						sp.GetComponent<SaveObject>().load = false;
					}
					else if(color[i] == "bar") {
						GameObject bar_v = Instantiate(bar,pos_vec, rot_quat) as GameObject;
						bar_v.GetComponent<SaveObject>().load = false;
					}
				}
				if(identify[i] == string.Empty + 5) {
					
					char[] ch = {','};
					string[] pos_str = position[i].Split(ch);
					Vector3 pos_vec = new Vector3(float.Parse(pos_str[0]),float.Parse(pos_str[1]),float.Parse(pos_str[2]));
					// Spawn ignores the saved rotation and uses this object's own rotation; in
					// level_loader the player is also moved to it.
					GameObject sp = Instantiate(spawn,pos_vec, transform.rotation) as GameObject;
					if(Application.loadedLevelName == "level_loader") {
						player.transform.position = pos_vec;
					}
					sp.GetComponent<SaveObject>().load = false;
					sp.name = "spawn";
				}

				if(identify[i] == string.Empty + 6) {
					char[] ch = {','};
					string[] rot_str = rotation[i].Split(ch);
					string[] pos_str = position[i].Split(ch);
					// The color field packs three comma parts: for "red,2,3", color is "red",
					// number is 2 and numbs is 3.
					string[] col = color[i].Split(ch);
					Quaternion rot_quat = Quaternion.Euler(float.Parse(rot_str[0]),float.Parse(rot_str[1]),float.Parse(rot_str[2]));
					Vector3 pos_vec = new Vector3(float.Parse(pos_str[0]),float.Parse(pos_str[1]),float.Parse(pos_str[2]));
					GameObject c = Instantiate(finish,pos_vec,rot_quat) as GameObject;
					print(color[i]);
					c.GetComponent<SaveObject>().load = false;
					c.GetComponent<Levels>().color = col[0];
					c.GetComponent<Levels>().number = int.Parse(col[1]);
					c.GetComponent<Levels>().numbs = int.Parse(col[2]);
				}
				// After the last entry the lists are cleared and, in level_loader, the menu is
				// hidden; an empty file skips this.
				if(i == identify.Count - 1) {
					if(Application.loadedLevelName == "level_loader") {
						GameObject.Find("menu").SetActive(false);
					}
					position.Clear();
					identify.Clear();
					rotation.Clear();
					color.Clear();
				}
			}
		}

	}

}
