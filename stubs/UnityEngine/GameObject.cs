// Stands in for Unity: the scene's objects, their components and the messages sent to them.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {
	public class Object {
		public string name = "";
	}

	public class GameObject : Object {
		public string tag = "Untagged";
		public Transform transform;
		internal List<Component> components = new List<Component> ();
		private bool active = true;

		public GameObject (string name) {
			this.name = name;
			transform = AddComponent<Transform> ();
			PlayerLoop.objects.Add (this);
		}

		public bool activeSelf { get { return active; } }
		public bool activeInHierarchy { get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

		public void SetActive (bool value) {
			// Unlike Unity, which calls OnEnable or OnDisable on the object's scripts when this
			// changes, this stub only sets the flag.
			active = value;
		}

		public T AddComponent<T> () where T : Component, new() {
			T component = new T ();
			component.gameObject = this;
			components.Add (component);
			return component;
		}

		public T GetComponent<T> () where T : Component {
			return components.OfType<T> ().FirstOrDefault ();
		}

		public Component GetComponent (string type) {
			return components.FirstOrDefault (c => c.GetType ().Name == type);
		}

		public void SendMessage (string methodName, object value = null) {
			// As in Unity, a message that no script of the object receives is an error
			if (!PlayerLoop.Send (this, methodName, value)) {
				// Unity reports a missing receiver as a logged error and goes on; this stub
				// throws, which ends the frame being played.
				throw new MissingMethodException ("SendMessage " + methodName + " has no receiver!");
			}
		}
	}

	public class Component : Object {
		public GameObject gameObject;
		public Transform transform { get { return gameObject.transform; } }

		public bool CompareTag (string tag) {
			return gameObject.tag == tag;
		}

		public T GetComponent<T> () where T : Component {
			return gameObject.GetComponent<T> ();
		}

		public T GetComponentInParent<T> () where T : Component {
			for (Transform t = transform; t != null; t = t.parent) {
				T component = t.gameObject.GetComponent<T> ();
				if (component != null) {
					return component;
				}
			}
			return null;
		}

		public void SendMessage (string methodName, object value = null) {
			gameObject.SendMessage (methodName, value);
		}
	}

	public class MonoBehaviour : Component {
		internal bool started;
	}

	public class Transform : Component {
		public Vector3 position;
		public Vector3 localScale = new Vector3 (1, 1, 1);
		public Transform parent;

		public void Translate (Vector3 translation, Space relativeTo) {
			// Only Space.World is used: the translation is in world coordinates
			position = new Vector3 (position.x + translation.x, position.y + translation.y, position.z + translation.z);
		}
	}

	public class Camera : Component {
		public static Camera[] allCameras {
			get { return PlayerLoop.objects.Where (o => o.activeInHierarchy).SelectMany (o => o.components.OfType<Camera> ()).ToArray (); }
		}
	}

	public class Collider : Component {
	}

	public class MeshRenderer : Component {
		public Material material;
	}

	public class Material : Object {
	}

	public enum Space { World }
}
