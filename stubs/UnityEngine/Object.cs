// Stands in for UnityEngine's Object, GameObject, Component, Behaviour and MonoBehaviour.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Object
	{
		private string objectName = "";
		internal bool destroyed;

		public virtual string name { get => objectName; set => objectName = value; }

		internal static bool IsNull(Object o) => ReferenceEquals(o, null) || o.destroyed;

		public static implicit operator bool(Object o) => !IsNull(o);

		public static bool operator ==(Object a, Object b)
		{
			if (IsNull(a) || IsNull(b)) return IsNull(a) && IsNull(b);
			return ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b) => !(a == b);

		public override bool Equals(object other) => other is Object o ? this == o : other == null && IsNull(this);

		public override int GetHashCode() => base.GetHashCode();

		public static T Instantiate<T>(T original) where T : Object => Engine.Clone(original, null, null, null);

		public static T Instantiate<T>(T original, Transform parent) where T : Object => Engine.Clone(original, parent, null, null);

		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object => Engine.Clone(original, null, position, rotation);

		public static void Destroy(Object obj, float t = 0f) => Engine.Destroy(obj, t);

		public static void DontDestroyOnLoad(Object target)
		{
			GameObject go = target is Component c ? c.gameObject : target as GameObject;
			// Marks the root of the given object's hierarchy as kept, so passing a child keeps its
			// whole tree; Unity applies this only to root GameObjects and warns for a child.
			if (go != null) go.transform.root.gameObject.kept = true;
		}

		public static T FindObjectOfType<T>() where T : Object => (T)FindObjectOfType(typeof(T));

		public static T[] FindObjectsOfType<T>() where T : Object => (T[])FindObjectsOfType(typeof(T));

		public static Object FindObjectOfType(Type type) => FindObjectsOfType(type).FirstOrDefault();

		public static Object[] FindObjectsOfType(Type type)
		{
			var found = Engine.components.Where(c => type.IsInstanceOfType(c) && c.gameObject.activeInHierarchy && !c.gameObject.IsAsset).ToArray();
			var result = Array.CreateInstance(type, found.Length);
			Array.Copy(found, result, found.Length);
			return (Object[])result;
		}
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		private bool active = true;
		internal bool assetRoot;
		internal bool kept;

		public string tag { get; set; } = "Untagged";

		public GameObject() : this("New Game Object") { }

		public GameObject(string name)
		{
			this.name = name;
			transform = new Transform();
			Attach(transform);
			Engine.objects.Add(this);
		}

		public Transform transform { get; }

		public GameObject gameObject => this;

		public bool activeSelf => active;

		public bool activeInHierarchy => !destroyed && active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

		internal bool IsAsset => transform.root.gameObject.assetRoot;

		public void SetActive(bool value)
		{
			if (active == value) return;
			var before = transform.Subtree().Select(t => t.gameObject.activeInHierarchy).ToList();
			active = value;
			var all = transform.Subtree().ToList();
			for (int i = 0; i < all.Count; i++)
			{
				if (before[i] == all[i].gameObject.activeInHierarchy) continue;
				foreach (var c in all[i].gameObject.components.ToList())
				{
					if (!(c is MonoBehaviour mb) || !mb.awoken) Engine.Wake(c);
					else if (mb.enabled) Engine.Send(mb, value ? "OnEnable" : "OnDisable");
				}
			}
		}

		public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

		public Component AddComponent(Type type)
		{
			foreach (RequireComponent need in type.GetCustomAttributes(typeof(RequireComponent), true))
				if (GetComponent(need.type) == null) AddComponent(need.type);
			var c = (Component)Activator.CreateInstance(type, true);
			Attach(c);
			Engine.Wake(c);
			return c;
		}

		internal void Attach(Component c)
		{
			c.go = this;
			components.Add(c);
			Engine.components.Add(c);
		}

		public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

		public Component GetComponent(Type type) => components.FirstOrDefault(type.IsInstanceOfType);

		public static GameObject FindGameObjectWithTag(string tag) => FindGameObjectsWithTag(tag).FirstOrDefault();

		/// <summary>
		/// A tag that no object carries gives an empty array here, and undefined tags are not
		/// checked; Unity throws a UnityException for a tag not defined in the tag manager.
		/// </summary>
		public static GameObject[] FindGameObjectsWithTag(string tag) =>
			Engine.objects.Where(g => g.tag == tag && g.activeInHierarchy && !g.IsAsset).ToArray();
	}

	public class Component : Object
	{
		internal GameObject go;

		public GameObject gameObject => go;

		public Transform transform => go.transform;

		public string tag { get => go.tag; set => go.tag = value; }

		public override string name { get => go.name; set => go.name = value; }

		public T GetComponent<T>() => go.GetComponent<T>();
	}

	public class Behaviour : Component
	{
		private bool isEnabled = true;

		public bool enabled
		{
			get => isEnabled;
			set
			{
				if (isEnabled == value) return;
				isEnabled = value;
				if (this is MonoBehaviour mb && mb.awoken && gameObject.activeInHierarchy)
					Engine.Send(mb, value ? "OnEnable" : "OnDisable");
			}
		}
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken;
		internal bool started;

		/// <summary>
		/// Returns nothing in this stub, while Unity's StartCoroutine returns a Coroutine handle.
		/// </summary>
		public void StartCoroutine(IEnumerator routine) => Engine.StartRoutine(this, routine);
	}

	public sealed class WaitForSeconds
	{
		internal readonly float seconds;

		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public sealed class AsyncOperation
	{
		internal int scene;
		internal bool additive;

		public bool isDone { get; internal set; }

		public float progress { get; internal set; }

		public bool allowSceneActivation { get; set; } = true;
	}
}
