// A plain stand-in for the Unity 4 components the scripts use, which can't be had here: box
// colliders, a character controller on the ground plane y = 0, and camera, renderer, animation,
// sound, text and particle parts that keep their state and draw or play nothing.
using System.Collections.Generic;

namespace UnityEngine
{
	// A box from center - size / 2 to center + size / 2 around its object.
	public class Collider : Component
	{
		public Vector3 center, size;

		internal bool Overlaps(Collider other)
		{
			Vector3 a = transform.position + center - size * 0.5f, b = other.transform.position + other.center - other.size * 0.5f;
			return a.x < b.x + other.size.x && b.x < a.x + size.x && a.y < b.y + other.size.y && b.y < a.y + size.y && a.z < b.z + other.size.z && b.z < a.z + size.z;
		}
	}

	public class BoxCollider : Collider
	{
	}

	public class CharacterController : Collider
	{
		public bool isGrounded { get; private set; }

		public void Move(Vector3 motion)
		{
			Vector3 position = transform.position + motion;
			isGrounded = position.y <= 0;
			if(isGrounded)
			{
				position.y = 0;
			}
			transform.position = position;
		}
	}

	public class Camera : Behaviour
	{
		public static Camera main
		{
			get
			{
				GameObject o = Engine.objects.Find(x => x.CompareTag("MainCamera") && x.activeInHierarchy);
				return o == null ? null : o.GetComponent<Camera>();
			}
		}
	}

	public class Renderer : Component
	{
		public Material sharedMaterial;

		public bool isVisible
		{
			get { return gameObject.activeInHierarchy && transform.position.z > Camera.main.transform.position.z; }
		}
	}

	public class Material : Object
	{
		Dictionary<string, Vector4> vectors = new Dictionary<string, Vector4>();

		public void SetVector(string propertyName, Vector4 vector)
		{
			vectors[propertyName] = vector;
		}

		public Vector4 GetVector(string propertyName)
		{
			return vectors[propertyName];
		}
	}

	public class Animation : Behaviour
	{
		// The name of the clip playing.
		public string clip;

		public void Play(string animation)
		{
			clip = animation;
		}

		public bool IsPlaying(string animation)
		{
			return clip == animation;
		}
	}

	public class Animator : Behaviour
	{
		Dictionary<string, bool> values = new Dictionary<string, bool>();

		public void SetBool(string name, bool value)
		{
			values[name] = value;
		}
	}

	public class AudioSource : Behaviour
	{
		public bool mute, isPlaying;

		public void Play()
		{
			isPlaying = true;
		}

		public void Stop()
		{
			isPlaying = false;
		}
	}

	public class TextMesh : Component
	{
		public string text;
	}

	public class ParticleEmitter : Component
	{
		public bool emit;
	}
}
