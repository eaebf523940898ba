using UnityEngine;
using Xunit;

public class FinishTests : SceneTest
{
	Levels Finish(string color, int number = 0, int numbs = 1)
	{
		Levels l = Part("zone").AddComponent<Levels>();
		l.color = color;
		l.number = number;
		l.numbs = numbs;
		return l;
	}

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
		Send(finish, "OnTriggerEnter", other);
		Assert.False(Levels.on[0]);
		Assert.False(effect.isPlaying);

		Send(ball, "OnTriggerEnter", red);
		Send(ball, "OnTriggerEnter", blue);
		Frames();
		Assert.Equal("purple", ball.curColor);
		Assert.Equal("purple", Mat(ball));
		Send(finish, "OnTriggerEnter", ball);
		Assert.True(Levels.on[0]);
		Assert.True(effect.isPlaying);
	}
}
