// Stand-in for the engine's rendering, sound and animation: nothing is drawn or heard; materials
// are named placeholders, and playing only records, for a test to read.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Material : Object
	{
		public Texture mainTexture;
	}

	public class Texture : Object { }

	public class Renderer : Component
	{
		public Material material = new Material { name = "Default" };
	}

	public class TextMesh : Component
	{
		public string text = "";
	}

	public class ParticleSystem : Component
	{
		public bool isPlaying { get; private set; }
		public void Play() { isPlaying = true; }
	}

	public class Animation : Behaviour
	{
		readonly HashSet<string> played = new HashSet<string>();
		public bool isPlaying { get; private set; }
		public void Play() { isPlaying = true; }
		public void Play(string animation) { isPlaying = true; played.Add(animation); }
		public bool IsPlaying(string animation) { return played.Contains(animation); }
	}

	public class AudioClip : Object
	{
		public float length;
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float time;
		public float volume = 1f;
		public float pitch = 1f;
		public bool isPlaying { get; private set; }
		public void Play() { time = 0f; isPlaying = true; }
		public void Stop() { isPlaying = false; }
	}

	public static class AudioListener
	{
		public static float volume = 1f;
	}
}
