/*
 * Checks the smaller props and the pieces that persist across levels, each test building its
 * objects through SceneTest helpers, running a frame, then sending trigger or mouse messages and
 * stepping 0.02-second frames, so 50 frames make one second. Pointer-driven props only react to a
 * click after an OnMouseEnter message. Static fields such as Loading.loadingLevel and
 * Application.loadedLevel are set before a test builds its objects, and SceneTest restores the
 * project's statics for each test.
 */
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class PropsTests : SceneTest
{
	/// <summary>
	/// Compares rotations by the absolute dot product of the quaternions, so q and -q, which give
	/// the same rotation, both count as equal.
	/// </summary>
	static bool Near(Quaternion a, Quaternion b) { return System.Math.Abs(a.x * b.x + a.y * b.y + a.z * b.z + a.w * b.w) > 0.9999f; }

	[Fact]
	public void LightCubeRisesForAWhileThenTheTriggerGoes()
	{
		Light6level light = Part("trigger").AddComponent<Light6level>();
		light.cube = Part("cube");
		Frames();
		// The player entering starts the cube rising: 0.5 units after 10 frames (0.2 s).
		Send(light, "OnTriggerEnter", Player());
		Frames(10);
		Assert.Equal(0.5f, light.cube.transform.position.y, 3);
		// After 180 frames in all (3.6 s) the trigger is destroyed and the cube stays where it
		// stopped.
		Frames(170);
		Assert.True(light == null);
		float top = light.cube.transform.position.y;
		Frames(5);
		Assert.Equal(top, light.cube.transform.position.y);
	}

	[Fact]
	public void TrapHidesTheFloorOnlyWhileItsWallStands()
	{
		Player();
		Die13level trap = Part("trap").AddComponent<Die13level>();
		(trap.wall, trap.floor) = (Part("wall"), Part("floor"));
		Sphere ball = Ball();
		Frames();
		// With the wall inactive the floor stays; with it active the same stay message hides the
		// floor.
		trap.wall.SetActive(false);
		Send(trap, "OnTriggerStay", ball);
		Assert.True(trap.floor.active);
		trap.wall.SetActive(true);
		Send(trap, "OnTriggerStay", ball);
		Assert.False(trap.floor.active);
	}

	[Fact]
	public void WheelTurnsFortyDegreesASecond()
	{
		Level16Script wheel = new GameObject("wheel").AddComponent<Level16Script>();
		// 50 frames at 0.02 s make one second, so 40 degrees about z.
		Frames(50);
		Assert.Equal(40f, wheel.transform.rotation.eulerAngles.z, 2);
	}

	[Fact]
	public void PanelEasesDownWhilePointedAtAfterADelay()
	{
		level7 panel = Part("panel").AddComponent<level7>();
		(panel.up, panel.down) = (Part("up", 0, 1), Part("down", 0, -1));
		// Ten frames after OnMouseEnter the panel, placed at 0, is at the up marker's height of 1;
		// 100 frames later it is at the down marker's -1, and 120 frames after OnMouseExit it is
		// back at 1.
		Frames(100);
		panel.gameObject.SendMessage("OnMouseEnter");
		Frames(10);
		Assert.Equal(1f, panel.transform.position.y, 3);
		Frames(100);
		Assert.Equal(-1f, panel.transform.position.y, 3);
		panel.gameObject.SendMessage("OnMouseExit");
		Frames(120);
		Assert.Equal(1f, panel.transform.position.y, 3);
	}

	[Fact]
	public void SwitchOpensItsDoorOnceWhenClickedWhilePointedAt()
	{
		Swipe sw = Part("switch").AddComponent<Swipe>();
		sw.door = new GameObject("door");
		Animation door = sw.door.AddComponent<Animation>();
		Frames();
		// A click without OnMouseEnter first does nothing.
		Input.Press(0);
		Frames();
		Assert.False(door.isPlaying);
		sw.gameObject.SendMessage("OnMouseEnter");
		Input.Press(0);
		Frames();
		// Pointing then clicking shifts the switch 0.34 along -x and plays the door.
		Assert.Equal((new Vector3(-0.34f, 0, 0), true), (sw.transform.localPosition, door.isPlaying));
		// Resetting the position and clicking again leaves it at zero, so the switch acts once.
		sw.transform.localPosition = Vector3.zero;
		Input.Press(0);
		Frames();
		Assert.Equal(Vector3.zero, sw.transform.localPosition);
	}

	[Fact]
	public void ColourCircleTogglesItsParentOnClicksWhilePointedAt()
	{
		GameObject wheel = new GameObject("wheel");
		Circle circle = Part("0").AddComponent<Circle>();
		(circle.color_circle, circle.transform.parent) = (true, wheel.transform);
		Frames();
		Input.Press(0);
		Frames();
		Assert.Equal(0, circle.state);
		circle.gameObject.SendMessage("OnMouseEnter");
		Input.Press(0);
		Frames(200);
		// 200 frames (4 s) after the first click the wheel sits at 270, -45, 0; the next click
		// swings it to 45.
		Assert.True(Near(wheel.transform.rotation, Quaternion.Euler(270, -45, 0)));
		Input.Press(0);
		Frames(200);
		Assert.True(Near(wheel.transform.rotation, Quaternion.Euler(270, 45, 0)));
	}

	[Fact]
	public void BoxButtonDropsAndTurnsItsObjectAQuarterAPressWithARest()
	{
		Circle button = Part("0", 0, 2).AddComponent<Circle>();
		(button.box_circle, button.obj) = (true, new GameObject("gate"));
		Frames(100);
		button.gameObject.SendMessage("OnMouseEnter");
		Input.Press(0);
		Frames();
		// The pointed press drops the button from 2 to 1.7 within one frame.
		Assert.Equal(1.7f, button.transform.position.y, 3);
		// A press one frame after the first is not counted: after 200 frames state is 1 and the
		// gate has turned one quarter to 90 degrees, and a press after that rest turns it to 180.
		Input.Press(0);
		Frames(200);
		Assert.Equal(1, button.state);
		Assert.True(Near(button.obj.transform.rotation, Quaternion.Euler(0, 90, 0)));
		Input.Press(0);
		Frames(200);
		Assert.True(Near(button.obj.transform.rotation, Quaternion.Euler(0, 180, 0)));
	}

	[Fact]
	public void EveryColliderBelowBecomesATriggerAndTheMouseStaysLocked()
	{
		GameObject root = Part("root");
		root.AddComponent<test>();
		Part("child").transform.parent = root.transform;
		GameObject off = Part("off");
		(off.transform.parent, off.active) = (root.transform, false);
		MouseLock mouseLock = root.AddComponent<MouseLock>();
		Frames();
		Assert.All(root.GetComponentsInChildren<Collider>(), c => Assert.True(c.isTrigger));
		Assert.False(off.GetComponent<Collider>().isTrigger);
		Assert.Equal((false, CursorLockMode.Locked), (Cursor.visible, Cursor.lockState));
		(mouseLock.enabled, Cursor.visible) = (false, true);
		Frames();
		Assert.True(Cursor.visible);
	}

	/// <summary>
	/// Reads the hint's private on field through reflection to see whether it is showing.
	/// </summary>
	static bool Showing(Tutorial t) { return (bool)typeof(Tutorial).GetField("on", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(t); }

	/// <summary>
	/// Builds a two-part hint stored under key in PlayerPrefs and ending on Space or H, with its
	/// second part hidden and two input and description texts to fill.
	/// </summary>
	Tutorial Hint(string key)
	{
		Tutorial t = Part("hint").AddComponent<Tutorial>();
		t.gameObject.AddComponent<Animation>();
		(t.tut_number, t.twoTut, t.main2, t.thisKeyCode) = (key, true, new GameObject("second"), new[] { KeyCode.Space, KeyCode.H });
		t.main2.SetActive(false);
		(t.input_Text, t.descr_Text) = (new[] { "E", "Q" }, new[] { "take", "drop" });
		t.input_Obj = new[] { new GameObject("i0"), new GameObject("i1") };
		t.descr_Obj = new[] { new GameObject("d0"), new GameObject("d1") };
		foreach (GameObject g in t.input_Obj) g.AddComponent<Text>();
		foreach (GameObject g in t.descr_Obj) g.AddComponent<Text>();
		return t;
	}

	[Fact]
	public void HintShowsOnceOnTheFirstEntryForTenSeconds()
	{
		Tutorial t = Hint("t1");
		GameObject player = Player();
		Frames();
		Send(t, "OnTriggerEnter", player);
		// The first entry plays tut, fills both text pairs, shows the second part and stores 1
		// under the key.
		Assert.True(t.GetComponent<Animation>().IsPlaying("tut"));
		Assert.Equal(("E", "take", "Q", "drop", true, 1), (t.input_Obj[0].GetComponent<Text>().text, t.descr_Obj[0].GetComponent<Text>().text,
			t.input_Obj[1].GetComponent<Text>().text, t.descr_Obj[1].GetComponent<Text>().text, t.main2.active, PlayerPrefs.GetInt("t1")));
		// Still showing at 9.98 s, gone at 10.02 s.
		Frames(499);
		Assert.True(Showing(t));
		Frames(2);
		Assert.False(Showing(t));
		// Clearing a text and entering again shows the stored key stops a second showing.
		t.input_Obj[0].GetComponent<Text>().text = "";
		Send(t, "OnTriggerEnter", player);
		Assert.Equal("", t.input_Obj[0].GetComponent<Text>().text);
	}

	[Fact]
	public void HintEndsOnOneOfItsKeys()
	{
		Tutorial t = Hint("t2");
		Frames();
		Send(t, "OnTriggerEnter", Player());
		// H is one of the hint's two keys, so one frame after the press it is off.
		Input.Press(KeyCode.H);
		Frames();
		Assert.False(Showing(t));
	}

	[Fact]
	public void SplashStaysOnlyOnTheFirstAwakeAndGoesWhenEnteredOrDismissed()
	{
		t3ddy first = new GameObject("teddy").AddComponent<t3ddy>();
		Frames();
		t3ddy later = new GameObject("teddy").AddComponent<t3ddy>();
		Frames();
		// The first splash survives and sets teddy to 1; the later one, made with the key set, is
		// destroyed.
		Assert.Equal((true, false, 1), ((bool)first, (bool)later, PlayerPrefs.GetInt("teddy")));
		Send(first, "OnTriggerEnter", Player());
		Frames();
		Assert.True(first == null);
		// Clearing the key lets a new splash stay until F12 dismisses it.
		PlayerPrefs.SetInt("teddy", 0);
		t3ddy again = new GameObject("teddy").AddComponent<t3ddy>();
		Frames();
		Input.Press(KeyCode.F12);
		Frames();
		Assert.True(again == null);
	}

	static AudioSource Music()
	{
		AudioSource a = new GameObject("music").AddComponent<AudioSource>();
		// A 199-second theme plus four clips the Sound component can swap in.
		a.clip = new AudioClip { name = "theme", length = 199 };
		a.gameObject.AddComponent<Sound>().audios = new[] { new AudioClip(), new AudioClip(), new AudioClip(), new AudioClip() };
		return a;
	}

	[Fact]
	public void FirstMusicSurvivesLoadsALaterCopyGoesAndTheClipRestartsNearItsEnd()
	{
		AudioSource music = Music();
		music.Play();
		Frames();
		Application.LoadLevel(2);
		Frames();
		AudioSource copy = Music();
		Frames();
		// The first music object survives loading level 2, while a copy made afterwards is
		// destroyed within a frame.
		Assert.Equal((true, false), ((bool)music, (bool)copy));
		// 200 one-second frames run past the 199-second clip, which is expected playing again 1 to
		// 5 seconds in.
		Frames(200, 1f);
		Assert.True(music.isPlaying && music.time is > 1 and < 5);
	}

	[Fact]
	public void MusicInALevelFadesAndSwapsClipsAfterFourHundredSeconds()
	{
		Application.loadedLevel = 3;
		AudioSource music = Music();
		Sound sound = music.GetComponent<Sound>();
		music.Play();
		Frames();
		// Setting the timer to 399.99 brings the 400-second mark within the next frame.
		sound.timer = 399.99f;
		Frames(76);
		// 76 frames (1.52 s) on the volume is about half and the theme still plays; 80 more frames
		// find one of the four clips loaded.
		Assert.InRange(music.volume, 0.45f, 0.55f);
		Assert.Equal("theme", music.clip.name);
		Frames(80);
		Assert.Contains(music.clip, sound.audios);
		float low = music.volume;
		Frames(10);
		// Ten frames later the timer is negative and the volume is rising, reaching 1 within 200
		// more frames.
		Assert.True(sound.timer < 0 && music.volume > low);
		Frames(200);
		Assert.Equal(1f, music.volume);
	}

	[Fact]
	public void LoadingScreenShowsItsTextureAndLoadsTheLevel()
	{
		// The static loadingLevel picks the level; one frame shows the screen texture on the plane
		// and loads level 4.
		Loading.loadingLevel = 4;
		Loading loading = new GameObject("loader").AddComponent<Loading>();
		loading.plane = Part("plane");
		Frames();
		Assert.Equal("screen", loading.plane.GetComponent<Renderer>().material.mainTexture.name);
		Assert.Equal(4, Application.loadedLevel);
	}
}
