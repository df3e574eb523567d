// A stand-in for Unity: the host's side of the engine (Engine is not a Unity API), Time and coroutines.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	public static class Engine {
		internal const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
		internal static List<GameObject> objects = new List<GameObject>();
		internal static List<MonoBehaviour> starting = new List<MonoBehaviour>();
		static List<(IEnumerator routine, float at)> waiting = new List<(IEnumerator, float)>();

		// One frame: Start where it is due, then time passes, Update runs, the coroutines that are due go on and PlayerPrefs are written.
		public static void Advance (float seconds) {
			foreach (var b in starting.ToArray()) {
				if (!b || !b.gameObject.activeInHierarchy) continue;
				starting.Remove(b);
				b.started = true;
				Call(b, "Start");
			}
			Time.deltaTime = seconds;
			Time.time += seconds;
			foreach (var g in objects.ToArray())
				foreach (var b in g.components.OfType<MonoBehaviour>().ToArray())
					if (b.started && g.activeInHierarchy) Call(b, "Update");
			foreach (var w in waiting.ToArray()) {
				if (w.at > Time.time) continue;
				waiting.Remove(w);
				Resume(w.routine);
			}
			PlayerPrefs.Save();
		}

		// Forgets every object, coroutine and the time, as a new start of the program would.
		public static void Reset () {
			foreach (var g in objects.ToArray()) Object.Destroy(g);
			starting.Clear();
			waiting.Clear();
			Time.time = Time.deltaTime = 0;
		}

		internal static void Resume (IEnumerator routine) {
			if (routine.MoveNext())
				waiting.Add((routine, Time.time + ((routine.Current as WaitForSeconds)?.seconds ?? 0)));
		}

		internal static bool Call (MonoBehaviour b, string methodName, params object[] args) {
			var m = b.GetType().GetMethods(flags).FirstOrDefault(i => i.Name == methodName && i.GetParameters().Length == args.Length);
			m?.Invoke(b, BindingFlags.DoNotWrapExceptions, null, args, null);
			return m != null;
		}
	}

	public static class Time {
		public static float time { get; internal set; }
		public static float deltaTime { get; internal set; }
	}

	public class WaitForSeconds {
		internal float seconds;
		public WaitForSeconds (float seconds) { this.seconds = seconds; }
	}
}
