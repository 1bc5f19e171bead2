// Stand-in for the Unity engine's objects and components (UnityEngine): only what the game, the
// example and the tests call. No renderer and no real physics engine.
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {

	public class Object {
		public string name;
		internal bool destroyed;

		// As in Unity, a destroyed object equals null and tests false.
		public static implicit operator bool (Object o) { return !ReferenceEquals (o, null) && !o.destroyed; }
		public static bool operator == (Object a, Object b) { return !a || !b ? !a && !b : ReferenceEquals (a, b); }
		public static bool operator != (Object a, Object b) { return !(a == b); }
		public override bool Equals (object o) { return o is Object b && this == b; }
		public override int GetHashCode () { return base.GetHashCode (); }

		// Clones the GameObject with its children and components, active, in the scene.
		public static Object Instantiate (Object original, Vector3 position, Quaternion rotation) {
			GameObject g = Copy ((GameObject)original, null);
			g.transform.position = position;
			g.transform.rotation = rotation;
			Engine.Log ("spawned " + g.name);
			return g;
		}

		static GameObject Copy (GameObject o, Transform parent) {
			// The clone keeps the original's name, whereas Unity appends (Clone).
			GameObject g = new GameObject (o.name) { tag = o.tag, active = o.active };
			g.transform.parent = parent;
			g.transform.localPosition = o.transform.localPosition;
			g.transform.localRotation = o.transform.localRotation;
			foreach (Component c in o.components.Where (c => !(c is Transform))) {
				// MemberwiseClone is shallow. Reference fields stay shared with the original
				// unless Copied replaces them, and fields that point at the original's own
				// children or components are not redirected to the clone's, unlike Unity's
				// Instantiate.
				Component k = (Component)c.MemberwiseClone ();
				k.gameObject = g;
				k.Copied ();
				g.components.Add (k);
			}
			foreach (Transform t in o.transform.children) {
				Copy (t.gameObject, g.transform);
			}
			return g;
		}

		// Takes effect at the end of the frame, or after t seconds; the earliest time asked wins.
		public static void Destroy (Object obj, float t = 0) {
			// Only GameObjects can be destroyed here, as Kill casts to GameObject; Unity's Destroy
			// also removes a single component.
			if (obj) {
				Engine.Doom (obj, Time.time + t);
			}
		}
	}

	public class GameObject : Object {
		public string tag = "Untagged";
		internal bool active = true;
		internal List<Component> components = new List<Component> ();
		public Transform transform { get; }

		public GameObject (string name) {
			this.name = name;
			transform = AddComponent<Transform> ();
			Engine.objects.Add (this);
		}

		public T AddComponent<T> () where T : Component, new () {
			T c = new T { gameObject = this };
			components.Add (c);
			return c;
		}

		public T GetComponent<T> () where T : class { return components.OfType<T> ().FirstOrDefault (); }
		public bool CompareTag (string t) { return tag == t; }
		public bool activeSelf { get { return active; } }
		public bool activeInHierarchy { get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

		public void SetActive (bool value) {
			if (active != value) {
				active = value;
				Engine.Log ((value ? "shown " : "hidden ") + name);
			}
		}

		// Reaches disabled scripts too, as Unity's does.
		public void SendMessage (string method) {
			// When no script has the method, nothing happens here, whereas Unity's SendMessage
			// logs an error.
			foreach (MonoBehaviour m in components.OfType<MonoBehaviour> ().ToList ()) {
				m.Call (method);
			}
		}

		/// <summary>
		/// Matches the whole name only; Unity's Find also accepts a path with slashes.
		/// </summary>
		public static GameObject Find (string name) { return Engine.objects.FirstOrDefault (o => o.name == name && o.activeInHierarchy); }
		/// <summary>
		/// An undefined tag gives an empty array here, unlike Unity, which throws.
		/// </summary>
		public static GameObject[] FindGameObjectsWithTag (string tag) { return Engine.objects.Where (o => o.tag == tag && o.activeInHierarchy).ToArray (); }
		public static GameObject FindGameObjectWithTag (string tag) { return FindGameObjectsWithTag (tag).FirstOrDefault (); }
		public static GameObject FindWithTag (string tag) { return FindGameObjectWithTag (tag); }
	}

	public class Component : Object {
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public AudioSource audio { get { return GetComponent<AudioSource> (); } }
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody> (); } }
		public T GetComponent<T> () where T : class { return gameObject.GetComponent<T> (); }
		internal virtual void Copied () { }
	}

	public class Behaviour : Component {
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour {
		internal bool started;

		internal override void Copied () { base.Copied (); started = false; }

		// Runs to the first yield at once; WaitForSeconds counts scaled time.
		public void StartCoroutine (IEnumerator routine) { Engine.StartCoroutine (this, routine); }

		public void InvokeRepeating (string method, float time, float repeatRate) { StartCoroutine (Repeat (method, time, repeatRate)); }

		IEnumerator Repeat (string method, float time, float repeatRate) {
			yield return new WaitForSeconds (time);
			while (true) {
				Call (method);
				yield return new WaitForSeconds (repeatRate);
			}
		}

		// Calls a script's message method, private or public, if it has one.
		internal void Call (string method, params object[] args) {
			MethodInfo m = GetType ().GetMethod (method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			m?.Invoke (this, BindingFlags.DoNotWrapExceptions, null, args, null);
		}
	}

	public enum Space { Self }

	public class Transform : Component {
		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;
		Transform parentTransform;
		internal List<Transform> children = new List<Transform> ();

		// Keeps the world position and rotation, as Unity's does.
		public Transform parent {
			get { return parentTransform; }
			set {
				Vector3 p = position;
				Quaternion r = rotation;
				parentTransform?.children.Remove (this);
				parentTransform = value;
				value?.children.Add (this);
				position = p;
				rotation = r;
			}
		}

		public Vector3 position {
			get { return parentTransform is null ? localPosition : parentTransform.position + parentTransform.rotation * localPosition; }
			set { localPosition = parentTransform is null ? value : Quaternion.Inverse (parentTransform.rotation) * (value - parentTransform.position); }
		}

		public Quaternion rotation {
			get { return parentTransform is null ? localRotation : parentTransform.rotation * localRotation; }
			set { localRotation = parentTransform is null ? value : Quaternion.Inverse (parentTransform.rotation) * value; }
		}

		public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler (value); } }
		public Vector3 localEulerAngles { get { return localRotation.eulerAngles; } }
		public Vector3 forward { get { return rotation * Vector3.forward; } }

		// Rotate and Translate work in the object's own space.
		public void Rotate (Vector3 eulers) { localRotation = localRotation * Quaternion.Euler (eulers); }
		public void Rotate (float x, float y, float z, Space relativeTo) { Rotate (new Vector3 (x, y, z)); }
		public void Translate (Vector3 translation) { position += rotation * translation; }
		public void LookAt (Vector3 worldPosition) { rotation = Quaternion.LookRotation (worldPosition - position); }
		public Transform FindChild (string name) { return children.FirstOrDefault (c => c.gameObject.name == name); }
	}

	public class AudioClip : Object {
		public AudioClip (string name) { this.name = name; }
	}

	public class AnimationClip : Object {
	}

	public class AudioSource : Behaviour {
		public AudioClip clip;
		public void Play () { PlayOneShot (clip); }

		// Heard, and so printed, only while the listener's volume is up.
		public void PlayOneShot (AudioClip sound) {
			if (sound != null && AudioListener.volume > 0) {
				Engine.Log ("sound " + sound.name);
			}
		}
	}

	public static class AudioListener {
		public static float volume = 1;
	}

	public class Animator : Behaviour {
		Dictionary<string, bool> values = new Dictionary<string, bool> ();
		internal override void Copied () { base.Copied (); values = new Dictionary<string, bool> (values); }
		/// <summary>
		/// The trigger stays true until it is reset by hand, whereas Unity clears a trigger once a
		/// transition consumes it.
		/// </summary>
		public void SetTrigger (string name) { SetBool (name, true); }
		public bool GetBool (string name) { return values.TryGetValue (name, out bool v) && v; }

		public void SetBool (string name, bool value) {
			if (GetBool (name) != value) {
				Engine.Log (gameObject.name + " " + name + " " + value);
			}
			values[name] = value;
		}
	}

	public enum ForceMode { Impulse }

	// Of mass 1, moved by the frame loop at its velocity.
	public class Rigidbody : Component {
		/// <summary>
		/// No gravity or drag changes the velocity, unlike Unity's default Rigidbody.
		/// </summary>
		public Vector3 velocity;
		public void AddForce (Vector3 force, ForceMode mode) { velocity += force; }
	}

	public class Collider : Component {
	}

	public class SphereCollider : Collider {
		public float radius = 0.5f;
	}

	public struct ContactPoint {
		public Vector3 point;
	}

	public class Collision {
		public Collider collider;
		public ContactPoint[] contacts;
	}

	public struct RaycastHit {
	}

	// Heads straight for its destination at its speed.
	public class NavMeshAgent : Behaviour {
		public float speed = 3.5f;
		Vector3? destination;
		bool moving;

		public bool SetDestination (Vector3 target) {
			destination = target;
			return true;
		}

		internal void Move () {
			if (destination is Vector3 d) {
				Vector3 way = d - transform.position;
				bool arrives = way.magnitude <= speed * Time.deltaTime;
				transform.position = arrives ? d : transform.position + way.normalized * speed * Time.deltaTime;
				if (moving && arrives) {
					Engine.Log (gameObject.name + " reached " + d);
				}
				moving = !arrives;
			}
		}
	}

	public class ExecuteInEditMode : System.Attribute {
	}
}

namespace UnityEngine.UI {

	public class Image : Behaviour {
		public Color color = new Color (1, 1, 1, 1);
	}
}
