/*
 * Drives the level pieces through the SceneTest scene: the colour divider, the breakable wall, the
 * ball platform and the player's drag tool. Each test builds its objects with the Part and Ball
 * helpers and runs one frame so they start. It then delivers trigger, collision and input messages
 * by hand and steps the clock in 0.02-second frames, so timings in the asserts are frame counts:
 * 250 frames make five seconds. The Divider and Platform helpers return the piece under test with
 * its linked objects already wired.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class PieceTests : SceneTest
{
	/// <summary>
	/// Builds a divider at x 20, with a camera at the origin and a collider buttonAt units ahead of
	/// it along z; the test named for ten units passes 12.
	/// </summary>
	ColorCrasher Divider(bool first, bool second, float buttonAt = 3)
	{
		Camera();
		Part("collider", 0, 0, buttonAt);
		GameObject g = Part("divider", 20);
		// The SaveObject holds the colour the divider reports for its flags, which the asserts
		// read.
		g.AddComponent<SaveObject>();
		ColorCrasher c = g.AddComponent<ColorCrasher>();
		(c.first, c.second) = (first, second);
		(c.first_obj, c.second_obj, c.color01, c.color02) = (Part("m1"), Part("m2"), Part("c1"), Part("c2"));
		// Each marker starts in the opposite state to the one the tests expect, so seeing it flip
		// after the first frame shows the divider set it from its flags.
		c.first_obj.SetActive(!first);
		c.second_obj.SetActive(!second);
		c.anim = new GameObject("anim");
		c.anim.AddComponent<Animation>();
		return c;
	}

	/// <summary>
	/// Presses mouse button 0 once, then runs the given frames; at 0.02 s a frame, Click(250)
	/// covers five seconds.
	/// </summary>
	void Click(int frames)
	{
		Input.Press(0);
		Frames(frames);
	}

	[Fact]
	public void FirstOnlyDividerSplitsARedBall()
	{
		ColorCrasher c = Divider(true, false);
		Sphere ball = Ball("red", 20);
		Frames();
		// After one frame a first-only divider reports red and has switched its first marker on.
		Assert.Equal(("red", true), (c.GetComponent<SaveObject>().color, c.first_obj.active));
		Send(c, "OnTriggerEnter", ball);
		// 249 frames (4.98 s) after the click the animation runs but the ball is still red; two
		// more frames, passing five seconds, complete the split.
		Click(249);
		Assert.True(c.anim.GetComponent<Animation>().IsPlaying("colorcrash"));
		Assert.Equal("red", ball.curColor);
		Frames(2);
		// Red splits into purple and orange, each output taking its colour's name and material,
		// and the ball is emptied to white.
		Assert.Equal(("purple", "purple", "orange", "orange"), (c.color01.name, Mat(c.color01), c.color02.name, Mat(c.color02)));
		Assert.Equal(("", "white"), (ball.curColor, Mat(ball)));
		// Renaming the first output lets the last assert show that a second cycle, with the ball
		// now colourless, leaves the outputs alone.
		c.color01.name = "c1";
		Frames(330);
		Click(260);
		Assert.Equal("c1", c.color01.name);
	}

	[Fact]
	public void SecondOnlyDividerSplitsASecondaryAndBothFlagsHideTheMarkers()
	{
		ColorCrasher c = Divider(false, true);
		// The second divider shares the first one's anim object and has no output parts, since
		// only its reported colour and markers are checked.
		ColorCrasher both = Part("divider2").AddComponent<ColorCrasher>();
		both.gameObject.AddComponent<SaveObject>();
		(both.first, both.second, both.first_obj, both.second_obj, both.anim) = (true, true, Part("m3"), Part("m4"), c.anim);
		Sphere ball = Ball("green", 20);
		Frames();
		Assert.Equal(("purple", true), (c.GetComponent<SaveObject>().color, c.second_obj.active));
		// Both flags report red_purple and switch both markers off, the reverse of the single-flag
		// case.
		Assert.Equal(("red_purple", false, false), (both.GetComponent<SaveObject>().color, both.first_obj.active, both.second_obj.active));
		Send(c, "OnTriggerEnter", ball);
		Click(251);
		// Green splits into yellow and blue at the 5.02-second mark and the ball is emptied.
		Assert.Equal(("yellow", "blue", ""), (c.color01.name, c.color02.name, ball.curColor));
	}

	[Fact]
	public void SaverMovesTheBallsColourToTheFirstOutput()
	{
		ColorCrasher c = Divider(true, false);
		// With saver set the ball's whole colour goes to the first output and the second keeps its
		// c2 name.
		c.saver = true;
		Sphere ball = Ball("purple", 20);
		Frames();
		Send(c, "OnTriggerEnter", ball);
		Click(251);
		Assert.Equal(("purple", "purple", "c2"), (c.color01.name, Mat(c.color01), c.color02.name));
		Assert.Equal(("", "white"), (ball.curColor, Mat(ball)));
	}

	[Fact]
	public void EmptyDividerChangesNothingAndTakesClicksOnlyAfterItsCycle()
	{
		ColorCrasher c = Divider(true, false);
		Sphere ball = Ball("red", 20);
		Frames();
		Send(c, "OnTriggerEnter", ball);
		// Exiting before the click leaves the divider empty, so the 6-second wait changes neither
		// output nor ball.
		Send(c, "OnTriggerExit", ball);
		Click(300);
		Assert.Equal(("c1", "red"), (c.color01.name, ball.curColor));
		// This click lands 301 frames after the first; the timer still above 6 shows it did not
		// restart the cycle.
		Click(1);
		Assert.True(c.timer > 6);
		// 280 more frames (5.6 s) end the cycle, and only then does a click set active again.
		Frames(280);
		Assert.False(c.active);
		Click(1);
		Assert.True(c.active);
	}

	[Fact]
	public void ClickBeyondTenUnitsIsNotTaken()
	{
		// At 12 units the click neither starts a cycle nor plays the animation.
		ColorCrasher c = Divider(true, false, 12);
		Frames();
		Click(1);
		Assert.False(c.active);
		Assert.False(c.anim.GetComponent<Animation>().IsPlaying("colorcrash"));
	}

	[Fact]
	public void BallOfTheWallsColourBreaksIt()
	{
		Player();
		Destroy wall = Part("wall").AddComponent<Destroy>();
		(wall.color, wall.wall) = ("red", Part("linked", 30));
		// Both bodies are named 123 with frozen rotation, one 1 unit and one 3 units from the
		// wall, so the asserts show which one the wall reaches.
		Rigidbody near = Part("123", 1).AddComponent<Rigidbody>(), far = Part("123", 3).AddComponent<Rigidbody>();
		near.constraints = far.constraints = RigidbodyConstraints.FreezeRotation;
		Sphere blue = Ball("blue", 0.5f), red = Ball("red", 0.5f);
		Frames();
		// A blue ball does nothing: 60 frames later the near body is still frozen and both walls
		// stand.
		wall.gameObject.SendMessage("OnCollisionEnter", new Collision(blue.GetComponent<Collider>()));
		Frames(60);
		Assert.Equal(RigidbodyConstraints.FreezeRotation, near.constraints);
		Assert.True(wall && wall.wall.active);
		// A red ball frees the near body, leaves the far one frozen and hides the linked wall
		// within the same call.
		wall.gameObject.SendMessage("OnCollisionEnter", new Collision(red.GetComponent<Collider>()));
		Assert.Equal((RigidbodyConstraints.None, RigidbodyConstraints.FreezeRotation, false), (near.constraints, far.constraints, wall.wall.active));
		Frames(20);
		// After a further red hit the wall still exists 18 frames (0.36 s) later and is gone three
		// frames after that; Unity's == null sees the destroyed object.
		wall.gameObject.SendMessage("OnCollisionEnter", new Collision(red.GetComponent<Collider>()));
		Frames(18);
		Assert.True(wall);
		Frames(3);
		Assert.True(wall == null);
	}

	/// <summary>
	/// Returns a platform taking red and blue balls to an anchor at height 0.5; the player's
	/// DragRigidbodies starts with drag true so the tests can see the platform clear it.
	/// </summary>
	Place Platform(out DragRigidbodies drag)
	{
		Player();
		drag = Part("FirstPersonCharacter").AddComponent<DragRigidbodies>();
		(drag.enabled, drag.drag) = (false, true);
		Place p = Part("platform").AddComponent<Place>();
		(p.color01, p.color02, p.player, p.currentobj) = ("red", "blue", drag.gameObject, new GameObject("anchor"));
		p.currentobj.transform.position = new Vector3(0, 0.5f, 0);
		return p;
	}

	[Fact]
	public void PlatformTakesABallEasesAndParentsItThenReleasesItWhenPulled()
	{
		Place p = Platform(out DragRigidbodies drag);
		Sphere ball = Ball("blue", 0.6f);
		Frames();
		// Entering makes the ball kinematic, sets its stay and platform flags, ends the player's
		// drag and makes the platform busy in one call.
		Send(p, "OnTriggerEnter", ball);
		Assert.Equal((true, true, true, false, true), (ball.GetComponent<Rigidbody>().isKinematic, ball.stay, ball.platform, drag.drag, p.busy));
		Frames(10);
		// The ball, started 0.6 along x, is within 0.2 of the anchor after 10 frames but not yet
		// parented; by 40 frames it is a child of the platform.
		Assert.InRange(Vector3.Distance(ball.transform.position, p.currentobj.transform.position), 0.01f, 0.2f);
		Assert.Null(ball.transform.parent);
		Frames(30);
		Assert.Equal(p.transform, ball.transform.parent);
		// Lifting the ball to height 2 pulls it off: one frame later every flag is cleared and the
		// platform is free.
		ball.transform.position = new Vector3(0, 2, 0);
		Frames();
		Assert.Equal((false, false, false, false), (ball.GetComponent<Rigidbody>().isKinematic, ball.stay, ball.platform, p.busy));
	}

	[Fact]
	public void PlatformIgnoresOtherColoursAndASecondBallAndReleasesALeaver()
	{
		Place p = Platform(out _);
		Sphere yellow = Ball("yellow", 0.2f), red = Ball("red", 0.2f), blue = Ball("blue", 0.2f);
		Frames();
		// Yellow matches neither platform colour, so nothing is taken.
		Send(p, "OnTriggerEnter", yellow);
		Assert.False(yellow.stay || p.busy);
		Send(p, "OnTriggerEnter", red);
		// Blue matches but arrives while the platform holds red, so obj stays red and blue is not
		// held.
		Send(p, "OnTriggerEnter", blue);
		Assert.Equal((red.gameObject, false), (p.obj, blue.stay));
		Frames(40);
		// An exit from the held ball undoes its parenting, its flags and kinematic mode.
		Send(p, "OnTriggerExit", red);
		Assert.Equal((null, false, false, false), (red.transform.parent, red.stay, p.busy, red.GetComponent<Rigidbody>().isKinematic));
	}

	[Fact]
	public void PlayerGrabsPullsScrollsAndThrowsABall()
	{
		GameObject cam = Camera();
		DragRigidbodies drag = cam.AddComponent<DragRigidbodies>();
		drag.speed = 10;
		Image tint = new GameObject("cursor2").AddComponent<Image>();
		GameObject mark = new GameObject("DragMark");
		Sphere ball = Ball("red", 0, 0, 8);
		Frames();
		// A right click grabs the ball 8 units ahead, setting drag and freezing its rotation.
		Input.Press(1);
		Frames();
		Rigidbody body = ball.GetComponent<Rigidbody>();
		Assert.Equal((true, RigidbodyConstraints.FreezeRotation), (drag.drag, body.constraints));
		Frames(3);
		// Three frames later the DragMark sits 4 units ahead, the cursor2 tint is at 0.35 alpha
		// and the ball moves back toward the camera at 30 units a second.
		Assert.Equal(new Vector3(0, 0, 4), mark.transform.position);
		Assert.Equal(0.35f, tint.color.a);
		Assert.Equal(new Vector3(0, 0, -30), body.velocity);
		// Three frames of scroll up move the mark from 4 to 6 units; three of scroll down bring it
		// back to 4.
		for (int i = 0; i < 3; i++) { Input.SetAxis("Mouse ScrollWheel", 1); Frames(); }
		Assert.Equal(6f, mark.transform.position.z);
		for (int i = 0; i < 3; i++) { Input.SetAxis("Mouse ScrollWheel", -1); Frames(); }
		Assert.Equal(4f, mark.transform.position.z);
		// A left click throws: drag ends, rotation is freed, a forward force of 250 is applied and
		// the tint goes clear.
		Input.Press(0);
		Frames(2);
		Assert.Equal((false, RigidbodyConstraints.None, new Vector3(0, 0, 250), 0f), (drag.drag, body.constraints, body.force, tint.color.a));
	}

	[Fact]
	public void RightClickDropsAndADestroyedBallEndsTheDrag()
	{
		GameObject cam = Camera();
		DragRigidbodies drag = cam.AddComponent<DragRigidbodies>();
		new GameObject("cursor2").AddComponent<Image>();
		new GameObject("DragMark");
		Sphere ball = Ball("red", 0, 0, 5);
		Ball("red", 0, 0, 12);
		Frames();
		Input.Press(1);
		Frames();
		// A second right click drops the held ball and frees its rotation.
		Input.Press(1);
		Frames();
		Assert.Equal((false, RigidbodyConstraints.None), (drag.drag, ball.GetComponent<Rigidbody>().constraints));
		Input.Press(1);
		Frames();
		// Destroying the ball held since the third right click ends the drag within two frames.
		Object.Destroy(ball.gameObject);
		Frames(2);
		Assert.False(drag.drag);
		// With only the ball at z 12 left, this right click leaves drag off.
		Input.Press(1);
		Frames();
		Assert.False(drag.drag);
	}
}
