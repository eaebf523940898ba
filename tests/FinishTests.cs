/*
 * Tests for Levels finish zones, whose reaction depends on Application.loadedLevel, so each test
 * sets the level before building the zone. Zones react to entering, staying or leaving balls and
 * lasers. They then set flags in the static Levels.on array, play effects, move or hide wall01, or
 * recolour glass parts.
 */
using UnityEngine;
using Xunit;

public class FinishTests : SceneTest
{
	[Fact]
	public void MixedBallFiresTheFinishAndRedBallDoesNot()
	{
		Application.loadedLevel = 1;
		Player();
		GameObject red = Part("red", tag: "Color"), blue = Part("blue", tag: "Color");
		Sphere ball = Ball();
		ParticleSystem effect = new GameObject("effect").AddComponent<ParticleSystem>();
		Levels finish = Finish("purple");
		finish.massiveEffects = new[] { effect.gameObject };
		Sphere other = Ball("red");
		Frames();
		// A red ball in a purple zone sets no flag and plays no effect.
		Send(finish, "OnTriggerEnter", other);
		Assert.False(Levels.on[0]);
		Assert.False(effect.isPlaying);

		// Red then blue pads make the ball purple, which fires the zone's flag and its effect.
		Send(ball, "OnTriggerEnter", red);
		Send(ball, "OnTriggerEnter", blue);
		Frames();
		Assert.Equal("purple", ball.curColor);
		Assert.Equal("purple", Mat(ball));
		Send(finish, "OnTriggerEnter", ball);
		Assert.True(Levels.on[0]);
		Assert.True(effect.isPlaying);
	}

	[Fact]
	public void LevelSixFinishRemovesItsItemsAndSlidesTheWall()
	{
		Application.loadedLevel = 6;
		Player();
		Levels finish = Finish("red");
		(finish.destroyItems, finish.wall01) = (new[] { Part("block") }, Part("wall01"));
		Sphere ball = Ball("red");
		Frames();
		// At level 6 the zone destroys its destroyItems by the next frame. Over 100 frames it
		// slides wall01 to an x between 3.7 and 3.85.
		Send(finish, "OnTriggerEnter", ball);
		Frames();
		Assert.True(finish.destroyItems[0] == null);
		Frames(100);
		Assert.InRange(finish.wall01.transform.position.x, 3.7f, 3.85f);
	}

	[Fact]
	public void LevelEightFiresEachGroupAndItsSpecialOpensTheWall()
	{
		Application.loadedLevel = 8;
		Player();
		GameObject glass = Part("GlassDetection");
		Levels special = Finish("blue", 7, 8), general = Finish("blue", 4, 8);
		(special.specialActivity, special.wall01) = (true, Part("wall01"));
		ParticleSystem effect = new GameObject("effect").AddComponent<ParticleSystem>();
		general.massiveEffects = new[] { effect.gameObject };
		Sphere ball = Ball("blue");
		Frames();
		// Every flag except slots 4 and 7 is set beforehand, so the two zones complete the set.
		Levels.on[0] = Levels.on[1] = Levels.on[2] = Levels.on[3] = Levels.on[5] = Levels.on[6] = true;
		Send(special, "OnTriggerEnter", ball);
		// The special zone turns GlassDetection green, hides wall01 and clears its own
		// specialActivity, but plays no general effect.
		Assert.Equal(("green", false, false), (Mat(glass), special.wall01.active, special.specialActivity));
		Assert.False(effect.isPlaying);
		Send(general, "OnTriggerEnter", ball);
		Assert.True(effect.isPlaying);
	}

	[Fact]
	public void LevelTwoSpecialStopsTheTimerAndGlassFollowsTheBall()
	{
		Application.loadedLevel = 2;
		Player();
		GameObject glass1 = Part("glass1");
		GameObject timerObject = Part("TimeAction");
		timerObject.AddComponent<AudioSource>();
		TimeAction timer = timerObject.AddComponent<TimeAction>();
		(timer.time, timer.text) = (5, new GameObject("text"));
		timer.text.AddComponent<TextMesh>();
		Levels finish = Finish("green");
		(finish.specialActivity, finish.wall01) = (true, Part("wall01"));
		Sphere ball = Ball("green");
		Frames();
		timer.StartTimer();
		Send(finish, "OnTriggerEnter", ball);
		// At level 2 entering stops the running timer, sets the flag and turns glass1 green.
		// Leaving restarts the timer, clears the flag and turns the glass red.
		Assert.Equal((false, true, "green"), (timer.action_time, Levels.on[0], Mat(glass1)));
		Send(finish, "OnTriggerExit", ball);
		Assert.Equal((true, false, "red"), (timer.action_time, Levels.on[0], Mat(glass1)));
	}

	/// <summary>A red finish zone with a wall and a main laser that will stay in it.</summary>
	Levels LaserZone(int level, out MainLaser laser)
	{
		// The level is set before the zone is created.
		Application.loadedLevel = level;
		Levels finish = Finish("red");
		finish.wall01 = Part("wall01");
		laser = Part("MainLaser").AddComponent<MainLaser>();
		Frames();
		return finish;
	}

	[Fact]
	public void LaserOfTheZonesColourOpensLevelFourteenUntilItLeaves()
	{
		Levels finish = LaserZone(14, out MainLaser laser);
		laser.color = "red";
		// At level 14 a laser of the zone's colour staying inside hides wall01 and sets the flag,
		// and its exit restores both.
		Send(finish, "OnTriggerStay", laser);
		Assert.Equal((false, true), (finish.wall01.active, Levels.on[0]));
		Send(finish, "OnTriggerExit", laser);
		Assert.Equal((true, false), (finish.wall01.active, Levels.on[0]));
	}

	[Fact]
	public void LevelFifteenWallFollowsTheLasersSecondColour()
	{
		Levels finish = LaserZone(15, out MainLaser laser);
		laser.secondcolor = "red";
		Send(finish, "OnTriggerStay", laser);
		// At level 15 the laser's secondcolor is what counts. A match hides the wall but sets no
		// flag, and a different colour brings the wall back.
		Assert.False(finish.wall01.active || Levels.on[0]);
		laser.secondcolor = "blue";
		Send(finish, "OnTriggerStay", laser);
		Assert.True(finish.wall01.active);
	}

	[Fact]
	public void EditorFinishFollowsTheSharedNumber()
	{
		Application.loadedLevelName = "level_editor";
		Levels.number_static = 2;
		// In the editor the zone takes the shared number_static as its number (2) and one more as
		// numbs (3). It is renamed finish, and its child named color gets the zone's material.
		Levels finish = Finish("red", 0, 1);
		GameObject color = Part("color");
		color.transform.parent = finish.transform;
		Frames();
		Assert.Equal(("finish", 2, 3, "red"), (finish.name, finish.number, finish.numbs, Mat(color)));
	}
}
