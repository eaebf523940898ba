/*
 * Tests for laser beams: chains of Laser segments and their colour mixing, LaserTransform buttons,
 * and MainLaser with its PlaceLaser holder and SmallParts segments. Beam() builds numbered
 * segments under one parent, and each segment's Laser gets the whole array, so one segment's
 * change can recolour the beam.
 */
using UnityEngine;
using Xunit;

public class LaserTests : SceneTest
{
	/// <summary>A beam: numbered segments under one parent, each a Laser over all of them.</summary>
	static GameObject[] Beam(string parent, int n, string color = "")
	{
		var root = new GameObject(parent);
		var parts = new GameObject[n];
		for (int i = 0; i < n; i++)
		{
			parts[i] = Part(i.ToString(), tag: "laser");
			parts[i].AddComponent<MeshCollider>();
			parts[i].transform.parent = root.transform;
		}
		foreach (GameObject p in parts)
		{
			Laser l = p.AddComponent<Laser>();
			(l.laser_parts, l.laser_color) = (parts, color);
		}
		return parts;
	}

	static string[] Mats(GameObject[] parts) { return System.Array.ConvertAll(parts, p => Mat(p)); }

	[Fact]
	public void PrimaryBallInTheEmitterColoursTheBeamAndLeavingWhitensIt()
	{
		Player();
		GameObject[] beam = Beam("beam", 3);
		// The laser_pl tag marks the emitter segment that balls are put into.
		beam[0].tag = "laser_pl";
		Sphere purple = Ball("purple"), red = Ball("red");
		Frames();
		Send(beam[0], "OnTriggerEnter", purple);
		Frames();
		// A mixed purple ball leaves the beam Default.
		Assert.Equal(new[] { "Default", "Default", "Default" }, Mats(beam));
		Send(beam[0], "OnTriggerEnter", red);
		Frames();
		// A primary red ball colours every segment red_laser and sets each laser_color.
		Assert.Equal(new[] { "red_laser", "red_laser", "red_laser" }, Mats(beam));
		Assert.All(beam, p => Assert.Equal("red", p.GetComponent<Laser>().laser_color));
		Send(beam[0], "OnTriggerExit", red);
		Frames();
		// Leaving whitens the beam and empties every laser_color.
		Assert.Equal(new[] { "white_laser", "white_laser", "white_laser" }, Mats(beam));
		Assert.All(beam, p => Assert.Equal("", p.GetComponent<Laser>().laser_color));
	}

	[Fact]
	public void CrossingBeamsMixAfterTheMeetingSegment()
	{
		GameObject[] a = Beam("A", 5, "red"), b = Beam("B", 3, "blue");
		Frames();
		Send(a[2], "OnTriggerEnter", a[3]);
		Frames();
		// A segment touching another segment of its own beam changes nothing.
		Assert.All(Mats(a), m => Assert.Equal("Default", m));
		Send(a[2], "OnTriggerEnter", b[1]);
		Frames();
		// Meeting beam B at segment 2 mixes red and blue: segments 3 and 4 become purple, segment
		// 1 shows red, and segments 0 and 2 stay Default.
		Assert.Equal(new[] { "Default", "red_laser", "Default", "purple_laser", "purple_laser" }, Mats(a));
	}

	[Theory]
	[InlineData("yellow", "blue", "green_laser", "yellow_laser")]
	[InlineData("red", "yellow", "orange_laser", "red_laser")]
	[InlineData("blue", "blue", "blue_laser", "blue_laser")]
	[InlineData("", "", "white_laser", "white_laser")]
	public void BeamColoursMix(string own, string other, string after, string before)
	{
		GameObject[] a = Beam("A", 4, own), b = Beam("B", 2, other);
		Send(a[2], "OnTriggerEnter", b[0]);
		Frames();
		// Segment 1 shows the own colour and segment 3 the mix; two empty beams both give
		// white_laser.
		Assert.Equal((before, after), (Mat(a[1]), Mat(a[3])));
	}

	[Fact]
	public void HeldButtonsTurnRaiseAndLowerTheLaserWithinLimits()
	{
		GameObject main = new GameObject("laser_main"), laser = new GameObject("laser");
		LaserTransform[] buttons = System.Array.ConvertAll(new[] { "left", "up", "down" }, n => Part(n).AddComponent<LaserTransform>());
		foreach (LaserTransform b in buttons) (b.laser_main, b.laser, b.top_button) = (main, laser, buttons[1].gameObject);
		Frames();
		Input.Hold(0, true);
		buttons[0].gameObject.SendMessage("OnMouseEnter");
		Frames(50);
		// Holding the left button over left for 50 frames turns laser_main to y = 310°, which is
		// 50° from zero.
		Assert.Equal(310f, main.transform.rotation.eulerAngles.y, 1);
		Assert.True(LaserTransform.transf);
		buttons[0].gameObject.SendMessage("OnMouseExit");
		// Leaving a button clears the static transf flag and its status.
		Assert.Equal((false, null), (LaserTransform.transf, buttons[0].status));
		buttons[1].gameObject.SendMessage("OnMouseEnter");
		Frames(40);
		// Up raises the laser to about 1.5 in 40 frames.
		Assert.InRange(laser.transform.position.y, 1.45f, 1.56f);
		buttons[1].gameObject.SendMessage("OnMouseExit");
		buttons[2].gameObject.SendMessage("OnMouseEnter");
		Frames(100);
		// Down for 100 frames leaves it at about -2.5.
		Assert.InRange(laser.transform.position.y, -2.56f, -2.45f);
	}

	static MainLaser MainBeam(string own, out GameObject[] parts)
	{
		// own becomes secondcolor, and the four plain segments are the ones recoloured.
		MainLaser m = Part("MainLaser").AddComponent<MainLaser>();
		m.secondcolor = own;
		parts = new GameObject[4];
		for (int i = 0; i < 4; i++) parts[i] = Part("segment");
		m.laser_parts = parts;
		return m;
	}

	[Fact]
	public void BallInTheHolderColoursTheMainLaserAndTakingItOutWhitensIt()
	{
		Player();
		MainLaser main = MainBeam("", out GameObject[] parts);
		PlaceLaser holder = Part("holder").AddComponent<PlaceLaser>();
		holder.mainlaser = main.gameObject;
		Sphere ball = Ball("blue"), purple = Ball("purple");
		Frames();
		Send(holder, "OnTriggerEnter", ball);
		Frames(2);
		// Two frames after a blue ball enters the holder, the main laser's secondcolor and all
		// segments are blue.
		Assert.Equal("blue", main.secondcolor);
		Assert.All(Mats(parts), m => Assert.Equal("blue_laser", m));
		Send(holder, "OnTriggerExit", ball);
		Send(holder, "OnTriggerEnter", purple);
		Frames(2);
		// A mixed purple ball makes both colours white and the segments white_laser.
		Assert.Equal(("white", "white"), (main.secondcolor, main.color));
		Assert.All(Mats(parts), m => Assert.Equal("white_laser", m));
	}

	[Fact]
	public void MeetingMainLasersMixFromTheTouchedSegmentOnAndSeparatingRestoresThem()
	{
		MainLaser a = MainBeam("red", out GameObject[] parts), b = MainBeam("blue", out _);
		Send(a, "OnTriggerEnter", b);
		Frames();
		// Red meeting blue turns every segment purple.
		Assert.All(Mats(parts), m => Assert.Equal("purple_laser", m));
		GameObject segment = Part("2"), other = Part("1", tag: "laser");
		segment.transform.parent = new GameObject("A").transform;
		other.transform.parent = new GameObject("B").transform;
		segment.AddComponent<SmallParts>().mainlaser = a.gameObject;
		// The staying SmallParts segment, named 2, sets the main laser's num to 2. Segment index 1
		// then shows red while the others stay purple.
		Send(segment, "OnTriggerStay", other);
		Frames();
		Assert.Equal(2, a.num);
		Assert.Equal(new[] { "purple_laser", "red_laser", "purple_laser", "purple_laser" }, Mats(parts));
		Send(a, "OnTriggerExit", b);
		Frames();
		Assert.Equal(0, a.num);
		// Separating resets num to 0 and restores every segment to red.
		Assert.All(Mats(parts), m => Assert.Equal("red_laser", m));
	}

	[Theory]
	[InlineData(1, "white", "red", false)]
	[InlineData(14, "green", "green", true)]
	[InlineData(15, "yellow", "yellow", true)]
	public void PartnerRulesPickTheMainLasersColour(int level, string partner, string color, bool check)
	{
		Application.loadedLevel = level;
		MainLaser a = MainBeam("red", out _), b = MainBeam(partner, out _);
		Send(a, "OnTriggerEnter", b);
		// Level 1 with a white partner keeps red and no check; levels 14 and 15 take the partner's
		// colour and set check.
		Assert.Equal((color, check), (a.color, a.check));
	}
}
