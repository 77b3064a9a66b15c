// Stands in for Unity: the part of the player loop that runs the scripts, with time, keys, the log and quitting.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	public static class PlayerLoop {
		internal static List<GameObject> objects = new List<GameObject> ();
		private static HashSet<(Collider, Collider)> contacts = new HashSet<(Collider, Collider)> ();

		// Empties the scene, so that a new one can be built
		public static void Clear () {
			objects.Clear ();
			contacts.Clear ();
			Time.time = 0;
			GUI.drawn.Clear ();
			Application.hasQuit = false;
		}

		// Plays one frame with these keys held and, if given, a mouse click at that GUI point
		public static void Step (KeyCode[] keys, Vector2? click = null) {
			// Time goes on by deltaTime; where float rounding would make the step shorter, it is rounded up,
			// so that scripts comparing time differences with deltaTime see whole frames
			float time = Time.time + Time.deltaTime;
			Time.time = time - Time.time < Time.deltaTime ? MathF.BitIncrement (time) : time;
			Input.held = keys;
			GUI.click = click;
			foreach (MonoBehaviour behaviour in Behaviours ()) {
				if (!behaviour.started && behaviour.gameObject.activeInHierarchy) {
					behaviour.started = true;
					Call (behaviour, "Start", null);
				}
			}
			Triggers ();
			Run ("Update");
			GUI.drawn.Clear ();
			Run ("OnGUI");
		}

		// Sends a message to each script of the object that has the method; false when none has it
		internal static bool Send (GameObject target, string methodName, object value) {
			bool received = false;
			foreach (MonoBehaviour behaviour in target.components.OfType<MonoBehaviour> ().ToList ()) {
				received |= Call (behaviour, methodName, value);
			}
			return received;
		}

		private static bool Call (MonoBehaviour behaviour, string methodName, object value) {
			MethodInfo method = behaviour.GetType ().GetMethod (methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (method == null) {
				return false;
			}
			object[] arguments = method.GetParameters ().Length == 0 ? null : new[] { value };
			method.Invoke (behaviour, BindingFlags.DoNotWrapExceptions, null, arguments, null);
			return true;
		}

		private static List<MonoBehaviour> Behaviours () {
			return objects.SelectMany (o => o.components.OfType<MonoBehaviour> ()).ToList ();
		}

		private static void Run (string methodName) {
			foreach (MonoBehaviour behaviour in Behaviours ()) {
				if (behaviour.gameObject.activeInHierarchy) {
					Call (behaviour, methodName, null);
				}
			}
		}

		private static void Triggers () {
			// Colliders are boxes of localScale around their position; an inactive one leaves its contacts without an exit
			List<Collider> colliders = objects.Where (o => o.activeInHierarchy).SelectMany (o => o.components.OfType<Collider> ()).ToList ();
			contacts.RemoveWhere (c => !colliders.Contains (c.Item1) || !colliders.Contains (c.Item2));
			for (int i = 0; i < colliders.Count; i++) {
				for (int j = i + 1; j < colliders.Count; j++) {
					Transform a = colliders[i].transform, b = colliders[j].transform;
					bool touching = Math.Abs (a.position.x - b.position.x) * 2 < a.localScale.x + b.localScale.x
						&& Math.Abs (a.position.y - b.position.y) * 2 < a.localScale.y + b.localScale.y
						&& Math.Abs (a.position.z - b.position.z) * 2 < a.localScale.z + b.localScale.z;
					if (touching ? contacts.Add ((colliders[i], colliders[j])) : contacts.Remove ((colliders[i], colliders[j]))) {
						string methodName = touching ? "OnTriggerEnter" : "OnTriggerExit";
						Send (a.gameObject, methodName, colliders[j]);
						Send (b.gameObject, methodName, colliders[i]);
					}
				}
			}
		}
	}

	public static class Time {
		public static float time { get; internal set; }
		public static float deltaTime { get { return 0.02f; } }
	}

	public static class Input {
		internal static KeyCode[] held = new KeyCode[0];

		public static bool anyKey { get { return held.Length > 0; } }

		public static bool GetKey (KeyCode key) {
			return held.Contains (key);
		}
	}

	public enum KeyCode { W, A, S, D, I, UpArrow, DownArrow, RightArrow, LeftArrow }

	public static class Debug {
		public static void Log (object message) {
			Console.WriteLine (message);
		}
	}

	public static class Application {
		public static bool hasQuit { get; internal set; }

		public static void Quit () {
			hasQuit = true;
		}
	}
}
