using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using Object = UnityEngine.Object;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts with an empty scene and the scripts' static fields as a fresh process has them,
/// and builds what a level would hold from the project's classes.
/// </summary>
public abstract class SceneTest
{
	static readonly List<(FieldInfo field, object value)> statics = new List<(FieldInfo, object)>();

	static SceneTest()
	{
		foreach (Type t in typeof(Sphere).Assembly.GetTypes())
			foreach (FieldInfo f in t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
				if (!f.IsLiteral && !f.IsInitOnly) statics.Add((f, f.GetValue(null)));
	}

	protected SceneTest()
	{
		Engine.Reset();
		foreach (var (field, value) in statics)
			field.SetValue(null, value is Array a ? a.Clone() : value);
	}

	/// <summary>An object with a renderer and a box collider, as most level parts have.</summary>
	protected static GameObject Part(string name, float x = 0, float y = 0, float z = 0, string tag = "Untagged")
	{
		var g = new GameObject(name) { tag = tag };
		g.transform.position = new Vector3(x, y, z);
		g.AddComponent<Renderer>();
		g.AddComponent<BoxCollider>();
		return g;
	}

	protected static Sphere Ball(string color = "", float x = 0, float y = 0, float z = 0)
	{
		GameObject g = Part("ball", x, y, z);
		g.AddComponent<Rigidbody>();
		Sphere s = g.AddComponent<Sphere>();
		s.curColor = color;
		return s;
	}

	/// <summary>A finish zone that fires once slots 0..numbs-1 of Levels.on are set.</summary>
	protected static Levels Finish(string color, int number = 0, int numbs = 1)
	{
		Levels l = Part("zone").AddComponent<Levels>();
		l.color = color;
		l.number = number;
		l.numbs = numbs;
		return l;
	}

	protected static GameObject Player(float x = 0, float y = 0, float z = 0) { return Part("FPSController", x, y, z); }

	/// <summary>The player with the main camera at the origin, looking along +z.</summary>
	protected static GameObject Camera()
	{
		GameObject cam = Player();
		cam.tag = "MainCamera";
		cam.AddComponent<UnityEngine.Camera>();
		return cam;
	}

	protected static void Frames(int n = 1, float step = 0.02f)
	{
		for (int i = 0; i < n; i++) Engine.Frame(step);
	}

	/// <summary>Sends what the physics would: target gets the message with the other's collider.</summary>
	protected static void Send(Object target, string message, Object other)
	{
		Go(target).SendMessage(message, Go(other).GetComponent<Collider>());
	}

	protected static GameObject Go(Object o) { return o as GameObject ?? ((Component)o).gameObject; }

	protected static string Mat(Object o) { return Go(o).GetComponent<Renderer>().material?.name; }
}
