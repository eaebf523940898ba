/*
 * Tests for how a Sphere ball changes colour when it touches colour pads, doors, Door2 filters,
 * prodoor pairs and DoorPart/DoorMain gates. Each test builds its parts with the SceneTest helpers
 * and advances frames. It then delivers trigger messages directly with Send and checks the ball's
 * colour fields and what Mat reports. The counters prodoor.check and DoorMain.num are static and
 * move with every enter and exit, so the order of sends inside a test decides the asserted counts.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class BallTests : SceneTest
{
	[Theory]
	[InlineData("yellow", "red", "orange")]
	[InlineData("blue", "yellow", "green")]
	[InlineData("blue", "red", "purple")]
	public void TwoPrimaryPadsMixTheBall(string first, string second, string mix)
	{
		Player();
		Sphere ball = Ball();
		Frames();
		// After the first frames the ball answers to the name Item, whatever Ball created it as.
		Assert.Equal("Item", ball.name);
		Send(ball, "OnTriggerEnter", Part(first, tag: "Color"));
		// One primary pad colours the ball at once, with no frame needed before checking Mat.
		Assert.Equal(first, Mat(ball));
		Send(ball, "OnTriggerEnter", Part(second, tag: "Color"));
		// The mixed result is checked only after a frame; for example yellow then red reads
		// orange, and mainColor false marks it as a mix.
		Frames();
		Assert.Equal(mix, ball.curColor);
		Assert.Equal(mix, Mat(ball));
		Assert.False(ball.mainColor);
	}

	[Fact]
	public void MixedBallTakesAPadFreshAndWhiteOrAnotherDoorClearsIt()
	{
		Player();
		Sphere ball = Ball("purple");
		Frames();
		// A mixed ball touching a primary pad does not mix further: it becomes plain red, with
		// color2 emptied and mainColor true.
		Send(ball, "OnTriggerEnter", Part("red", tag: "Color"));
		Assert.Equal(("red", "red", "", true, "red"), (ball.curColor, ball.color1, ball.color2, ball.mainColor, Mat(ball)));
		// A door of the ball's own colour leaves it alone; the blue door that follows clears the
		// colour and sets the material to Wall.
		Send(ball, "OnTriggerEnter", Part("red", tag: "Door"));
		Assert.Equal("red", ball.curColor);
		Send(ball, "OnTriggerEnter", Part("blue", tag: "Door"));
		Assert.Equal(("", "", false, "Wall"), (ball.curColor, ball.color1, ball.mainColor, Mat(ball)));
		Send(ball, "OnTriggerEnter", Part("blue", tag: "Color"));
		// Blue then white ends cleared, so the white pad undoes what the blue pad gave.
		Send(ball, "OnTriggerEnter", Part("white", tag: "Color"));
		Assert.Equal(("", "", false, "Wall"), (ball.curColor, ball.color1, ball.mainColor, Mat(ball)));
	}

	[Fact]
	public void PadsAndWallsTakeTheirColour()
	{
		// Parts rename themselves to their colour after a frame. A Colorant with no colour set
		// takes it from its object name ("red"). A Door's material is its colour plus "_door", and
		// an unknown colour such as black keeps the name and the Default material.
		Colorant pad = Part("pad").AddComponent<Colorant>();
		pad.color = "blue";
		Colorant named = Part("red").AddComponent<Colorant>();
		Door door = Part("wall").AddComponent<Door>();
		door.color = "green";
		Door unknown = Part("wall").AddComponent<Door>();
		unknown.color = "black";
		Frames();
		Assert.Equal(("blue", "blue"), (pad.name, Mat(pad)));
		Assert.Equal("red", named.color);
		Assert.Equal(("green", "green_door"), (door.name, Mat(door)));
		Assert.Equal(("wall", "Default"), (unknown.name, Mat(unknown)));
	}

	[Fact]
	public void FilterStripsOnlyListedColours()
	{
		Player();
		Door2 filter = Part("filter").AddComponent<Door2>();
		// Only colours in the colors list are stripped: green is cleared to Wall, while blue
		// passes untouched.
		filter.colors = new[] { "red", "green" };
		Sphere green = Ball("green"), blue = Ball("blue");
		Frames();
		Send(filter, "OnTriggerEnter", green);
		Send(filter, "OnTriggerEnter", blue);
		Assert.Equal(("", "Wall"), (green.curColor, Mat(green)));
		Assert.Equal("blue", blue.curColor);
	}

	prodoor DoorPair(string one, bool oneOn, string two, bool twoOn)
	{
		// Slots 0 and 1 get their own prodoor components and act as the two door triggers, and
		// slots 2 to 7 stay plain parts. After a frame the slots read as asserted in the next
		// test: door colours, then three green_laser and three Default.
		prodoor pair = new GameObject("prodoor").AddComponent<prodoor>();
		(pair.one_color, pair.one_enable, pair.second_color, pair.second_enable) = (one, oneOn, two, twoOn);
		pair.objs = new GameObject[8];
		for (int i = 0; i < 8; i++) pair.objs[i] = Part("part" + i);
		pair.objs[0].AddComponent<prodoor>();
		pair.objs[1].AddComponent<prodoor>();
		return pair;
	}

	[Fact]
	public void EnabledDoorThenOtherDoorRecoloursTheBall()
	{
		Player();
		prodoor pair = DoorPair("red", true, "blue", false);
		Sphere ball = Ball("red");
		Frames();
		Assert.Equal(new[] { "red", "blue", "green_laser", "green_laser", "green_laser", "Default", "Default", "Default" }, System.Array.ConvertAll(pair.objs, o => Mat(o)));
		Send(pair.objs[0], "OnTriggerEnter", ball);
		// check is static, shared by every prodoor, so both doors of a pair and any other pair add
		// to the same count.
		Assert.Equal(1, prodoor.check);
		Send(pair.objs[1], "OnTriggerEnter", ball);
		// Passing the enabled red door first and then the blue door recolours the ball to the
		// second door's colour with check at 2.
		Assert.Equal((2, "blue", "blue"), (prodoor.check, ball.curColor, Mat(ball)));
		Send(pair.objs[0], "OnTriggerExit", ball);
		Send(pair.objs[1], "OnTriggerExit", ball);
		// Leaving both doors brings check back to 0, and the ball keeps blue as a primary colour.
		Assert.Equal((0, "blue", true), (prodoor.check, ball.color1, ball.mainColor));
	}

	[Fact]
	public void DisabledDoorFirstStripsAndBlackDoorsOnlyCount()
	{
		Player();
		prodoor pair = DoorPair("red", true, "blue", false);
		prodoor black = DoorPair("black", true, "black", false);
		Sphere ball = Ball("blue");
		Frames();
		// Entering through the disabled door first strips the ball without counting.
		Send(pair.objs[1], "OnTriggerEnter", ball);
		Assert.Equal(("", "Wall", 0), (ball.curColor, Mat(ball), prodoor.check));
		ball.curColor = "green";
		// Black doors only count: check reaches 2 while the ball stays green.
		Send(black.objs[0], "OnTriggerEnter", ball);
		Send(black.objs[1], "OnTriggerEnter", ball);
		Assert.Equal((2, "green"), (prodoor.check, ball.curColor));
	}

	[Fact]
	public void LeavingWithoutTheEnabledDoorStrips()
	{
		Player();
		prodoor pair = DoorPair("red", true, "blue", false);
		Sphere ball = Ball("yellow");
		Frames();
		// Leaving by the disabled door without having passed the enabled one strips the ball.
		Send(pair.objs[1], "OnTriggerExit", ball);
		Assert.Equal(("", "Wall"), (ball.curColor, Mat(ball)));
	}

	[Fact]
	public void DoorPartsCountBallsAndDoorMainPaintsIt()
	{
		Player();
		DoorPart red = Part("part").AddComponent<DoorPart>();
		(red.color, red.enable, red.objs) = ("red", true, new[] { Part("light") });
		DoorPart blue = Part("part").AddComponent<DoorPart>();
		blue.color = "blue";
		Sphere ball = Ball("yellow");
		Frames();
		// The enabled part lights its objs entry green_laser; the disabled blue part only takes
		// its own colour.
		Assert.Equal(("red", "green_laser", "blue"), (Mat(red), Mat(red.objs[0]), Mat(blue)));
		Send(red, "OnTriggerEnter", ball);
		Send(red, "OnTriggerExit", ball);
		// A yellow ball entering and leaving the red part nets a count of zero.
		Assert.Equal(0, DoorMain.num);
		ball.curColor = "red";
		Send(red, "OnTriggerEnter", ball);
		Send(blue, "OnTriggerEnter", ball);
		// With a red ball both parts count, so DoorMain.num reaches 2, and leaving one drops it to
		// 1.
		Assert.Equal(2, DoorMain.num);
		Send(blue, "OnTriggerExit", ball);
		Assert.Equal(1, DoorMain.num);

		DoorMain main = new GameObject("door").AddComponent<DoorMain>();
		(DoorMain.curSphere, DoorMain.color) = (ball.gameObject, "green");
		// With 2, ColorFunction paints the static curSphere in DoorMain.color: green gives a mixed
		// ball and blue a primary one. With 1 it strips the ball to Wall.
		main.ColorFunction(2);
		Assert.Equal(("green", "green", false), (ball.curColor, Mat(ball), ball.mainColor));
		DoorMain.color = "blue";
		main.ColorFunction(2);
		Assert.True(ball.mainColor);
		main.ColorFunction(1);
		Assert.Equal(("", "Wall", false), (ball.curColor, Mat(ball), ball.mainColor));
	}
}
