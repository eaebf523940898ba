// Stand-in for the engine's rendering, sound and animation: nothing is drawn or heard; materials
// are named placeholders, and playing only records, for a test to read; a playing sound's clock
// advances with the frames.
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
		float level = 1f;
		public float volume { get { return level; } set { level = Mathf.Clamp(value, 0f, 1f); } }
		public float pitch = 1f;
		public bool isPlaying { get; private set; }
		public void Play() { time = 0f; isPlaying = true; }
		public void Stop() { isPlaying = false; }

		/// <summary>A playing source's time moves on by deltaTime times pitch; at its clip's end it stops (with no clip, or one of no length, it keeps playing).</summary>
		internal void Advance(float deltaTime)
		{
			if (!isPlaying) return;
			time += deltaTime * pitch;
			if (clip != null && clip.length > 0f && time >= clip.length) Stop();
		}
	}

	public static class AudioListener
	{
		public static float volume = 1f;
	}
}
