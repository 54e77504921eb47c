// Stand-in for the Unity engine's player loop (UnityEngine): the host builds scenes and runs
// frames through it; it calls the scripts' lifecycle methods by reflection, as Unity does, and
// runs coroutines.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Player
	{
		internal static readonly List<GameObject> live = new List<GameObject>();
		internal static bool building;
		internal static int pendingScene = -1;
		static readonly List<Routine> routines = new List<Routine>();
		static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

		class Routine
		{
			public MonoBehaviour owner;
			public readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
			public float wait;
		}

		internal static void Register(GameObject go) { live.Add(go); }

		/// <summary>Calls a lifecycle method (private ones too) if the script has it.</summary>
		internal static void Call(Component c, string method)
		{
			var key = (c.GetType(), method);
			if (!methods.TryGetValue(key, out MethodInfo m))
			{
				for (Type t = c.GetType(); m == null && t != typeof(MonoBehaviour) && t != null; t = t.BaseType)
					m = t.GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
				methods[key] = m;
			}
			if (m == null) return;
			try { m.Invoke(c, null); }
			catch (TargetInvocationException e) { Debug.LogException(e.InnerException); }
		}

		/// <summary>Awake the first time, then OnEnable while the behaviour is enabled.</summary>
		internal static void Wake(Component c)
		{
			if (!(c is Behaviour b) || c.destroyed) return;
			if (!b.awoken)
			{
				b.awoken = true;
				Call(b, "Awake");
			}
			if (b.enabled && !b.destroyed && b.gameObject.activeInHierarchy) Call(b, "OnEnable");
		}

		internal static void WakeAll(GameObject go)
		{
			if (!go.destroyed && go.activeInHierarchy)
				foreach (var c in go.components.ToList()) Wake(c);
		}

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
		{
			var r = new Routine { owner = owner };
			r.stack.Push(routine);
			if (Advance(r)) routines.Add(r);
			return new Coroutine();
		}

		/// <summary>
		/// Runs a coroutine to its next wait: null or a number waits a frame, WaitForSeconds waits
		/// scaled time, and a yielded IEnumerator runs to its end first. False once it has ended.
		/// </summary>
		static bool Advance(Routine r)
		{
			while (r.stack.Count > 0)
			{
				var top = r.stack.Peek();
				if (!top.MoveNext())
				{
					r.stack.Pop();
					continue;
				}
				if (top.Current is IEnumerator nested) r.stack.Push(nested);
				else
				{
					if (top.Current is WaitForSeconds w) r.wait = w.seconds;
					return true;
				}
			}
			return false;
		}

		static IEnumerable<Behaviour> Running()
		{
			return live.ToList().Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<Behaviour>()).Where(b => b.enabled && b.awoken).ToList();
		}

		static bool Runs(Behaviour b) { return !b.destroyed && b.enabled && b.gameObject.activeInHierarchy; }

		/// <summary>One frame: a pending scene load, Start, Update, coroutines, LateUpdate.</summary>
		public static void Frame()
		{
			if (pendingScene >= 0) LoadPending();
			Time.deltaTime = Time.unscaledDeltaTime * Time.timeScale;
			foreach (var b in Running().Where(b => !b.started))
				if (Runs(b) && !b.started)
				{
					b.started = true;
					Call(b, "Start");
				}
			foreach (var b in Running()) if (Runs(b)) Call(b, "Update");
			foreach (var r in routines.ToList())
			{
				if (r.owner.destroyed || !r.owner.gameObject.activeInHierarchy)
				{
					routines.Remove(r);
					continue;
				}
				if (r.wait > 0 && (r.wait -= Time.deltaTime) > 0) continue;
				r.wait = 0;
				if (!Advance(r)) routines.Remove(r);
			}
			foreach (var b in Running()) if (Runs(b)) Call(b, "LateUpdate");
			Input.EndFrame();
		}

		public static void Frames(int count)
		{
			for (int i = 0; i < count; i++) Frame();
		}

		/// <summary>
		/// Ends the old scene's objects but those kept with DontDestroyOnLoad, lets the host build
		/// the new scene, then wakes what it built.
		/// </summary>
		static void LoadPending()
		{
			int index = pendingScene;
			pendingScene = -1;
			foreach (var go in live.ToList())
				if (!go.destroyed && go.transform.parent == null && !go.keep) go.DestroyTree();
			SceneManagement.SceneManager.active = index;
			int first = live.Count;
			building = true;
			try { SceneManagement.SceneManager.scenes[index].build(); }
			finally { building = false; }
			foreach (var go in live.Skip(first).ToList()) WakeAll(go);
		}

		/// <summary>Quitting: OnApplicationQuit on every running script, then prefs are saved.</summary>
		public static void Quit()
		{
			foreach (var b in Running()) Call(b, "OnApplicationQuit");
			PlayerPrefs.Save();
		}
	}

	public class Coroutine { }

	public class WaitForSeconds
	{
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}
}
