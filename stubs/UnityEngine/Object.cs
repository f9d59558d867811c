// A plain stand-in for Unity 4's object model, which can't be had here: objects, game objects,
// components, the calls a MonoBehaviour makes and a Transform that only moves.
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		public string name;
		internal bool destroyed;

		public static implicit operator bool(Object o)
		{
			return o is object && !o.destroyed;
		}

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			return Engine.Copy((GameObject)original, position);
		}

		// The object goes at the end of the frame.
		public static void Destroy(Object obj)
		{
			Engine.destroying.Add((GameObject)obj);
		}
	}

	public class GameObject : Object
	{
		internal List<Component> components = new List<Component>();
		internal bool active = true, template;
		public string tag = "Untagged";

		// A new object joins the loaded level.
		public GameObject(string name)
		{
			this.name = name;
			transform = AddComponent<Transform>();
			Engine.objects.Add(this);
		}

		public Transform transform { get; private set; }

		public GameObject gameObject
		{
			get { return this; }
		}

		public Renderer renderer
		{
			get { return GetComponent<Renderer>(); }
		}

		public Animation animation
		{
			get { return GetComponent<Animation>(); }
		}

		public bool activeSelf
		{
			get { return active; }
		}

		public bool activeInHierarchy
		{
			get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		public T AddComponent<T>() where T : Component, new()
		{
			T component = new T();
			component.gameObject = this;
			components.Add(component);
			return component;
		}

		public T GetComponent<T>() where T : Component
		{
			foreach(Component component in components)
			{
				if(component is T)
				{
					return (T)component;
				}
			}
			return null;
		}

		public bool CompareTag(string tag)
		{
			return this.tag == tag;
		}

		public void SetActive(bool value)
		{
			if(value == active)
			{
				return;
			}
			if(!value)
			{
				Engine.Disable(this);
			}
			active = value;
			if(value)
			{
				Engine.Enable(Engine.Hierarchy(this));
			}
		}

		// Finds an active object of the loaded level.
		public static GameObject Find(string name)
		{
			return Engine.objects.Find(o => o.name == name && o.activeInHierarchy);
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }

		public Transform transform
		{
			get { return gameObject.transform; }
		}

		public string tag
		{
			get { return gameObject.tag; }
		}

		public Renderer renderer
		{
			get { return gameObject.renderer; }
		}

		public Animation animation
		{
			get { return gameObject.animation; }
		}

		public T GetComponent<T>() where T : Component
		{
			return gameObject.GetComponent<T>();
		}

		public bool CompareTag(string tag)
		{
			return gameObject.CompareTag(tag);
		}

		internal Component Clone()
		{
			return (Component)MemberwiseClone();
		}
	}

	public class Behaviour : Component
	{
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started;

		// Invokes run on scaled time.
		public void Invoke(string methodName, float time)
		{
			InvokeRepeating(methodName, time, -1);
		}

		public void InvokeRepeating(string methodName, float time, float repeatRate)
		{
			Engine.calls.Add(new Engine.Call { behaviour = this, method = methodName, time = Time.time + time, repeat = repeatRate, frame = Engine.frame });
		}

		public void CancelInvoke(string methodName)
		{
			Engine.calls.RemoveAll(c => c.behaviour == this && c.method == methodName);
		}

		// Runs the routine up to its first yield; it goes on after the updates of later frames.
		public void StartCoroutine(IEnumerator routine)
		{
			Engine.Resume(new Engine.Call { behaviour = this, routine = routine });
		}

		public static void print(object message)
		{
			Debug.Log(message);
		}

		// Calls the message by name, whatever its access, when the script has it.
		internal void Send(string message, params object[] args)
		{
			MethodInfo method = GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if(method != null)
			{
				method.Invoke(this, args);
			}
		}
	}

	// Nothing rotates or scales: a position is the parent's position plus the local one.
	public class Transform : Component
	{
		public Vector3 localPosition;
		Transform parentTransform;
		internal List<Transform> children = new List<Transform>();

		public Vector3 position
		{
			get { return parentTransform == null ? localPosition : parentTransform.position + localPosition; }
			set { localPosition = parentTransform == null ? value : value - parentTransform.position; }
		}

		// A new parent keeps the world position.
		public Transform parent
		{
			get { return parentTransform; }
			set
			{
				Vector3 keep = position;
				if(parentTransform != null)
				{
					parentTransform.children.Remove(this);
				}
				parentTransform = value;
				if(value != null)
				{
					value.children.Add(this);
				}
				position = keep;
			}
		}

		public Transform FindChild(string name)
		{
			return children.Find(child => child.gameObject.name == name);
		}

		public Vector3 TransformDirection(Vector3 direction)
		{
			return direction;
		}

		public void Rotate(Vector3 eulerAngles)
		{
		}
	}
}
