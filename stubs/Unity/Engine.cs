// Stand-in for Unity's player loop, driven by the host: Engine.Step(seconds) runs one frame (Start before the
// first Update, Update/FixedUpdate/LateUpdate/OnGUI, Invoke, coroutines, delayed Destroy), and
// Application.LoadLevel drops the scene's objects and hands the level name to the host, which builds the scene.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	/// <summary>
	/// Step is the only driver: the scripts are gathered once at the start of each frame, so a
	/// script added during a frame first runs on the next Step, and a level asked for during a
	/// frame is loaded only after that frame ends.
	/// </summary>
	public static class Engine
	{
		static readonly List<GameObject> objects = new List<GameObject>();
		static readonly List<(MonoBehaviour owner, string method, float time)> invokes = new List<(MonoBehaviour, string, float)>();
		static readonly List<Coroutine> coroutines = new List<Coroutine>();
		static readonly List<(Object target, float time)> destroys = new List<(Object, float)>();
		static string pendingLevel;
		static bool stepping;

		/// <summary>The host builds what the named scene holds (scenes are not written here).</summary>
		public static Action<string> LevelLoader;

		/// <summary>Drops every object and all engine state: a fresh player for the next run or test.</summary>
		public static void Reset()
		{
			foreach (GameObject go in objects.ToList()) DestroyNow(go);
			objects.Clear();
			invokes.Clear();
			coroutines.Clear();
			destroys.Clear();
			pendingLevel = null;
			LevelLoader = null;
			Time.time = 0;
			Time.deltaTime = 0;
			Application.loadedLevelName = "";
			Input.Reset();
			PlayerPrefs.DeleteAll();
			Physics.gravity = new Vector3(0, -9.81f, 0);
		}

		internal static void Register(GameObject go) { if (!go.isPrefab) objects.Add(go); }

		internal static IEnumerable<GameObject> LiveObjects() { return objects.Where(g => !g.destroyed).ToList(); }

		/// <summary>Runs one frame of the given length.</summary>
		public static void Step(float seconds)
		{
			stepping = true;
			try
			{
				Time.deltaTime = seconds;
				Time.time += seconds;
				Input.BeginFrame();
				List<MonoBehaviour> scripts = Scripts();
				foreach (MonoBehaviour s in scripts)
					if (Runs(s) && !s.started) { s.started = true; Messages.Call(s, "Start"); }
				// FixedUpdate runs exactly once per Step, whatever the frame's length, and OnGUI
				// once per frame; Unity runs FixedUpdate as many times as fixed steps fit into the
				// frame, possibly none, and OnGUI once per GUI event.
				foreach (string message in new[] { "FixedUpdate", "Update" })
					foreach (MonoBehaviour s in scripts) if (Runs(s) && s.started) Messages.Call(s, message);
				RunInvokes();
				RunCoroutines();
				foreach (MonoBehaviour s in scripts) if (Runs(s) && s.started) Messages.Call(s, "LateUpdate");
				foreach (MonoBehaviour s in scripts) if (Runs(s) && s.started) Messages.Call(s, "OnGUI");
				foreach ((Object target, float time) d in destroys.Where(d => d.time <= Time.time).ToList())
				{
					destroys.Remove(d);
					DestroyNow(d.target);
				}
				Input.EndFrame();
			}
			finally { stepping = false; }
			if (pendingLevel != null) LoadPendingLevel();
		}

		/// <summary>Runs frames of the given length for the given time.</summary>
		public static void Run(float seconds, float frame = 1f / 30)
		{
			for (float t = 0; t < seconds - 1e-5f; t += frame) Step(frame);
		}

		static List<MonoBehaviour> Scripts()
		{
			return objects.Where(g => !g.destroyed && g.activeInHierarchy).SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList();
		}

		static bool Runs(MonoBehaviour s) { return !s.destroyed && s.enabled && s.gameObject.activeInHierarchy; }

		internal static void Activated(GameObject go)
		{
			foreach (Component c in go.GetComponentsInChildren(typeof(Component)).ToList())
			{
				if (c is Behaviour b && b.awoken && b.enabled && c is MonoBehaviour) Messages.Call(c, "OnEnable");
				else Messages.Awaken(c);
			}
		}

		internal static void Schedule(MonoBehaviour owner, string method, float time) { invokes.Add((owner, method, time)); }

		internal static void Unschedule(MonoBehaviour owner, string method)
		{
			invokes.RemoveAll(i => ReferenceEquals(i.owner, owner) && (method == null || i.method == method));
		}

		static void RunInvokes()
		{
			foreach (var i in invokes.Where(i => i.time <= Time.time + 1e-5f).OrderBy(i => i.time).ToList())
			{
				if (!invokes.Remove(i)) continue;
				if (i.owner.destroyed) continue;
				Messages.Call(i.owner, i.method); // as Unity: an Invoke fires on a deactivated object too
			}
		}

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
		{
			Coroutine c = new Coroutine { owner = owner, routine = routine };
			if (!Advance(c)) coroutines.Add(c);
			return c;
		}

		static void RunCoroutines()
		{
			foreach (Coroutine c in coroutines.ToList())
				if (c.owner.destroyed || !c.owner.gameObject.activeInHierarchy) coroutines.Remove(c);
				else if (Ready(c.routine.Current) && Advance(c)) coroutines.Remove(c);
		}

		static bool Ready(object waiting)
		{
			if (waiting is WaitForSeconds w) return Time.time >= w.until;
			if (waiting is WWW www) return www.isDone;
			// Anything else yielded, including a Coroutine from StartCoroutine, resumes on the
			// next frame; Unity waits for a yielded coroutine to finish.
			return true;
		}

		// Moves the routine to its next yield; true when it has finished.
		static bool Advance(Coroutine c)
		{
			bool more = c.routine.MoveNext();
			if (more && c.routine.Current is WaitForSeconds w && w.until < 0) w.until = Time.time + w.seconds;
			return !more;
		}

		internal static void DestroyLater(Object target, float time) { destroys.Add((target, time)); }

		internal static void DestroyNow(Object target)
		{
			if (ReferenceEquals(target, null) || target.destroyed) return;
			if (target is Transform t) target = t.gameObject;
			if (target is GameObject go)
			{
				foreach (Transform child in go.transform.Children()) DestroyNow(child.gameObject);
				foreach (Component c in go.components.Skip(1).ToList()) DestroyNow(c);
				go.transform.destroyed = true;
				go.destroyed = true;
				objects.Remove(go);
				return;
			}
			if (target is MonoBehaviour mb && mb.awoken)
			{
				if (mb.enabled) Messages.Call(mb, "OnDisable");
				Messages.Call(mb, "OnDestroy");
			}
			target.destroyed = true;
			if (target is Component comp) comp.gameObject.components.Remove(comp);
			invokes.RemoveAll(i => ReferenceEquals(i.owner, target));
			coroutines.RemoveAll(c => ReferenceEquals(c.owner, target));
		}

		internal static void RequestLevel(string name)
		{
			pendingLevel = name;
			if (!stepping) LoadPendingLevel();
		}

		static void LoadPendingLevel()
		{
			string name = pendingLevel;
			pendingLevel = null;
			foreach (GameObject go in objects.Where(g => g.transform.parent == null && !g.keptOnLoad).ToList()) DestroyNow(go);
			invokes.RemoveAll(i => i.owner.destroyed);
			Application.loadedLevelName = name;
			LevelLoader?.Invoke(name);
		}
	}

	public static class Time
	{
		public static float time;
		public static float deltaTime;
		/// <summary>
		/// Step never reads fixedDeltaTime, whereas Unity paces its fixed updates by it.
		/// </summary>
		public static float fixedDeltaTime = 0.02f;
	}

	public class WaitForSeconds
	{
		internal readonly float seconds;
		internal float until = -1;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public enum RuntimePlatform { OSXEditor, OSXPlayer, WindowsPlayer, WindowsEditor, IPhonePlayer, Android }

	public static class Application
	{
		public static string loadedLevelName = "";
		public static RuntimePlatform platform = RuntimePlatform.WindowsEditor;
		public static bool isEditor { get { return platform == RuntimePlatform.WindowsEditor || platform == RuntimePlatform.OSXEditor; } }
		public static bool quitRequested;
		public static string openedURL;

		public static void LoadLevel(string name) { Engine.RequestLevel(name); }

		/// <summary>
		/// OpenURL and Quit only record the call in openedURL and quitRequested; unlike Unity,
		/// nothing opens and nothing exits.
		/// </summary>
		public static void OpenURL(string url) { openedURL = url; }

		public static void Quit() { quitRequested = true; }
	}

	public static class Debug
	{
		/// <summary>Where the log goes; the host may silence it.</summary>
		public static Action<string> Output = Console.WriteLine;
		public static void Log(object message) { Output?.Invoke(message?.ToString()); }

		public static void LogError(object message) { Output?.Invoke("Error: " + message); }
	}

	public static class PlayerPrefs
	{
		/// <summary>
		/// Values live only in this process's memory and are gone when it ends; Unity keeps
		/// PlayerPrefs on disk across runs.
		/// </summary>
		static readonly Dictionary<string, object> values = new Dictionary<string, object>();

		public static int GetInt(string key) { return GetInt(key, 0); }
		public static int GetInt(string key, int defaultValue) { return values.TryGetValue(key, out object v) && v is int i ? i : defaultValue; }
		public static void SetInt(string key, int value) { values[key] = value; }
		public static float GetFloat(string key) { return GetFloat(key, 0); }
		public static float GetFloat(string key, float defaultValue) { return values.TryGetValue(key, out object v) && v is float f ? f : defaultValue; }
		public static void SetFloat(string key, float value) { values[key] = value; }
		public static string GetString(string key) { return GetString(key, ""); }
		public static string GetString(string key, string defaultValue) { return values.TryGetValue(key, out object v) && v is string s ? s : defaultValue; }
		public static void SetString(string key, string value) { values[key] = value; }
		public static bool HasKey(string key) { return values.ContainsKey(key); }
		public static void DeleteKey(string key) { values.Remove(key); }
		public static void DeleteAll() { values.Clear(); }
	}
}
