// Stand-in for the engine's player loop: the host (the example or a test) builds the scene from
// the project's classes and calls Engine.Frame once a frame. Not the engine itself.
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public static class Engine
	{
		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<Object> toDestroy = new List<Object>();
		internal static readonly List<(MonoBehaviour owner, IEnumerator routine)> coroutines = new List<(MonoBehaviour, IEnumerator)>();
		internal static int pendingLevel = -1;
		internal static AsyncOperation pendingLoad;

		/// <summary>One frame: the audio clock, Awake, Start, Update, FixedUpdate (none while time stands still), coroutines, then due Destroys, a level load and the input's "down" states.</summary>
		public static void Frame(float step = 0.02f)
		{
			Time.deltaTime = step * Time.timeScale;
			Time.time += Time.deltaTime;
			GameObject[] scene = objects.ToArray();
			foreach (AudioSource a in scene.SelectMany(g => g.components).OfType<AudioSource>()) a.Advance(Time.deltaTime);
			Run(scene, "Awake", b => !b.awoken, b => b.awoken = true);
			Run(scene, "Start", b => b.awoken && !b.started, b => b.started = true);
			Run(scene, "Update", b => b.started, b => { });
			if (Time.deltaTime > 0f) Run(scene, "FixedUpdate", b => b.started, b => { });
			foreach (var c in coroutines.ToArray())
				if (!c.owner || !c.routine.MoveNext()) coroutines.Remove(c);
			foreach (Object o in toDestroy.ToArray())
				if (o.destroyAt <= Time.time + 0.0001f) { toDestroy.Remove(o); DestroyNow(o); }
			if (pendingLevel >= 0)
			{
				foreach (GameObject g in objects.ToArray())
					if (g.transform.parent == null && !g.keepOnLoad) DestroyNow(g);
				Application.loadedLevel = pendingLevel;
				pendingLevel = -1;
				if (pendingLoad != null) pendingLoad.isDone = true;
			}
			Input.EndFrame();
		}

		static void Run(GameObject[] scene, string message, System.Func<MonoBehaviour, bool> due, System.Action<MonoBehaviour> mark)
		{
			foreach (GameObject g in scene)
				foreach (MonoBehaviour b in g.components.OfType<MonoBehaviour>().ToArray())
					if (b && b.enabled && g.activeInHierarchy && due(b)) { mark(b); b.Call(message); }
		}

		static void DestroyNow(Object o)
		{
			o.destroyed = true;
			if (o is GameObject g)
			{
				foreach (Transform child in g.transform.children.ToArray()) DestroyNow(child.gameObject);
				g.transform.parent?.children.Remove(g.transform);
				objects.Remove(g);
			}
			else if (o is Component c) c.gameObject.components.Remove(c);
		}

		/// <summary>Empties the scene and every record, for the host to start afresh.</summary>
		public static void Reset()
		{
			objects.Clear();
			toDestroy.Clear();
			coroutines.Clear();
			pendingLevel = -1;
			pendingLoad = null;
			PlayerPrefs.values.Clear();
			Physics.ignored.Clear();
			Input.Clear();
			Time.time = 0f;
			Time.timeScale = 1f;
			Application.loadedLevel = 0;
			Application.loadedLevelName = "";
			Application.quitRequested = false;
			Application.openedURL = null;
			AudioListener.volume = 1f;
			RenderSettings.ambientIntensity = 1f;
			Cursor.visible = true;
			Cursor.lockState = CursorLockMode.None;
			UnityStandardAssets.ImageEffects.Blur.iterations = 3f;
			UnityStandardAssets.ImageEffects.SimulateColorBlindness.type = default;
		}
	}
}
