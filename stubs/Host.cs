// Stand-in for the Unity player loop (not Unity): the host registers the scenes in build order and advances
// frames; this runs what Unity runs for the game's scripts: scene loading at the end of a frame, Awake,
// Start, Update and OnDisable, Invoke and coroutines on scaled time, trigger enter and exit from
// overlapping boxes, Raycast against the same boxes, and Instantiate copying a hierarchy.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.ExceptionServices;
using UnityEngine.Advertisements;

namespace UnityEngine
{
	public static class Host
	{
		class Timer
		{
			public MonoBehaviour owner;
			public string method;
			public IEnumerator routine;
			public double due;
		}

		static readonly List<(string name, Action build)> scenes = new List<(string, Action)>();
		internal static readonly List<GameObject> objects = new List<GameObject>();
		static readonly List<Timer> timers = new List<Timer>();
		static HashSet<(Collider, Collider)> overlaps = new HashSet<(Collider, Collider)>();
		static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
		internal static int current = -1;
		static int pending = -1;
		static bool inFrame;
		static double clock;

		// Set by Application.Quit: the host's frame loop ends.
		public static bool QuitRequested { get; internal set; }

		public static void AddScene(string name, Action build)
		{
			scenes.Add((name, build));
		}

		// For tests: forgets the scenes, their objects, timers and overlaps, and any ad made ready.
		public static void Reset()
		{
			scenes.Clear();
			objects.Clear();
			timers.Clear();
			overlaps.Clear();
			current = pending = -1;
			inFrame = QuitRequested = false;
			clock = 0;
			Advertisement.ready = false;
		}

		internal static int SceneIndex(string name) => scenes.FindIndex(s => s.name == name);
		internal static string SceneName(int index) => index < 0 ? "" : scenes[index].name;
		internal static List<GameObject> Live() => objects.FindAll(go => go.activeInHierarchy);

		internal static void Load(int index)
		{
			if (index < 0 || index >= scenes.Count)
				throw new ArgumentException("Scene " + index + " is not in the build");
			if (inFrame)
				pending = index;
			else
				LoadNow(index);
		}

		/// <summary>
		/// Old objects get no OnDisable or OnDestroy, unlike Unity, which sends both when a scene
		/// unloads.
		/// </summary>
		static void LoadNow(int index)
		{
			foreach (GameObject go in objects)
				go.destroyed = true;
			objects.Clear();
			timers.Clear();
			overlaps.Clear();
			current = index;
			scenes[index].build();
			foreach (GameObject go in objects.ToArray())
				AwakeAll(go);
		}

		static void AwakeAll(GameObject go)
		{
			if (go.activeInHierarchy)
				foreach (Component component in go.components.ToArray())
					if (component is MonoBehaviour behaviour)
						Awake(behaviour);
		}

		static void Awake(MonoBehaviour behaviour)
		{
			if (behaviour.awoken)
				return;
			behaviour.awoken = true;
			Send(behaviour, "Awake");
		}

		// One frame of the given seconds: Start, Update, due Invokes and coroutines, triggers, then a
		// scene load asked for during the frame.
		public static void Frame(float seconds)
		{
			inFrame = true;
			try
			{
				Time.deltaTime = seconds * Time.timeScale;
				// A behaviour that is activated or added after the load gets Awake only here,
				// before Start in the next frame; Unity sends Awake and OnEnable at once, and no
				// OnEnable is ever sent here.
				EachBehaviour(b =>
				{
					if (b.started)
						return;
					Awake(b);
					b.started = true;
					Send(b, "Start");
				});
				EachBehaviour(b =>
				{
					if (b.started)
						Send(b, "Update");
				});
				clock += Time.deltaTime;
				// The clock moves before this pass, so a wait set in this frame's Start or Update
				// that is no longer than deltaTime ends in this same frame: a yield null resumes
				// at once, not in the next frame as in Unity.
				foreach (Timer timer in timers.FindAll(t => t.due <= clock + 1e-6))
				{
					timers.Remove(timer);
					if (timer.owner.gameObject.destroyed)
						continue;
					if (timer.routine != null)
						Step(timer.owner, timer.routine);
					else
						Send(timer.owner, timer.method);
				}
				Triggers();
			}
			finally
			{
				inFrame = false;
			}
			if (pending >= 0)
			{
				int index = pending;
				pending = -1;
				LoadNow(index);
			}
		}

		static void EachBehaviour(Action<MonoBehaviour> action)
		{
			foreach (GameObject go in objects.ToArray())
				foreach (Component component in go.components.ToArray())
					if (component is MonoBehaviour behaviour && behaviour.enabled && !go.destroyed && go.activeInHierarchy)
						action(behaviour);
		}

		internal static void Schedule(MonoBehaviour owner, string method, IEnumerator routine, float seconds)
		{
			timers.Add(new Timer { owner = owner, method = method, routine = routine, due = clock + seconds });
		}

		// Runs a coroutine to its next yield; WaitForSeconds waits on scaled time, anything else a frame.
		internal static void Step(MonoBehaviour owner, IEnumerator routine)
		{
			if (routine.MoveNext())
				Schedule(owner, null, routine, routine.Current is WaitForSeconds wait ? wait.seconds : 0);
		}

		// Calls a message (Start, Update, an Invoke's method, ...) on a behaviour if its class has one,
		// private or not.
		internal static void Send(MonoBehaviour behaviour, string name, params object[] args)
		{
			Type type = behaviour.GetType();
			if (!methods.TryGetValue((type, name), out MethodInfo method))
			{
				for (Type t = type; method == null && t != typeof(MonoBehaviour); t = t.BaseType)
					method = Array.Find(t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly),
						m => m.Name == name && m.GetParameters().Length == args.Length);
				methods[(type, name)] = method;
			}
			try
			{
				method?.Invoke(behaviour, args);
			}
			catch (TargetInvocationException e)
			{
				ExceptionDispatchInfo.Capture(e.InnerException).Throw();
			}
		}

		static List<BoxCollider> Colliders()
		{
			List<BoxCollider> found = new List<BoxCollider>();
			foreach (GameObject go in objects)
				if (go.activeInHierarchy)
					foreach (Component component in go.components)
						if (component is BoxCollider box && box.enabled)
							found.Add(box);
			return found;
		}

		static GameObject Root(Component component)
		{
			Transform t = component.transform;
			while (t.parent != null)
				t = t.parent;
			return t.gameObject;
		}

		/// <summary>
		/// Boxes stay axis-aligned: the transform's rotation is ignored here and in Raycast, unlike
		/// Unity's BoxCollider.
		/// </summary>
		static bool Overlap(BoxCollider a, BoxCollider b)
		{
			Vector3 d = (a.transform.position + a.center) - (b.transform.position + b.center);
			Vector3 reach = (a.size + b.size) * 0.5f;
			return Math.Abs(d.x) < reach.x && Math.Abs(d.y) < reach.y && Math.Abs(d.z) < reach.z;
		}

		/// <summary>
		/// Trigger messages need no Rigidbody here, unlike Unity, where one of the two objects must
		/// have one.
		/// </summary>
		static void Triggers()
		{
			List<BoxCollider> live = Colliders();
			HashSet<(Collider, Collider)> now = new HashSet<(Collider, Collider)>();
			for (int i = 0; i < live.Count; i++)
				for (int j = i + 1; j < live.Count; j++)
					if ((live[i].isTrigger || live[j].isTrigger) && Root(live[i]) != Root(live[j]) && Overlap(live[i], live[j]))
						now.Add((live[i], live[j]));
			HashSet<Collider> present = new HashSet<Collider>(live);
			HashSet<(Collider, Collider)> before = overlaps;
			overlaps = now;
			foreach ((Collider a, Collider b) in before)
				if (!now.Contains((a, b)) && present.Contains(a) && present.Contains(b))
					Notify(a, b, "OnTriggerExit");
			foreach ((Collider a, Collider b) in now)
				if (!before.Contains((a, b)))
					Notify(a, b, "OnTriggerEnter");
		}

		// Each side hears of the other: its own object and, for a collider on a child, its root object too.
		static void Notify(Collider a, Collider b, string message)
		{
			foreach ((Collider self, Collider other) in new[] { (a, b), (b, a) })
			{
				GameObject root = Root(self);
				foreach (GameObject go in root == self.gameObject ? new[] { root } : new[] { self.gameObject, root })
					foreach (Component component in go.components.ToArray())
						if (component is MonoBehaviour behaviour && !go.destroyed && !other.gameObject.destroyed)
							Send(behaviour, message, other);
			}
		}

		// The nearest box hit within maxDistance; a box the ray starts inside is not hit, as in Unity.
		internal static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance)
		{
			hitInfo = default;
			Vector3 d = direction * (1 / direction.magnitude);
			float best = maxDistance;
			bool found = false;
			foreach (BoxCollider box in Colliders())
			{
				Vector3 c = box.transform.position + box.center;
				float near = float.NegativeInfinity, far = float.PositiveInfinity;
				float[] o = { origin.x, origin.y, origin.z }, dir = { d.x, d.y, d.z };
				float[] lo = { c.x - box.size.x / 2, c.y - box.size.y / 2, c.z - box.size.z / 2 };
				float[] hi = { c.x + box.size.x / 2, c.y + box.size.y / 2, c.z + box.size.z / 2 };
				for (int axis = 0; axis < 3; axis++)
				{
					if (dir[axis] == 0)
					{
						if (o[axis] < lo[axis] || o[axis] > hi[axis])
							far = float.NegativeInfinity;
						continue;
					}
					float t1 = (lo[axis] - o[axis]) / dir[axis], t2 = (hi[axis] - o[axis]) / dir[axis];
					near = Math.Max(near, Math.Min(t1, t2));
					far = Math.Min(far, Math.Max(t1, t2));
				}
				if (near <= far && near > 0 && near <= best)
				{
					best = near;
					found = true;
					hitInfo = new RaycastHit { collider = box, point = origin + d * near };
				}
			}
			return found;
		}

		// Copies the object with its children and components; references into the copied hierarchy
		// point at the copies, arrays are the copy's own. The copy is active and awake at once.
		internal static GameObject Copy(GameObject original, Vector3 position, Quaternion rotation)
		{
			Dictionary<object, object> map = new Dictionary<object, object>();
			GameObject copy = Clone(original, null, map);
			foreach (object made in map.Values)
				if (made is Component component && !(made is Transform))
					Remap(component, map);
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			// The copy is always active and keeps the original's name, unlike Unity, which copies
			// the active state and appends (Clone) to the name.
			copy.active = true;
			foreach (object made in map.Values)
				if (made is GameObject go)
					AwakeAll(go);
			return copy;
		}

		static GameObject Clone(GameObject source, Transform parent, Dictionary<object, object> map)
		{
			GameObject go = new GameObject(source.name) { tag = source.tag, active = source.active };
			map[source] = go;
			map[source.transform] = go.transform;
			go.transform.parent = parent;
			go.transform.localOffset = source.transform.localOffset;
			go.transform.rotation = source.transform.rotation;
			foreach (Component component in source.components)
			{
				if (component is Transform)
					continue;
				Component clone = component.Clone();
				if (clone is MonoBehaviour behaviour)
					behaviour.awoken = behaviour.started = false;
				map[component] = go.Attach(clone);
			}
			foreach (Transform child in source.transform.children)
				Clone(child.gameObject, go.transform, map);
			return go;
		}

		static void Remap(Component component, Dictionary<object, object> map)
		{
			for (Type t = component.GetType(); t != typeof(Object); t = t.BaseType)
				foreach (FieldInfo field in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					object value = field.GetValue(component);
					if (value is Object && map.TryGetValue(value, out object mapped))
						field.SetValue(component, mapped);
					else if (value is Object[] array)
					{
						array = (Object[])array.Clone();
						for (int i = 0; i < array.Length; i++)
							if (array[i] != null && map.TryGetValue(array[i], out mapped))
								array[i] = (Object)mapped;
						field.SetValue(component, array);
					}
				}
		}

		/// <summary>
		/// Removal is immediate and sends no OnDisable or OnDestroy, unlike Unity, which destroys
		/// after the current Update loop and sends both.
		/// </summary>
		internal static void Destroy(Object obj)
		{
			if (obj is Component component)
			{
				component.gameObject.components.Remove(component);
				return;
			}
			GameObject go = (GameObject)obj;
			go.transform.parent?.children.Remove(go.transform);
			Kill(go);
		}

		static void Kill(GameObject go)
		{
			go.destroyed = true;
			objects.Remove(go);
			foreach (Transform child in go.transform.children)
				Kill(child.gameObject);
		}
	}
}
