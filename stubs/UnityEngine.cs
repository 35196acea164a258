// Stand-in for the Unity engine: only the members that the game's scripts and the example host
// call. It renders nothing; in the renderer's place it prints what a player would see, a line each.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine {
	// The frame loop that the host's part drives, and the behaviours and timed work of the loaded scene.
	public static class Engine {
		public static List<MonoBehaviour> behaviours = new ();
		internal static List<Func<bool>> tasks = new ();
		internal static double now;
		const double frame = 0.02;

		internal static bool Due (double at) => now >= at - 0.0001;

		internal static void Call (object target, string method) =>
			target.GetType ().GetMethod (method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke (target, null);

		internal static void Awake () {
			foreach (var b in behaviours.ToArray ()) {
				if (b.gameObject.activeSelf && !b.awoken) {
					b.awoken = true;
					Call (b, "Awake");
				}
			}
		}

		public static void Run (float seconds) {
			for (int i = 0; i < Math.Round (seconds / frame); i++) {
				// Unlike Unity, no Start method is ever called and a behaviour has no enabled
				// flag: each one on an active object gets Awake once, then Update every frame.
				Awake ();
				now += frame * Time.timeScale;
				foreach (var b in behaviours.ToArray ()) {
					if (b.gameObject.activeSelf) {
						Call (b, "Update");
					}
				}
				foreach (var task in tasks.ToArray ()) {
					if (!task ()) {
						tasks.Remove (task);
					}
				}
			}
		}
	}

	public class GameObject {
		public string name;
		public Transform transform = new ();
		public bool activeSelf { get; private set; }
		List<Component> components = new ();

		public GameObject (string name, bool active = true) {
			this.name = name;
			activeSelf = active;
		}

		/// <summary>
		/// Unlike Unity, activating an object runs none of its behaviours' Awake at once; that
		/// waits for the next frame of Engine.Run or the next scene load.
		/// </summary>
		public void SetActive (bool value) {
			if (value != activeSelf) {
				Console.WriteLine (name + (value ? " shown" : " hidden"));
			}
			activeSelf = value;
		}

		public T AddComponent<T> () where T : Component, new () {
			var component = new T { gameObject = this };
			components.Add (component);
			if (component is MonoBehaviour behaviour) {
				Engine.behaviours.Add (behaviour);
			}
			return component;
		}

		public T GetComponent<T> () where T : Component => components.Find (c => c is T) as T;
	}

	public class Component {
		public GameObject gameObject;
	}

	public class Transform {
		public Vector3 localScale = Vector3.one;
	}

	public class MonoBehaviour : Component {
		internal bool awoken;

		public T GetComponent<T> () where T : Component => gameObject.GetComponent<T> ();

		public void Invoke (string methodName, float time) {
			double at = Engine.now + time;
			Engine.tasks.Add (() => {
				if (!Engine.Due (at)) {
					return true;
				}
				Engine.Call (this, methodName);
				return false;
			});
		}

		// Runs the routine up to its first yield now, then resumes it each frame once its wait is over.
		public void StartCoroutine (IEnumerator routine) {
			double at = 0;
			Func<bool> step = () => {
				if (!Engine.Due (at)) {
					return true;
				}
				if (!routine.MoveNext ()) {
					return false;
				}
				at = Engine.now + ((routine.Current as WaitForSeconds)?.seconds ?? 0);
				return true;
			};
			if (step ()) {
				Engine.tasks.Add (step);
			}
		}

		public static void print (object message) => Debug.Log (message);
	}

	public class AudioSource : Component {
		public void Play () => Console.WriteLine ("click sound");
	}

	public class WaitForSeconds {
		public float seconds;

		public WaitForSeconds (float seconds) {
			this.seconds = seconds;
		}
	}

	public struct Vector3 {
		public float x, y, z;
		public static Vector3 one => new Vector3 (1, 1, 1);
		public static Vector3 zero => new Vector3 (0, 0, 0);

		public Vector3 (float x, float y, float z) {
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 operator * (Vector3 v, float f) => new Vector3 (v.x * f, v.y * f, v.z * f);
	}

	public class HideInInspector : Attribute {}

	public static class Debug {
		public static void Log (object message) => Console.WriteLine (message);
	}

	// Kept in memory only, for the life of the process.
	public static class PlayerPrefs {
		static Dictionary<string, int> ints = new ();

		public static int GetInt (string key, int defaultValue) => ints.TryGetValue (key, out int value) ? value : defaultValue;

		public static void SetInt (string key, int value) => ints [key] = value;
	}

	public static class Time {
		public static float timeScale = 1;
	}

	public static class Application {
		public static void OpenURL (string url) => Console.WriteLine ("open " + url);
	}
}

namespace UnityEngine.UI {
	public class Button : Component {
		public bool interactable {
			get;
			set {
				field = value;
				Console.WriteLine (gameObject.name + " interactable: " + value);
			}
		} = true;
	}

	public class Text : Component {
		public string text {
			get;
			set {
				field = value;
				Console.WriteLine (gameObject.name + ": " + value);
			}
		}
	}

	public class Image : Component {
		public float fillAmount {
			get;
			set {
				field = value;
				Console.WriteLine (gameObject.name + " fill " + value);
			}
		} = 1;
	}
}

namespace UnityEngine.SceneManagement {
	public struct Scene {
		public string name;
	}

	public static class SceneManager {
		// Set by the host's part, which builds the scene of that name.
		public static Action<string> sceneLoaded;
		static Scene active;

		public static Scene GetActiveScene () => active;

		public static void LoadScene (string sceneName) {
			// Unity finishes a scene load in the next frame; here the old scene's behaviours and
			// pending work are dropped and the new scene is built and awoken before this returns.
			Engine.behaviours.Clear ();
			Engine.tasks.Clear ();
			active.name = sceneName;
			Console.WriteLine ("scene " + sceneName + " loaded");
			sceneLoaded (sceneName);
			Engine.Awake ();
		}
	}
}

// Only the namespace that MainMenuController's using needs.
namespace UnityEngine.Advertisements {}
