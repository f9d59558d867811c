// A plain stand-in for the Unity 4 engine loop, which can't be had here: the one call a frame the
// host makes, level loading, Instantiate, invokes, coroutines, trigger contacts, time, input and
// PlayerPrefs.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		internal static List<GameObject> objects = new List<GameObject>();
		internal static List<GameObject> destroying = new List<GameObject>();
		internal static List<Call> calls = new List<Call>();
		internal static int frame;
		static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();
		static bool loading;

		// An invoke, or a coroutine when it has a routine.
		internal class Call
		{
			internal MonoBehaviour behaviour;
			internal string method;
			internal IEnumerator routine;
			internal float time, repeat;
			internal int frame;
		}

		// One frame: Start, Update, invokes and coroutines, LateUpdate, triggers, destroys, level load.
		public static void Step(float seconds)
		{
			frame++;
			Time.deltaTime = seconds * Time.timeScale;
			Time.time += Time.deltaTime;
			Send(null);
			Send("Update");
			foreach(Call call in calls.ToArray())
			{
				if(calls.Contains(call) && call.frame < frame && call.time <= Time.time)
				{
					Resume(call);
				}
			}
			Send("LateUpdate");
			Touch();
			Purge();
			Input.mouseDown = Input.mouseUp = false;
			if(Application.asked != null)
			{
				Load();
			}
		}

		// Takes a template out of the level: it gets no messages, is not found and touches nothing.
		public static GameObject Prefab(GameObject root)
		{
			foreach(GameObject part in Hierarchy(root))
			{
				part.template = true;
				objects.Remove(part);
			}
			return root;
		}

		internal static IEnumerable<GameObject> Hierarchy(GameObject root)
		{
			List<GameObject> parts = new List<GameObject> { root };
			foreach(Transform child in root.transform.children)
			{
				parts.AddRange(Hierarchy(child.gameObject));
			}
			return parts;
		}

		static List<MonoBehaviour> Behaviours(IEnumerable<GameObject> parts)
		{
			List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
			foreach(GameObject part in parts)
			{
				if(part.activeInHierarchy && !part.template && !part.destroyed)
				{
					behaviours.AddRange(part.components.OfType<MonoBehaviour>());
				}
			}
			return behaviours;
		}

		static void Send(string message)
		{
			foreach(MonoBehaviour behaviour in Behaviours(objects.ToArray()))
			{
				if(behaviour.gameObject.activeInHierarchy && !behaviour.started)
				{
					behaviour.started = true;
					behaviour.Send("Start");
				}
				if(behaviour.gameObject.activeInHierarchy && message != null)
				{
					behaviour.Send(message);
				}
			}
		}

		internal static void Enable(IEnumerable<GameObject> parts)
		{
			if(loading)
			{
				return;
			}
			foreach(MonoBehaviour behaviour in Behaviours(parts))
			{
				if(!behaviour.awoken)
				{
					behaviour.awoken = true;
					behaviour.Send("Awake");
				}
				behaviour.Send("OnEnable");
			}
		}

		// Deactivation stops coroutines; invokes go on.
		internal static void Disable(GameObject root)
		{
			foreach(MonoBehaviour behaviour in Behaviours(Hierarchy(root)))
			{
				if(behaviour.awoken)
				{
					behaviour.Send("OnDisable");
					calls.RemoveAll(c => c.behaviour == behaviour && c.routine != null);
				}
			}
		}

		internal static void Resume(Call call)
		{
			calls.Remove(call);
			call.frame = frame;
			if(call.routine != null)
			{
				if(call.routine.MoveNext())
				{
					WaitForSeconds wait = call.routine.Current as WaitForSeconds;
					// Any other yielded value, a nested coroutine included, resumes next frame; in
					// Unity, a yielded coroutine waits until that coroutine ends.
					call.time = Time.time + (wait == null ? 0 : wait.seconds);
					calls.Add(call);
				}
				return;
			}
			if(call.repeat >= 0)
			{
				call.time += call.repeat;
				calls.Add(call);
			}
			call.behaviour.Send(call.method);
		}

		// Colliders of an object with a CharacterController, or of its children, against the others.
		static void Touch()
		{
			List<Collider> moving = new List<Collider>(), others = new List<Collider>();
			foreach(GameObject o in objects)
			{
				if(o.activeInHierarchy)
				{
					foreach(Collider collider in o.components.OfType<Collider>())
					{
						(Moves(o) ? moving : others).Add(collider);
					}
				}
			}
			HashSet<(Collider, Collider)> now = new HashSet<(Collider, Collider)>();
			foreach(Collider a in moving)
			{
				foreach(Collider b in others)
				{
					if(a.Overlaps(b))
					{
						now.Add((a, b));
					}
				}
			}
			foreach((Collider a, Collider b) in now)
			{
				if(!touching.Contains((a, b)))
				{
					// This stub sends only OnTriggerEnter, for any overlap, with no isTrigger
					// check; Unity also sends OnTriggerStay and OnTriggerExit.
					Enter(a, b);
					Enter(b, a);
				}
			}
			touching = now;
		}

		static bool Moves(GameObject o)
		{
			return o.GetComponent<CharacterController>() != null || (o.transform.parent != null && Moves(o.transform.parent.gameObject));
		}

		static void Enter(Collider collider, Collider other)
		{
			foreach(MonoBehaviour behaviour in Behaviours(new GameObject[] { collider.gameObject }))
			{
				if(behaviour.gameObject.activeInHierarchy && other.gameObject.activeInHierarchy)
				{
					behaviour.Send("OnTriggerEnter", other);
				}
			}
		}

		static void Purge()
		{
			foreach(GameObject root in destroying)
			{
				Disable(root);
				foreach(GameObject part in Hierarchy(root))
				{
					// Destroyed objects get OnDisable but no OnDestroy, unlike Unity, which sends
					// OnDestroy to their scripts.
					part.destroyed = true;
					objects.Remove(part);
					calls.RemoveAll(c => c.behaviour.gameObject == part);
				}
				root.transform.parent = null;
			}
			destroying.Clear();
		}

		// The level's objects go, then the host's loader builds the asked level; its objects wake
		// once it is whole.
		static void Load()
		{
			object asked = Application.asked;
			Application.asked = null;
			destroying.AddRange(objects.Where(o => o.transform.parent == null));
			Purge();
			calls.Clear();
			touching.Clear();
			loading = true;
			int index = Application.loader(asked);
			loading = false;
			if(index >= 0)
			{
				Application.loadedLevel = index;
			}
			Enable(objects.ToArray());
		}

		// A copy of the whole hierarchy, whose references into the original point at the copy.
		internal static GameObject Copy(GameObject original, Vector3 position)
		{
			Dictionary<object, object> copies = new Dictionary<object, object>();
			GameObject copy = Clone(original, null, copies);
			foreach(Component component in copies.Values.OfType<Component>().Where(c => !(c is Transform)))
			{
				for(Type type = component.GetType(); type != typeof(Component); type = type.BaseType)
				{
					foreach(FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					{
						field.SetValue(component, Remap(field.GetValue(component), copies));
					}
				}
			}
			copy.transform.position = position;
			Enable(Hierarchy(copy));
			return copy;
		}

		static GameObject Clone(GameObject original, Transform parent, Dictionary<object, object> copies)
		{
			GameObject copy = new GameObject(original.name);
			copy.tag = original.tag;
			copy.active = original.active;
			copy.transform.parent = parent;
			copy.transform.localPosition = original.transform.localPosition;
			copies[original] = copy;
			copies[original.transform] = copy.transform;
			foreach(Component component in original.components.Where(c => !(c is Transform)))
			{
				Component clone = component.Clone();
				clone.gameObject = copy;
				copy.components.Add(clone);
				copies[component] = clone;
			}
			foreach(Transform child in original.transform.children)
			{
				Clone(child.gameObject, copy.transform, copies);
			}
			return copy;
		}

		static object Remap(object value, Dictionary<object, object> copies)
		{
			Array array = value as Array;
			if(array != null)
			{
				array = (Array)array.Clone();
				for(int i = 0; i < array.Length; i++)
				{
					array.SetValue(Remap(array.GetValue(i), copies), i);
				}
				return array;
			}
			return value != null && copies.ContainsKey(value) ? copies[value] : value;
		}
	}

	public static class Application
	{
		public static int loadedLevel;

		// The host's loader: it builds the asked level, by name or index, and returns its index, or
		// -1 when it has no such level.
		public static Func<object, int> loader;
		internal static object asked;

		public static void LoadLevel(string name)
		{
			asked = name;
		}

		public static void LoadLevel(int index)
		{
			asked = index;
		}
	}

	public static class Time
	{
		public static float timeScale = 1.0f;
		public static float deltaTime { get; internal set; }
		internal static float time;
	}

	public class WaitForSeconds
	{
		internal float seconds;

		public WaitForSeconds(float seconds)
		{
			this.seconds = seconds;
		}
	}

	// The pointer, set by the host; a press or release lasts one frame.
	public static class Input
	{
		public static bool mouseDown, mouseUp;
		public static Vector3 mousePosition;

		public static bool GetMouseButtonDown(int button)
		{
			// The button argument is ignored, so every button reports the one pointer's state;
			// Unity reports each button separately.
			return mouseDown;
		}

		public static bool GetMouseButtonUp(int button)
		{
			return mouseUp;
		}
	}

	// Kept in a plain file in the working folder.
	public static class PlayerPrefs
	{
		const string file = "PlayerPrefs.txt";
		static Dictionary<string, int> values = File.Exists(file) ? File.ReadAllLines(file).Select(line => line.Split('=')).ToDictionary(pair => pair[0], pair => int.Parse(pair[1])) : new Dictionary<string, int>();

		public static int GetInt(string key)
		{
			int value;
			values.TryGetValue(key, out value);
			return value;
		}

		public static void SetInt(string key, int value)
		{
			values[key] = value;
		}

		public static void Save()
		{
			File.WriteAllLines(file, values.Select(pair => pair.Key + "=" + pair.Value));
		}
	}
}
