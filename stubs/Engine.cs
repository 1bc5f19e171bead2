// Stand-in for the Unity engine's player loop, time, input, device and application (UnityEngine).
// Engine is the stand-in's own driver: the example and the tests run frames through it, and it
// prints what a player would see or hear, one line each with Time.time.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {

	public static class Engine {
		public const float Step = 1f / 60f;
		public static Dictionary<string, Action> levels = new Dictionary<string, Action> ();
		public static bool quit;
		public static List<string> log = new List<string> ();
		internal static List<GameObject> objects = new List<GameObject> ();
		internal static string levelToLoad;
		static List<(MonoBehaviour owner, IEnumerator routine, float at)> routines = new List<(MonoBehaviour, IEnumerator, float)> ();
		static Dictionary<Object, float> doomed = new Dictionary<Object, float> ();
		static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)> ();

		// Leaves out a line that repeats the one before it.
		public static void Log (string line) {
			if (log.LastOrDefault () != line) {
				log.Add (line);
				Console.WriteLine ("{0,7:F2}  {1}", Time.time, line);
			}
		}

		// Keeps a prefab out of the scene: not updated, not found by tag.
		public static GameObject Prefab (GameObject g) {
			objects.Remove (g);
			foreach (Transform t in g.transform.children) {
				Prefab (t.gameObject);
			}
			return g;
		}

		// Starts a new run: empty scene, time 0, full volume, no input.
		public static void Reset () {
			Clear ();
			Time.time = 0;
			Time.timeScale = 1;
			AudioListener.volume = 1;
			Input.axes.Clear ();
			Input.EndFrame ();
			quit = false;
			log.Clear ();
		}

		public static void Run (float seconds) {
			for (int i = 0; i < Math.Round (seconds / Step) && !quit; i++) {
				Frame ();
			}
		}

		/// <summary>
		/// FixedUpdate runs exactly once per frame here, not on its own fixed clock as in Unity.
		/// This loop never calls Awake, OnEnable, LateUpdate or OnDestroy, which Unity does call.
		/// </summary>
		public static void Frame () {
			// Every frame lasts exactly 1/60 s times timeScale, whereas Unity measures the real
			// frame time.
			Time.deltaTime = Step * Time.timeScale;
			Time.time += Time.deltaTime;
			List<MonoBehaviour> scripts = objects.SelectMany (o => o.components.OfType<MonoBehaviour> ()).ToList ();
			foreach (MonoBehaviour m in scripts.Where (m => !m.started)) {
				if (Live (m)) {
					m.started = true;
					m.Call ("Start");
				}
			}
			foreach (MonoBehaviour m in scripts.Where (m => m.started && Live (m))) {
				m.Call ("FixedUpdate");
			}
			Physics ();
			foreach (MonoBehaviour m in scripts.Where (m => m.started && Live (m))) {
				m.Call ("Update");
			}
			foreach (var r in routines.ToList ()) {
				if (!r.owner || !r.owner.gameObject.activeInHierarchy) {
					routines.Remove (r);
				} else if (Time.time >= r.at) {
					routines.Remove (r);
					StartCoroutine (r.owner, r.routine);
				}
			}
			foreach (var d in doomed.Where (d => d.Value <= Time.time).ToList ()) {
				doomed.Remove (d.Key);
				Kill (d.Key, true);
			}
			if (levelToLoad != null) {
				string level = levelToLoad;
				Clear ();
				Application.loadedLevelName = level;
				Log ("loaded " + level);
				levels[level] ();
			}
			Input.EndFrame ();
		}

		static bool Live (MonoBehaviour m) { return m && m.enabled && m.gameObject.activeInHierarchy; }

		internal static void StartCoroutine (MonoBehaviour owner, IEnumerator routine) {
			if (routine.MoveNext ()) {
				// Anything yielded other than WaitForSeconds resumes on the next frame. A yielded
				// nested coroutine is neither run nor waited on, unlike Unity.
				routines.Add ((owner, routine, Time.time + (routine.Current is WaitForSeconds w ? w.seconds : 0)));
			}
		}

		internal static void Doom (Object obj, float at) {
			if (!doomed.TryGetValue (obj, out float asked) || at < asked) {
				doomed[obj] = at;
			}
		}

		static void Kill (Object obj, bool print) {
			GameObject g = (GameObject)obj;
			if (print && g) {
				Log ("destroyed " + g.name);
			}
			g.transform.parent?.children.Remove (g.transform);
			objects.Remove (g);
			g.components.ForEach (c => c.destroyed = true);
			foreach (Transform t in g.transform.children.ToList ()) {
				Kill (t.gameObject, false);
			}
			g.destroyed = true;
		}

		static void Clear () {
			objects.ToList ().ForEach (o => Kill (o, false));
			routines.Clear ();
			doomed.Clear ();
			touching.Clear ();
			levelToLoad = null;
		}

		// Moves bodies and agents; sphere colliders that begin to overlap get OnCollisionEnter on
		// both sides.
		static void Physics () {
			foreach (GameObject o in objects.Where (o => o.activeInHierarchy).ToList ()) {
				Rigidbody body = o.GetComponent<Rigidbody> ();
				if (body) {
					o.transform.position += body.velocity * Time.deltaTime;
				}
				o.GetComponent<NavMeshAgent> ()?.Move ();
			}
			List<SphereCollider> colliders = objects.Where (o => o.activeInHierarchy).SelectMany (o => o.components.OfType<SphereCollider> ()).ToList ();
			HashSet<(Collider, Collider)> now = new HashSet<(Collider, Collider)> ();
			for (int i = 0; i < colliders.Count; i++) {
				for (int j = i + 1; j < colliders.Count; j++) {
					SphereCollider a = colliders[i], b = colliders[j];
					Vector3 pa = a.transform.position, pb = b.transform.position;
					// Contacts are reported even when neither object has a Rigidbody, unlike
					// Unity, which needs one on at least one side.
					if ((pa - pb).magnitude < a.radius + b.radius && now.Add ((a, b)) && !touching.Contains ((a, b))) {
						Collide (a, b, (pa + pb) / 2);
						Collide (b, a, (pa + pb) / 2);
					}
				}
			}
			touching = now;
		}

		static void Collide (Collider self, Collider other, Vector3 point) {
			Collision collision = new Collision { collider = other, contacts = new[] { new ContactPoint { point = point } } };
			foreach (MonoBehaviour m in self.gameObject.components.OfType<MonoBehaviour> ().ToList ()) {
				m.Call ("OnCollisionEnter", collision);
			}
		}
	}

	public class WaitForSeconds {
		internal float seconds;
		public WaitForSeconds (float seconds) { this.seconds = seconds; }
	}

	public static class Time {
		public static float time { get; internal set; }
		public static float deltaTime { get; internal set; }
		public static float timeScale = 1;
	}

	public enum KeyCode { Escape }

	public enum TouchPhase { Moved }

	public struct Touch {
		public TouchPhase phase;
		public Vector2 position;
		public Vector2 deltaPosition;
	}

	// Set by the example and the tests for the next frame; axes are held until changed.
	public static class Input {
		static HashSet<KeyCode> pressed = new HashSet<KeyCode> ();
		public static Dictionary<string, float> axes = new Dictionary<string, float> ();
		public static List<Touch> touches = new List<Touch> ();
		public static bool GetKeyDown (KeyCode key) { return pressed.Contains (key); }
		/// <summary>
		/// Gives the stored value, or 0 for an unknown name, where Unity throws for an axis that is
		/// not set up.
		/// </summary>
		public static float GetAxis (string axisName) { return axes.TryGetValue (axisName, out float v) ? v : 0; }
		public static int touchCount { get { return touches.Count; } }
		public static Touch GetTouch (int index) { return touches[index]; }
		public static void PressKey (KeyCode key) { pressed.Add (key); }

		internal static void EndFrame () {
			pressed.Clear ();
			touches.Clear ();
		}
	}

	public static class Screen {
		/// <summary>
		/// Fixed at 800 by 480 here, whereas Unity reports the real screen size.
		/// </summary>
		public static int width { get { return 800; } }
		public static int height { get { return 480; } }
	}

	public static class Handheld {
		public static void Vibrate () { Engine.Log ("vibrate"); }
	}

	public static class Application {
		public static string loadedLevelName { get; internal set; }

		// Takes effect at the end of the frame: the scene is cleared and the level's builder runs.
		public static void LoadLevel (string name) { Engine.levelToLoad = name; }

		public static void Quit () {
			Engine.Log ("quit");
			Engine.quit = true;
		}
	}
}
