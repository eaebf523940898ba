/*
 * Tests for moving between levels and for timed and hazard objects. They cover NewLevel's fade-in
 * and exit, TimeAction doors, the Teleporter, and WaterDie in both its reload and reset forms.
 * Exit() builds a level with a disabled Blur on FirstPersonCharacter and a disabled Menu, whose
 * states the fade changes.
 */
using UnityEngine;
using UnityStandardAssets.ImageEffects;
using Xunit;

public class FlowTests : SceneTest
{
	NewLevel Exit(int level, out Blur blur, out Menu menu)
	{
		Application.loadedLevel = level;
		blur = new GameObject("FirstPersonCharacter").AddComponent<Blur>();
		blur.enabled = false;
		menu = new GameObject("Menu").AddComponent<Menu>();
		menu.enabled = false;
		NewLevel exit = Part("exit").AddComponent<NewLevel>();
		Frames();
		return exit;
	}

	[Fact]
	public void LevelFadesInAndThenLetsTheMenuOpen()
	{
		Exit(3, out Blur blur, out Menu menu);
		// Ambient light starts at -10; after 160 frames it is near 0.45 with the blur on and the
		// menu still blocked.
		Assert.Equal(-10f, RenderSettings.ambientIntensity);
		Frames(160);
		Assert.InRange(RenderSettings.ambientIntensity, 0.44f, 0.47f);
		Assert.Equal((false, true), (menu.can, blur.enabled));
		Assert.InRange(Blur.iterations, 1f, 20f);
		Frames(50);
		// 50 frames later the blur is off, Blur.iterations is back at 3 and the menu may open.
		Assert.Equal((true, false, 3f), (menu.can, blur.enabled, Blur.iterations));
	}

	[Fact]
	public void PlayerLeavingRaisesProgressAndLoadsTheNextLevelOnceDark()
	{
		NewLevel exit = Exit(3, out Blur blur, out Menu menu);
		Frames(260);
		PlayerPrefs.SetInt("level", 2);
		Send(exit, "OnTriggerEnter", Player());
		// Leaving level 3 with stored progress 2 raises it to 4, turns the blur on and blocks the
		// menu.
		Assert.Equal((4, true, false), (PlayerPrefs.GetInt("level"), blur.enabled, menu.can));
		Frames(90);
		Assert.Equal(3, Application.loadedLevel);
		Frames(10);
		// The next level loads between 90 and 100 frames after the exit.
		Assert.Equal(4, Application.loadedLevel);
	}

	[Fact]
	public void PlayerLeavingDuringTheFadeInStillLoadsTheNextLevel()
	{
		NewLevel exit = Exit(3, out _, out _);
		Frames(100);
		// Leaving 100 frames into the fade-in still loads level 4 within 60 frames.
		Send(exit, "OnTriggerEnter", Player());
		Frames(60);
		Assert.Equal(4, Application.loadedLevel);
	}

	[Fact]
	public void LastLevelLoadsTheMenuAtOnceAndKeepsHigherProgress()
	{
		NewLevel exit = Exit(15, out _, out _);
		Frames(260);
		PlayerPrefs.SetInt("level", 20);
		Send(exit, "OnTriggerEnter", Player());
		Frames();
		// Level 15's exit loads level 0 by the next frame and keeps the higher stored progress of
		// 20.
		Assert.Equal((0, 20), (Application.loadedLevel, PlayerPrefs.GetInt("level")));
	}

	TimeAction Timer(bool reverse)
	{
		Player();
		GameObject g = Part("timer");
		g.AddComponent<AudioSource>();
		TimeAction t = g.AddComponent<TimeAction>();
		(t.color, t.time, t.wall, t.text, t.reverse) = (new[] { "red", "blue" }, 3, Part("wall", 5), new GameObject("text"), reverse);
		t.text.AddComponent<TextMesh>();
		return t;
	}

	[Fact]
	public void BallHoldsTheWallOpenAndLeavingCountsDown()
	{
		TimeAction held = Timer(false), t = Timer(false);
		Sphere ball = Ball("blue"), red = Ball("red");
		Frames();
		// This red ball stays inside, so held keeps its wall hidden to the end.
		Send(held, "OnTriggerEnter", red);
		AudioSource sound = t.GetComponent<AudioSource>();
		TextMesh text = t.text.GetComponent<TextMesh>();
		Send(t, "OnTriggerEnter", ball);
		// A blue ball entering hides the wall and shows the full time.
		Assert.Equal((false, "3"), (t.wall.active, text.text));
		Send(t, "OnTriggerExit", ball);
		// Leaving starts the countdown sound at pitch 2.5.
		Assert.Equal((true, 2.5f), (sound.isPlaying, sound.pitch));
		Frames(50);
		Assert.Equal((false, "2", true), (t.wall.active, text.text, sound.isPlaying));
		// 50 frames on the text reads 2 and the pitch has fallen to about 1.25.
		Assert.InRange(sound.pitch, 1.2f, 1.3f);
		Frames(110);
		// By 160 frames the wall is back, the sound stopped, the timer off and the text at 0.
		Assert.Equal((true, false, false, "0"), (t.wall.active, sound.isPlaying, t.action_time, text.text));
		Assert.False(held.wall.active);
	}

	[Fact]
	public void ReversedTimerSwapsTheWallAndIgnoresOtherColours()
	{
		TimeAction t = Timer(true);
		Sphere green = Ball("green"), red = Ball("red");
		Frames();
		t.wall.SetActive(false);
		// Green is not in the timer's colours, so nothing changes.
		Send(t, "OnTriggerEnter", green);
		Assert.False(t.wall.active);
		Send(t, "OnTriggerEnter", red);
		// Reversed, a matching ball shows the wall instead of hiding it, and the countdown hides
		// it again.
		Assert.True(t.wall.active);
		Send(t, "OnTriggerExit", red);
		Frames(160);
		Assert.False(t.wall.active);
	}

	[Fact]
	public void TeleporterStacksNearbyBallsAfterThreeSeconds()
	{
		Camera();
		Part("collider", 0, 0, 3);
		Teleporter tp = Part("teleporter", 30).AddComponent<Teleporter>();
		tp.anim = new GameObject("anim");
		tp.anim.AddComponent<Animation>();
		Sphere a = Ball("", 31), b = Ball("", 29, 0, 2), far = Ball("", 35);
		Frames();
		Input.Press(0);
		Frames(149);
		// After a click the animation plays, but balls stay put until frame 150.
		Assert.True(tp.anim.GetComponent<Animation>().IsPlaying("teleporter"));
		Assert.Equal(31f, a.transform.position.x);
		Frames(2);
		// Nearby balls a and b are stacked at x = z = 18, at heights -3.5 and -2; the ball at x 35
		// is left alone.
		Assert.Equal((new Vector3(18, -3.5f, 18), new Vector3(18, -2, 18), 35f), (a.transform.position, b.transform.position, far.transform.position.x));
		Input.Press(0);
		Frames(530);
		// The second click followed by 530 frames leaves the teleporter inactive, and a third
		// click turns it back on.
		Assert.False(tp.active);
		Input.Press(0);
		Frames();
		Assert.True(tp.active);
	}

	[Fact]
	public void DeadlyWaterReloadsTheLevel()
	{
		Application.loadedLevel = 5;
		Player();
		WaterDie water = Part("diediedie").AddComponent<WaterDie>();
		Sphere ball = Ball();
		Frames();
		Send(water, "OnTriggerEnter", ball);
		Frames();
		// Water named diediedie reloads the current level, and the ball and water are gone.
		Assert.Equal(5, Application.loadedLevel);
		Assert.True(ball == null && water == null);
	}

	[Fact]
	public void WaterSendsThePlayerBackAndResetsTheBallsNextFrame()
	{
		GameObject player = Player(5, 5, 5);
		DragRigidbodies drag = Part("FirstPersonCharacter").AddComponent<DragRigidbodies>();
		(drag.transform.parent, drag.enabled, drag.drag) = (player.transform, false, true);
		Sphere ball = Ball("red", 9, 9, 9);
		(ball.stay, ball.platform, ball.GetComponent<Rigidbody>().constraints) = (true, true, RigidbodyConstraints.FreezeRotation);
		Place place = Part("platform").AddComponent<Place>();
		(place.busy, place.obj, place.enabled) = (true, ball.gameObject, false);
		WaterDie water = Part("water").AddComponent<WaterDie>();
		(water.objects, water.savePosition, water.places) = (new[] { player, ball.gameObject }, new[] { Part("save0", 1, 2, 3), Part("save1", 4) }, new[] { Part("p0"), place.gameObject });
		Frames();
		Send(water, "OnTriggerEnter", player);
		// The player is moved at once, and dragging is switched off.
		Assert.Equal((new Vector3(1, 2, 3), false), (player.transform.position, drag.drag));
		Send(water, "OnTriggerEnter", ball);
		// The ball is not moved in the same call.
		Assert.Equal(9f, ball.transform.position.x);
		Frames();
		// On the next frame the ball is at save1, uncoloured and unconstrained, with stay and
		// platform cleared.
		Assert.Equal((new Vector3(4, 0, 0), "Wall", "", RigidbodyConstraints.None, false, false), (ball.transform.position, Mat(ball), ball.curColor, ball.GetComponent<Rigidbody>().constraints, ball.stay, ball.platform));
		Assert.Equal((false, null), (place.busy, place.obj));
	}
}
