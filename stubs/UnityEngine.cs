// Stand-in for the Unity engine (UnityEngine, UnityEngine.SceneManagement): not Unity, only the types and
// members that the game's scripts, the example host and the tests call, written from how the scripts use
// them. The run-time work (scenes, frames, Invoke, coroutines, triggers, Raycast, Instantiate) is in
// Host.cs. Nothing is rendered, played or simulated as physics.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Object
	{
		public string name { get; set; }
		internal bool destroyed;

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			// Only a GameObject can be copied here; any other Object fails the cast, while Unity's
			// Instantiate also copies a component together with its object.
			return Host.Copy((GameObject)original, position, rotation);
		}

		public static void Destroy(Object obj)
		{
			Host.Destroy(obj);
		}
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool active = true;

		public string tag { get; set; } = "Untagged";
		public Transform transform { get; }
		public bool activeSelf => active;
		internal bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

		public GameObject(string name, params Type[] components)
		{
			this.name = name;
			transform = (Transform)Attach(new Transform());
			foreach (Type type in components)
				Attach((Component)Activator.CreateInstance(type));
			Host.objects.Add(this);
		}

		internal Component Attach(Component component)
		{
			component.gameObject = this;
			components.Add(component);
			return component;
		}

		/// <summary>
		/// Only deactivation sends a message (OnDisable); activating sends nothing here, where
		/// Unity sends OnEnable.
		/// </summary>
		public void SetActive(bool value)
		{
			bool wasActive = activeInHierarchy;
			active = value;
			if (wasActive && !value)
				Disabled();
		}

		void Disabled()
		{
			foreach (Component component in components.ToArray())
				if (component is MonoBehaviour behaviour && behaviour.enabled)
					Host.Send(behaviour, "OnDisable");
			foreach (Transform child in transform.children.ToArray())
				if (child.gameObject.active)
					child.gameObject.Disabled();
		}

		public T GetComponent<T>()
		{
			foreach (Component component in components)
				if (component is T found)
					return found;
			return default;
		}

		public T AddComponent<T>() where T : Component, new()
		{
			return (T)Attach(new T());
		}

		public static GameObject Find(string name)
		{
			return Host.Live().Find(go => go.name == name);
		}

		/// <summary>
		/// A tag that was never defined just matches nothing and gives null here, unlike Unity,
		/// which throws.
		/// </summary>
		public static GameObject FindGameObjectWithTag(string tag)
		{
			return Host.Live().Find(go => go.tag == tag);
		}

		public static GameObject[] FindGameObjectsWithTag(string tag)
		{
			return Host.Live().FindAll(go => go.tag == tag).ToArray();
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		public string tag => gameObject.tag;

		public T GetComponent<T>()
		{
			return gameObject.GetComponent<T>();
		}

		public T GetComponentInParent<T>()
		{
			for (Transform t = transform; t != null; t = t.parent)
			{
				T found = t.gameObject.GetComponent<T>();
				if (found != null)
					return found;
			}
			return default;
		}

		internal Component Clone()
		{
			return (Component)MemberwiseClone();
		}
	}

	public class Behaviour : Component
	{
		public bool enabled { get; set; } = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started;

		public void Invoke(string methodName, float time)
		{
			Host.Schedule(this, methodName, null, time);
		}

		public void StartCoroutine(IEnumerator routine)
		{
			Host.Step(this, routine);
		}

		public static void print(object message)
		{
			Debug.Log(message);
		}
	}

	public class Transform : Component
	{
		internal Vector3 localOffset;
		Transform parentTransform;
		internal readonly List<Transform> children = new List<Transform>();

		public Quaternion rotation { get; set; } = Quaternion.identity;
		public int childCount => children.Count;

		public Vector3 position
		{
			// A child's position is a plain offset: the parent's rotation and scale are ignored,
			// unlike Unity.
			get => parentTransform == null ? localOffset : parentTransform.position + localOffset;
			set => localOffset = parentTransform == null ? value : value - parentTransform.position;
		}

		public Transform parent
		{
			get => parentTransform;
			set
			{
				Vector3 world = position;
				parentTransform?.children.Remove(this);
				parentTransform = value;
				value?.children.Add(this);
				position = world;
			}
		}

		public Transform GetChild(int index)
		{
			return children[index];
		}

		/// <summary>
		/// Moves along world axes, while Unity's Translate(x, y, z) moves along the object's own
		/// axes by default; the two agree only while the rotation is identity.
		/// </summary>
		public void Translate(float x, float y, float z)
		{
			position += new Vector3(x, y, z);
		}

		// Turns the forward axis (0, 0, 1) toward the target: the shortest-arc rotation.
		public void LookAt(Transform target)
		{
			Vector3 d = target.position - position;
			if (d.magnitude == 0)
				return;
			d = d * (1 / d.magnitude);
			Quaternion q = new Quaternion(-d.y, d.x, 0, 1 + d.z);
			float length = (float)Math.Sqrt(q.x * q.x + q.y * q.y + q.w * q.w);
			rotation = length < 1e-6f ? new Quaternion(0, 1, 0, 0) : new Quaternion(q.x / length, q.y / length, 0, q.w / length);
		}
	}

	public struct Vector3
	{
		public float x, y, z;

		public Vector3(float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 zero => new Vector3(0, 0, 0);
		public static Vector3 left => new Vector3(-1, 0, 0);
		public static Vector3 forward => new Vector3(0, 0, 1);
		public float magnitude => (float)Math.Sqrt(x * x + y * y + z * z);

		public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
		public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);

		public static float Distance(Vector3 a, Vector3 b)
		{
			return (a - b).magnitude;
		}

		public static Vector3 MoveTowards(Vector3 current, Vector3 target, float maxDistanceDelta)
		{
			Vector3 step = target - current;
			float distance = step.magnitude;
			if (distance <= maxDistanceDelta || distance == 0)
				return target;
			return current + step * (maxDistanceDelta / distance);
		}
	}

	public struct Quaternion
	{
		public float x, y, z, w;

		public Quaternion(float x, float y, float z, float w)
		{
			this.x = x;
			this.y = y;
			this.z = z;
			this.w = w;
		}

		public static Quaternion identity => new Quaternion(0, 0, 0, 1);
	}

	public struct Color
	{
		public float r, g, b, a;

		public Color(float r, float g, float b, float a)
		{
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}

		public static Color cyan => new Color(0, 1, 1, 1);
	}

	public static class Time
	{
		public static float timeScale { get; set; } = 1;
		public static float deltaTime { get; internal set; }
	}

	public static class Application
	{
		public static int loadedLevel => Host.current;

		public static void LoadLevel(int index)
		{
			Host.Load(index);
		}

		public static void LoadLevel(string name)
		{
			Host.Load(Host.SceneIndex(name));
		}

		/// <summary>
		/// Only writes the URL to standard error; nothing is opened.
		/// </summary>
		public static void OpenURL(string url)
		{
			Console.Error.WriteLine("OpenURL " + url);
		}

		public static void Quit()
		{
			Console.Error.WriteLine("Quit");
			Host.QuitRequested = true;
		}
	}

	/// <summary>
	/// Values live only in memory for this process and are never saved, unlike Unity's PlayerPrefs,
	/// which persist between runs.
	/// </summary>
	public static class PlayerPrefs
	{
		static readonly Dictionary<string, int> ints = new Dictionary<string, int>();
		static readonly Dictionary<string, float> floats = new Dictionary<string, float>();

		public static int GetInt(string key) => ints.TryGetValue(key, out int value) ? value : 0;
		public static void SetInt(string key, int value) => ints[key] = value;
		public static float GetFloat(string key) => floats.TryGetValue(key, out float value) ? value : 0;
		public static void SetFloat(string key, float value) => floats[key] = value;

		public static void DeleteAll()
		{
			ints.Clear();
			floats.Clear();
		}
	}

	public static class Random
	{
		static System.Random generator = new System.Random();

		public static int Range(int min, int max)
		{
			return min >= max ? min : generator.Next(min, max);
		}

		public static void InitState(int seed)
		{
			generator = new System.Random(seed);
		}
	}

	public static class Mathf
	{
		public static float Abs(float f) => Math.Abs(f);
		public static float Round(float f) => (float)Math.Round(f);
	}

	public static class Debug
	{
		public static void Log(object message)
		{
			Console.Error.WriteLine(message);
		}

		// Nothing is drawn: there is no renderer.
		public static void DrawLine(Vector3 start, Vector3 end, Color color)
		{
		}
	}

	public class AudioClip : Object
	{
	}

	public class AudioSource : Behaviour
	{
		public bool mute { get; set; }
		public bool ignoreListenerPause { get; set; }

		// Nothing is played: there is no sound.
		public void PlayOneShot(AudioClip clip)
		{
		}
	}

	public static class AudioListener
	{
		public static bool pause { get; set; }
	}

	public class Material : Object
	{
	}

	public class Sprite : Object
	{
	}

	public class Renderer : Component
	{
		Material[] shared = new Material[0];

		// Like Unity, the getter hands out a copy: a change shows only once the array is set back.
		public Material[] materials
		{
			get => (Material[])shared.Clone();
			set => shared = (Material[])value.Clone();
		}
	}

	public static class RenderSettings
	{
		public static Material skybox { get; set; }
	}

	public class Collider : Behaviour
	{
		public bool isTrigger { get; set; }
	}

	public class BoxCollider : Collider
	{
		public Vector3 center { get; set; }
		public Vector3 size { get; set; } = new Vector3(1, 1, 1);
	}

	public class Collision
	{
	}

	public struct RaycastHit
	{
		public Collider collider { get; internal set; }
		public Vector3 point { get; internal set; }
	}

	public static class Physics
	{
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance)
		{
			return Host.Raycast(origin, direction, out hitInfo, maxDistance);
		}
	}

	public class WaitForSeconds
	{
		internal readonly float seconds;

		public WaitForSeconds(float seconds)
		{
			this.seconds = seconds;
		}
	}
}

namespace UnityEngine.SceneManagement
{
	public struct Scene
	{
		public int buildIndex { get; internal set; }
		public string name { get; internal set; }
	}

	public static class SceneManager
	{
		public static Scene GetActiveScene()
		{
			return new Scene { buildIndex = Host.current, name = Host.SceneName(Host.current) };
		}
	}
}
