/*
 * Tests for the level editor (MakeWorld) and its save and load (MainSave). Editor() builds the
 * scene they need: a player with a controller and a downward-facing child camera, and one template
 * per part type. Each template carries a SaveObject with an id and load set, is placed far off and
 * sits on layer 8. The scene also has save and load input fields and the editor's tool, option and
 * field arrays. Tests pick tools with OnClicked, fill option fields, press or hold mouse buttons
 * through Input, and advance frames. They then inspect the parts Placed() finds, the option state,
 * the save file's lines and what Load rebuilds.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.Characters.FirstPerson;
using Xunit;

public class EditorTests : SceneTest
{
	GameObject player, levels;
	MakeWorld world;
	MainSave save;

	/// <summary>A part template as the editor's level holds it: far off, on the deletable layer, marked load.</summary>
	static GameObject Template(string id, System.Action<GameObject> kind = null)
	{
		// Spaces the templates 100 + 3 × id apart, so id 6 gives 118. The sphere and bar both use
		// id 4 and share a spot.
		GameObject g = Part("template" + id, 100 + 3 * int.Parse(id));
		// Layer 8 is the layer that world.layer (1 << 8) selects below.
		g.layer = 8;
		kind?.Invoke(g);
		SaveObject s = g.AddComponent<SaveObject>();
		(s.id, s.load) = (id, true);
		return g;
	}

	static GameObject Marker(GameObject parent)
	{
		// Used as the devider's first_obj and second_obj, parented to the template.
		var m = new GameObject("marker");
		m.transform.parent = parent.transform;
		return m;
	}

	void Editor()
	{
		// The level name chooses editor behaviour; the load test switches it to level_loader
		// before loading.
		Application.loadedLevelName = "level_editor";
		player = Player();
		player.AddComponent<FirstPersonController>();
		var cam = new GameObject("FirstPersonCharacter") { tag = "MainCamera" };
		cam.AddComponent<Camera>();
		cam.AddComponent<MouseLock>();
		(cam.transform.parent, cam.transform.rotation) = (player.transform, Quaternion.Euler(90, 0, 0));
		levels = new GameObject("levels");
		save = new GameObject("Main").AddComponent<MainSave>();
		(save.player, save.objects) = (player, new GameObject("objects"));
		save.cube = Template("0");
		save.colorant = Template("1", g => g.AddComponent<Colorant>());
		save.door = Template("2", g => g.AddComponent<Door>());
		save.devider = Template("3", g => { ColorCrasher c = g.AddComponent<ColorCrasher>(); (c.first_obj, c.second_obj, c.anim) = (Marker(g), Marker(g), g); });
		save.sphere = Template("4", g => { g.AddComponent<Rigidbody>(); g.AddComponent<Sphere>().item_type = "sphere"; });
		// The bar reuses id 4, which is why the loaded ids list 4 twice.
		save.bar = Template("4", g => { g.AddComponent<Rigidbody>(); g.AddComponent<Sphere>().item_type = "bar"; });
		save.spawn = Template("5");
		save.finish = Template("6", g => g.AddComponent<Levels>().levels = levels);
		new GameObject("SaveInput").AddComponent<InputField>();
		new GameObject("LoadInput").AddComponent<InputField>();
		world = new GameObject("world").AddComponent<MakeWorld>();
		world.active_objs = new[] { save.colorant, save.spawn, null, save.finish, null, null, null, save.sphere, save.bar, save.cube, save.door, save.devider };
		world.active_objs_options = Enumerable.Range(0, 5).Select(i => new GameObject("options" + i)).ToArray();
		world.active_objs_field = Enumerable.Range(0, 8).Select(i => new GameObject("field" + i)).ToArray();
		foreach (GameObject f in world.active_objs_field) f.AddComponent<InputField>();
		// Field 3's toggle sets the devider's first flag, as the options test asserts.
		world.active_objs_field[3].AddComponent<Toggle>();
		world.active_objs_field[4].AddComponent<Toggle>();
		(world.cam, world.player, world.cursor, world.menu, world.layer) = (cam, player, new GameObject("cursor"), new GameObject("menu"), 1 << 8);
		world.cursor.SetActive(false);
		Frames();
	}

	InputField Field(int i) { return world.active_objs_field[i].GetComponent<InputField>(); }

	/// <summary>
	/// Parts that were placed or loaded, without the templates. Tests index the result, so they
	/// rely on the order FindObjectsOfType returns.
	/// </summary>
	static SaveObject[] Placed() { return Object.FindObjectsOfType(typeof(SaveObject)).Cast<SaveObject>().Where(s => !s.load).ToArray(); }

	/// <summary>Picks the tool (and applies its options), stands over a floor block at x and clicks once.</summary>
	void PlaceAt(float x, string tool)
	{
		world.OnClicked(new GameObject(tool).AddComponent<Button>());
		// cube and start take no options, so only the other tools have the fields applied.
		if (tool != "cube" && tool != "start") world.GetOptions();
		player.transform.position = new Vector3(x, 0, 0);
		Part("floor", x, -3);
		// Waiting 15 frames lets the cooldown from the previous placement run out, so the single
		// press places exactly one part.
		Frames(15);
		Input.Press(0);
		Frames(2);
	}

	[Fact]
	public void ToolButtonsShowTheirPanelsAndOptionsApplyToTheTemplates()
	{
		Editor();
		string[] tools = { "colorant", "wall", "devider", "item", "finish" };
		for (int i = 0; i < 5; i++)
		{
			world.OnClicked(new GameObject(tools[i]).AddComponent<Button>());
			// Each tool button shows only its own options panel: button i activates panel i alone.
			Assert.Equal(Enumerable.Range(0, 5).Select(j => j == i), world.active_objs_options.Select(o => o.active));
		}
		(Field(0).text, Field(1).text, world.active_objs_field[3].GetComponent<Toggle>().isOn) = ("yellow", "green", true);
		world.OnClicked(new GameObject("colorant").AddComponent<Button>());
		world.GetOptions();
		// Applying options renames and recolours the colorant template from field 0, and closes
		// its panel and the menu.
		Assert.Equal(("yellow", "yellow", false, false), (save.colorant.name, Mat(save.colorant), world.active_objs_options[0].active, world.menu.active));
		// After GetOptions the controller and mouse lock are off and the cursor object is shown.
		Assert.Equal((false, false, true), (player.GetComponent<FirstPersonController>().enabled, world.cam.GetComponent<MouseLock>().enabled, world.cursor.active));
		world.OnClicked(new GameObject("wall").AddComponent<Button>());
		world.GetOptions();
		world.OnClicked(new GameObject("devider").AddComponent<Button>());
		world.GetOptions();
		// The wall template takes green_door from field 1, and the devider takes first from the
		// toggle.
		Assert.Equal(("green_door", true, false), (Mat(save.door), save.devider.GetComponent<ColorCrasher>().first, save.devider.GetComponent<ColorCrasher>().second));
		world.menu.SetActive(true);
		world.OnClicked(new GameObject("cube").AddComponent<Button>());
		// Choosing the cube closes the menu and gives control back to the player.
		Assert.Equal((false, true), (world.menu.active, player.GetComponent<FirstPersonController>().enabled));
	}

	[Fact]
	public void HeldButtonPlacesAgainstTheFaceOnceEachCooldownAndRightButtonDeletes()
	{
		Editor();
		Part("floor", 0, -3);
		world.OnClicked(new GameObject("cube").AddComponent<Button>());
		Input.Hold(0, true);
		Frames(5);
		// Holding the left button places one cube within 5 frames, at y -1 over the floor at -3.
		Assert.Equal(new Vector3(0, -1, 0), Placed().Single().transform.position);
		Frames(8);
		Input.Hold(0, false);
		// The next placement comes only after the cooldown and sits against the first cube's top
		// face at y 1.
		Assert.Equal(new Vector3(0, 1, 0), Placed()[1].transform.position);
		(Field(1).text, Field(2).text, Field(7).text) = ("red", "0 90 0", "blue");
		PlaceAt(2, "wall");
		SaveObject wall = Placed()[2];
		// The wall is named from field 1 and rotated by field 2, giving y = 90°.
		Assert.Equal(("red", new Vector3(2, -1, 0)), (wall.name, wall.transform.position));
		Assert.Equal(90f, wall.transform.rotation.eulerAngles.y, 3);
		PlaceAt(4, "finish");
		Levels finish = Placed()[3].GetComponent<Levels>();
		// The finish takes its colour from field 7 and stands 0.45 + 1 above the floor at -3,
		// which is y -1.55.
		Assert.Equal(("blue", 0, 0, new Vector3(4, -3f + 0.45f + 1f, 0)), (finish.color, finish.number, Levels.number_static, finish.transform.position));
		Frames(15);
		Input.Press(1);
		Frames();
		// A right click deletes one placed part and lowers the shared finish number to -1.
		Assert.Equal((3, -1), (Placed().Length, Levels.number_static));
		Input.Hold(KeyCode.Z, true);
		Frames(2);
		// Holding Z for 2 frames moves the player to y 0.3.
		Assert.Equal(0.3f, player.transform.position.y, 4);
	}

	[Fact]
	public void SaveWritesALinePerPartAndIsRefusedWhileALoadRuns()
	{
		// Deleted first so the file holds only this test's lines.
		File.Delete("Save/editor_save.ctone");
		Editor();
		(Field(0).text, Field(7).text) = ("red", "blue");
		PlaceAt(0, "colorant");
		PlaceAt(2, "finish");
		GameObject.Find("SaveInput").GetComponent<InputField>().text = "editor_save";
		for (int i = 0; i < 2; i++) { save.Save(); Frames(80); }
		// One line per part: id, position, rotation and options, separated by "/". The second save
		// replaced the first rather than appending. The finish line ends in its colour, then 0 and
		// 1, which load reads back as number and numbs.
		Assert.Equal(new[] { "1/0,-2,0/0,0,0/red", "6/2," + (-3f + 0.45f + 1f) + ",0/0,0,0/blue,0,1" }, File.ReadAllLines("Save/editor_save.ctone"));
		GameObject.Find("LoadInput").GetComponent<InputField>().text = "editor_missing";
		save.Load();
		Frames(20);
		// Loading a missing name leaves the scene's two parts as they were.
		Assert.Equal(2, Placed().Length);
		GameObject.Find("LoadInput").GetComponent<InputField>().text = "editor_save";
		save.Load();
		save.Save();
		// A save asked for while a load runs is refused, so saving stays false.
		Assert.False(MainSave.saving);
	}

	[Fact]
	public void LoadRebuildsEverySavedPartAndTheLoaderMovesThePlayerToTheSpawn()
	{
		Editor();
		(Field(0).text, Field(1).text, Field(2).text, Field(5).text, Field(7).text) = ("yellow", "green", "0, 90, 0", "0, 0, 0", "purple");
		world.active_objs_field[3].GetComponent<Toggle>().isOn = true;
		PlaceAt(0, "cube");
		PlaceAt(2, "colorant");
		PlaceAt(4, "wall");
		PlaceAt(6, "devider");
		Field(6).text = "sphere";
		PlaceAt(8, "item");
		Field(6).text = "bar";
		PlaceAt(10, "item");
		PlaceAt(12, "start");
		PlaceAt(14, "finish");
		Vector3[] positions = Placed().Select(p => p.transform.position).ToArray();
		GameObject.Find("SaveInput").GetComponent<InputField>().text = GameObject.Find("LoadInput").GetComponent<InputField>().text = "editor_round";
		save.Save();
		Frames(80);
		(Application.loadedLevelName, player.transform.position) = ("level_loader", Vector3.zero);
		world.menu.SetActive(true);
		save.Load();
		Frames(80);
		SaveObject[] parts = Placed();
		Assert.Equal(positions, parts.Select(p => p.transform.position));
		// Loaded parts come back in the order they were placed.
		Assert.Equal(new[] { "0", "1", "2", "3", "4", "4", "5", "6" }, parts.Select(p => p.id));
		Assert.Equal(("yellow", "yellow", "green", "green_door"), (parts[1].name, Mat(parts[1]), parts[2].GetComponent<Door>().color, Mat(parts[2])));
		Assert.Equal(90f, parts[2].transform.rotation.eulerAngles.y, 3);
		Assert.Equal((true, false, "red"), (parts[3].GetComponent<ColorCrasher>().first, parts[3].GetComponent<ColorCrasher>().second, parts[3].color));
		Assert.Equal(("sphere", "bar", "spawn", positions[6]), (parts[4].GetComponent<Sphere>().item_type, parts[5].GetComponent<Sphere>().item_type, parts[6].name, player.transform.position));
		Levels finish = parts[7].GetComponent<Levels>();
		// The loaded finish is parented under the levels object, and loading closes the menu.
		Assert.Equal(("purple", 0, 1, levels.transform, false), (finish.color, finish.number, finish.numbs, finish.transform.parent, world.menu.active));
		save.Quit();
		Assert.True(Application.quitRequested);
	}
}
