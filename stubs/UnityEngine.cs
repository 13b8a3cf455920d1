// A plain stand-in for the Unity engine (UnityEngine): the members that src/ calls, and what the
// example and the tests need to play the engine's part. The engine itself is not rebuilt here.
using System;
using System.Collections.Generic;
using N = System.Numerics;

namespace UnityEngine
{
	public class Object
	{
		// Set by Destroy; the host stops running what is destroyed, and its members can still be read.
		public bool destroyed;

		public static void Destroy (Object obj)
		{
			obj.destroyed = true;
		}

		// Makes a new object from a prefab GameObject: its tag and scale, a copy of each other component.
		public static Object Instantiate (Object original, Vector3 position, Quaternion rotation)
		{
			GameObject prefab = (GameObject)original;
			GameObject copy = new GameObject ();
			copy.tag = prefab.tag;
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			copy.transform.localScale = prefab.transform.localScale;
			foreach (Component component in prefab.components)
				if (!(component is Transform))
					copy.Attach ((Component)component.MemberwiseClone ());
			return copy;
		}
	}

	public class GameObject : Object
	{
		// Every object made in the scene, in the order made; a prefab is made outside it.
		public static List<GameObject> scene = new List<GameObject> ();

		public string tag = "Untagged";
		public Transform transform;
		internal List<Component> components = new List<Component> ();
		private bool started;

		public GameObject (bool inScene = true)
		{
			transform = AddComponent<Transform> ();
			if (inScene)
				scene.Add (this);
		}

		public bool live
		{
			get { return !destroyed && (transform.parent == null || transform.parent.gameObject.live); }
		}

		virtual public T AddComponent<T> () where T : Component, new ()
		{
			return (T)Attach (new T ());
		}

		internal Component Attach (Component component)
		{
			component.gameObject = this;
			components.Add (component);
			return component;
		}

		virtual public Component GetComponent (Type type)
		{
			return components.Find (type.IsInstanceOfType);
		}

		// Calls the named method on each component that has it, but on no disabled behaviour.
		virtual public void SendMessage (string methodName, object value = null)
		{
			foreach (Component component in components.ToArray ())
			{
				var method = component.GetType ().GetMethod (methodName);
				if (method != null && !(component is Behaviour behaviour && !behaviour.enabled))
					method.Invoke (component, value == null ? null : new [] { value });
			}
		}

		// Plays one frame: the time moves on, each new object gets Start once, then each live one
		// gets Update; a key released is up in this frame only.
		public static void Frame (float deltaTime)
		{
			Time.deltaTime = deltaTime;
			Time.time += deltaTime;
			List<GameObject> live = scene.FindAll (gameObject => gameObject.live);
			foreach (GameObject gameObject in live)
				if (!gameObject.started)
				{
					gameObject.started = true;
					gameObject.SendMessage ("Start");
				}
			foreach (GameObject gameObject in live)
				gameObject.SendMessage ("Update");
			Input.released.Clear ();
		}
	}

	public class Component : Object
	{
		public GameObject gameObject;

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
			get { return (Renderer)GetComponent (typeof (Renderer)); }
		}

		public Collider collider
		{
			get { return (Collider)GetComponent (typeof (Collider)); }
		}

		virtual public Component GetComponent (Type type)
		{
			return gameObject.GetComponent (type);
		}
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
	}

	public class Camera : Behaviour
	{
		public static Camera main;
	}

	public class Collider : Component
	{
		public bool isTrigger;
	}

	public class Renderer : Component
	{
		public Material material = new Material ();
	}

	public class Material
	{
		// What SetTextureOffset and SetTextureScale set, by the texture's name.
		public Dictionary<string, Vector2> offsets = new Dictionary<string, Vector2> ();
		public Dictionary<string, Vector2> scales = new Dictionary<string, Vector2> ();

		virtual public void SetTextureOffset (string name, Vector2 offset)
		{
			offsets[name] = offset;
		}

		virtual public void SetTextureScale (string name, Vector2 scale)
		{
			scales[name] = scale;
		}
	}

	public class Transform : Component
	{
		// Set by the host; the position is then taken through the parent. The host turns no child,
		// so the rotation is the local rotation.
		public Transform parent;
		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;
		public Vector3 localScale = new Vector3 (1, 1, 1);

		public Vector3 position
		{
			get { return parent == null ? localPosition : parent.TransformPoint (localPosition); }
			set { localPosition = parent == null ? value : parent.InverseTransformPoint (value); }
		}

		public Quaternion rotation
		{
			get { return localRotation; }
			set { localRotation = value; }
		}

		public Vector3 up
		{
			get { return new Vector3 (N.Vector3.Transform (N.Vector3.UnitY, rotation.q)); }
		}

		public Transform root
		{
			get { return parent == null ? this : parent.root; }
		}

		virtual public Vector3 TransformPoint (float x, float y, float z)
		{
			return TransformPoint (new Vector3 (x, y, z));
		}

		private Vector3 TransformPoint (Vector3 point)
		{
			Vector3 local = new Vector3 (localPosition.n + N.Vector3.Transform (localScale.n * point.n, localRotation.q));
			return parent == null ? local : parent.TransformPoint (local);
		}

		private Vector3 InverseTransformPoint (Vector3 point)
		{
			Vector3 local = parent == null ? point : parent.InverseTransformPoint (point);
			return new Vector3 (N.Vector3.Transform (local.n - localPosition.n, N.Quaternion.Inverse (localRotation.q)) / localScale.n);
		}

		virtual public void LookAt (Transform target, Vector3 worldUp)
		{
			rotation = Quaternion.LookRotation (target.position - position, worldUp);
		}
	}

	public struct Vector2
	{
		public float x;
		public float y;

		public Vector2 (float x, float y)
		{
			this.x = x;
			this.y = y;
		}
	}

	public struct Vector3
	{
		public float x;
		public float y;
		public float z;

		public Vector3 (float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}

		internal Vector3 (N.Vector3 v) : this (v.X, v.Y, v.Z)
		{
		}

		internal N.Vector3 n
		{
			get { return new N.Vector3 (x, y, z); }
		}

		public static Vector3 operator - (Vector3 a, Vector3 b)
		{
			return new Vector3 (a.n - b.n);
		}

		public static Vector3 Lerp (Vector3 a, Vector3 b, float t)
		{
			return new Vector3 (N.Vector3.Lerp (a.n, b.n, Math.Clamp (t, 0, 1)));
		}
	}

	public struct Quaternion
	{
		internal N.Quaternion q;

		internal Quaternion (N.Quaternion q)
		{
			this.q = q;
		}

		public static Quaternion identity = new Quaternion (N.Quaternion.Identity);

		// Turns +z to forward and +y as near to upwards as it can go.
		public static Quaternion LookRotation (Vector3 forward, Vector3 upwards)
		{
			return new Quaternion (N.Quaternion.CreateFromRotationMatrix (N.Matrix4x4.CreateWorld (N.Vector3.Zero, -forward.n, upwards.n)));
		}

		public static Quaternion Slerp (Quaternion a, Quaternion b, float t)
		{
			return new Quaternion (N.Quaternion.Slerp (a.q, b.q, Math.Clamp (t, 0, 1)));
		}
	}

	public static class Time
	{
		public static float time;
		public static float deltaTime;
	}

	public enum KeyCode
	{
		A, D, LeftArrow, RightArrow, UpArrow
	}

	public static class Input
	{
		// Set by the host.
		public static HashSet<KeyCode> held = new HashSet<KeyCode> ();
		public static HashSet<KeyCode> released = new HashSet<KeyCode> ();

		public static bool GetKey (KeyCode key)
		{
			return held.Contains (key);
		}

		public static bool GetKeyUp (KeyCode key)
		{
			return released.Contains (key);
		}
	}

	public static class Application
	{
		// The level that LoadLevel was last asked for.
		public static string loadedLevel;

		public static void LoadLevel (string name)
		{
			loadedLevel = name;
		}
	}
}
