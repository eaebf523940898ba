// The host's part: builds a small level from the project's own classes and runs it through the
// engine stand-in in stubs/, sending the ball's contacts as the engine's physics would.
using System;
using UnityEngine;

static class Program
{
	static GameObject Part(string name, string tag = "Untagged")
	{
		var part = new GameObject(name) { tag = tag };
		part.AddComponent<Renderer>();
		part.AddComponent<BoxCollider>();
		return part;
	}

	// Both sides of a contact get OnTriggerEnter with the other's collider.
	static void Touch(GameObject a, GameObject b)
	{
		a.SendMessage("OnTriggerEnter", b.GetComponent<Collider>());
		b.SendMessage("OnTriggerEnter", a.GetComponent<Collider>());
	}

	static void Main()
	{
		Application.loadedLevel = 1;
		Part("FPSController");
		GameObject red = Part("red", "Color"), blue = Part("blue", "Color");
		GameObject ball = Part("ball");
		ball.AddComponent<Rigidbody>();
		Sphere sphere = ball.AddComponent<Sphere>();
		ParticleSystem effect = new GameObject("effect").AddComponent<ParticleSystem>();
		GameObject finish = Part("zone");
		Levels levels = finish.AddComponent<Levels>();
		levels.color = "purple";
		levels.number = 0;
		levels.numbs = 1;
		levels.massiveEffects = new[] { effect.gameObject };
		Engine.Frame();

		foreach (GameObject contact in new[] { red, blue, finish })
		{
			Touch(ball, contact);
			Engine.Frame();
			Console.WriteLine(sphere.name + " touches " + contact.name + ": colour " + sphere.curColor + ", material " + ball.GetComponent<Renderer>().material.name);
		}
		Console.WriteLine("finish effect played: " + effect.isPlaying);
	}
}
