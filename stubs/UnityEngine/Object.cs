// Plain stand-in for the Unity engine, which can't be had here: objects, components, the loaded scene and the calls into scripts.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		public string name;

		/// <summary>
		/// The copy keeps the original's name here, unlike Unity, which appends "(Clone)", so
		/// GameObject.Find can match it by the plain name.
		/// </summary>
		public static GameObject Instantiate(GameObject original)
		{
			var copy = original.Copy();
			GameObject.roots.Add(copy);
			foreach (var behaviour in copy.Tree().SelectMany(go => go.GetComponents<MonoBehaviour>()))
			{
				behaviour.Call("Awake");
			}
			return copy;
		}

		public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
		{
			var copy = Instantiate(original);
			copy.transform.position = position;
			copy.transform.localRotation = rotation;
			return copy;
		}

		/// <summary>
		/// Destruction takes effect at once in this stub, unlike Unity, which waits until the end
		/// of the current frame's update.
		/// </summary>
		public static void Destroy(GameObject obj)
		{
			obj.transform.parent?.children.Remove(obj.transform);
			GameObject.roots.Remove(obj);
			foreach (var go in obj.Tree())
			{
				go.destroyed = true;
			}
		}

		public static T[] FindObjectsOfType<T>() => GameObject.All().SelectMany(go => go.GetComponents<T>()).ToArray();
	}

	public class GameObject : Object
	{
		internal static readonly List<GameObject> roots = new List<GameObject>();

		internal bool destroyed;

		List<Component> components = new List<Component>();

		public string tag = "Untagged";

		public Transform transform;

		public GameObject(string name)
		{
			this.name = name;
			transform = AddComponent<Transform>();
			roots.Add(this);
		}

		// For the host: a prefab, kept out of the scene until it is instantiated.
		public static GameObject Prefab(string name)
		{
			var prefab = new GameObject(name);
			roots.Remove(prefab);
			return prefab;
		}

		public GameObject gameObject => this;

		public bool CompareTag(string tag) => this.tag == tag;

		public T AddComponent<T>() where T : Component, new()
		{
			var component = new T { gameObject = this };
			components.Add(component);
			(component as MonoBehaviour)?.Call("Awake");
			return component;
		}

		public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

		public T[] GetComponents<T>() => components.OfType<T>().ToArray();

		public static GameObject Find(string name) => All().FirstOrDefault(go => go.name == name);

		internal static List<GameObject> All() => roots.SelectMany(go => go.Tree()).ToList();

		internal IEnumerable<GameObject> Tree() => transform.children.SelectMany(child => child.gameObject.Tree()).Prepend(this);

		internal GameObject Copy()
		{
			var copy = (GameObject)MemberwiseClone();
			copy.components = components.Select(component => component.CopyTo(copy)).ToList();
			copy.transform = copy.GetComponent<Transform>();
			foreach (var child in transform.children)
			{
				child.gameObject.Copy().transform.SetParent(copy.transform, false);
			}
			return copy;
		}
	}

	public class Component : Object
	{
		public GameObject gameObject;

		public Transform transform => gameObject.transform;

		public T GetComponent<T>() => gameObject.GetComponent<T>();

		internal virtual Component CopyTo(GameObject owner)
		{
			var copy = (Component)MemberwiseClone();
			copy.gameObject = owner;
			return copy;
		}
	}

	public class Transform : Component
	{
		public Vector3 localPosition;

		public Vector3 localScale = new Vector3(1f, 1f, 1f);

		public Quaternion localRotation;

		public Transform parent { get; private set; }

		internal List<Transform> children = new List<Transform>();

		public Vector3 position
		{
			// World position is the parents' positions plus the local one, ignoring parent scale
			// and rotation, unlike Unity.
			get => parent == null ? localPosition : parent.position + localPosition;
			set => localPosition = parent == null ? value : value - parent.position;
		}

		public Transform GetChild(int index) => children[index];

		public Transform FindChild(string name) => children.Find(child => child.gameObject.name == name);

		public void SetParent(Transform parent, bool worldPositionStays)
		{
			var world = position;
			this.parent?.children.Remove(this);
			GameObject.roots.Remove(gameObject);
			this.parent = parent;
			parent.children.Add(this);
			if (worldPositionStays)
			{
				position = world;
			}
		}

		internal override Component CopyTo(GameObject owner)
		{
			var copy = (Transform)base.CopyTo(owner);
			copy.parent = null;
			copy.children = new List<Transform>();
			return copy;
		}
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool started;

		public Coroutine StartCoroutine(IEnumerator routine)
		{
			var coroutine = new Coroutine { routine = routine, owner = this };
			coroutine.Step();
			return coroutine;
		}

		// Unity finds Start, Update, OnTriggerEnter2D and the like by name, private ones too.
		internal void Call(string method, params object[] args)
		{
			GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(this, BindingFlags.DoNotWrapExceptions, null, args, null);
		}
	}

	public class Coroutine
	{
		internal static readonly List<Coroutine> running = new List<Coroutine>();

		internal IEnumerator routine;

		internal MonoBehaviour owner;

		int resumeFrame;

		double resumeTime;

		internal bool Due => Time.frameCount >= resumeFrame && Time.time + 0.0001 >= resumeTime;

		// Runs the routine to its next yield: null waits a frame, WaitForSeconds waits that much game time.
		internal void Step()
		{
			if (routine.MoveNext())
			{
				resumeFrame = Time.frameCount + 1;
				resumeTime = Time.time + ((routine.Current as WaitForSeconds)?.seconds ?? 0f);
				running.Add(this);
			}
		}
	}

	public class WaitForSeconds
	{
		internal float seconds;

		public WaitForSeconds(float seconds)
		{
			this.seconds = seconds;
		}
	}
}
