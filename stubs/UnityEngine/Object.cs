// A stand-in for the Unity engine, not Unity: objects, components and the transform tree,
// only as far as the game's scripts use them. Scenes are not written: Find of an unknown name
// and FindChild of an unknown child make a blank object by that name.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>
	/// Imitates Unity's objects: a GameObject keeps its own list of components, joins a parent and
	/// child tree through its Transform, and is added to Engine.objects (except while
	/// Engine.buildingPrefab is set), which Find, FindGameObjectWithTag and Destroy search.
	/// </summary>
	public class Object
	{
		public virtual string name { get; set; }
		internal bool destroyed;

		// false for a destroyed object, and for a component of one
		public static implicit operator bool(Object o)
		{
			Component c = o as Component;
			return !ReferenceEquals(o, null) && !o.destroyed && (c == null || !c.gameObject.destroyed);
		}

		public static Object Instantiate(Object original)
		{
			GameObject prefab = original as GameObject;
			Engine.building = true;
			GameObject clone = prefab.prefabBuilder();
			Engine.building = false;
			clone.name = prefab.name + "(Clone)";
			Engine.Awake(clone);
			return clone;
		}

		public static void Destroy(Object obj)
		{
			GameObject go = obj as GameObject;
			// A component passed here is left as it was, unlike Unity, which removes that
			// component; Unity also waits until the end of the frame to destroy an object.
			if (go != null)
			{
				foreach (GameObject child in go.transform.Descendants())
					Engine.objects.Remove(child);
				Engine.objects.Remove(go);
				go.destroyed = true;
			}
		}

		public static void DontDestroyOnLoad(Object target)
		{
			GameObject go = target as GameObject;
			if (go == null)
				go = ((Component)target).gameObject;
			go.dontDestroyOnLoad = true;
		}
	}

	public class Component : Object
	{
		public GameObject gameObject;
		public Transform transform { get { return gameObject.transform; } }
		public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
		public T GetComponent<T>() where T : class { return gameObject.GetComponent<T>(); }
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started;
	}

	public class GameObject : Object
	{
		public string tag = "Untagged";
		public Transform transform;
		internal List<Component> components = new List<Component>();
		internal bool active = true;
		internal bool dontDestroyOnLoad;
		internal Func<GameObject> prefabBuilder;

		public GameObject(string name)
		{
			this.name = name;
			transform = new Transform();
			transform.gameObject = this;
			components.Add(transform);
			if (!Engine.buildingPrefab)
				Engine.objects.Add(this);
		}

		public bool activeSelf { get { return active; } }
		public bool activeInHierarchy { get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }
		/// <summary>
		/// Unlike Unity, this only sets the flag and calls no OnEnable or OnDisable.
		/// </summary>
		public void SetActive(bool value) { active = value; }

		public T AddComponent<T>() where T : Component, new()
		{
			T component = new T();
			component.gameObject = this;
			components.Add(component);
			if (!Engine.building && !Engine.buildingPrefab)
				Engine.Awake(this);
			return component;
		}

		public T GetComponent<T>() where T : class
		{
			foreach (Component c in components)
				if (c is T)
					return c as T;
			// engine components that a scene would have held are added on first look-up
			if (typeof(T) == typeof(SpriteRenderer) || typeof(T) == typeof(TextMesh) || typeof(T) == typeof(BoxCollider2D))
			{
				Component c = (Component)Activator.CreateInstance(typeof(T));
				c.gameObject = this;
				components.Add(c);
				return c as T;
			}
			return null;
		}

		public T[] GetComponents<T>() where T : class
		{
			List<T> found = new List<T>();
			foreach (Component c in components)
				if (c is T)
					found.Add(c as T);
			return found.ToArray();
		}

		public static GameObject Find(string name)
		{
			foreach (GameObject go in Engine.objects)
				if (go.name == name && go.activeInHierarchy)
					return go;
			return new GameObject(name);
		}

		public static GameObject FindGameObjectWithTag(string tag)
		{
			foreach (GameObject go in Engine.objects)
				if (go.tag == tag && go.activeInHierarchy)
					return go;
			return null;
		}
	}

	public class Transform : Component
	{
		Transform m_parent;
		internal List<Transform> children = new List<Transform>();
		public Vector3 localPosition;
		public Vector3 eulerAngles;
		public Vector3 localScale = new Vector3(1, 1, 1);

		public Transform parent
		{
			get { return m_parent; }
			set
			{
				if (m_parent != null)
					m_parent.children.Remove(this);
				m_parent = value;
				if (value != null)
					value.children.Add(this);
			}
		}

		public Vector3 position
		{
			// Unlike Unity, this only adds the parents' offsets and ignores their rotation and
			// scale.
			get { return parent == null ? localPosition : parent.position + localPosition; }
			set { localPosition = parent == null ? value : value - parent.position; }
		}

		public void Translate(Vector3 translation) { position = position + translation; }

		public Transform FindChild(string name)
		{
			foreach (Transform child in children)
				if (child.gameObject.name == name)
					return child;
			Transform made = new GameObject(name).transform;
			made.parent = this;
			return made;
		}

		internal List<GameObject> Descendants()
		{
			List<GameObject> all = new List<GameObject>();
			foreach (Transform child in children)
			{
				all.Add(child.gameObject);
				all.AddRange(child.Descendants());
			}
			return all;
		}

		public string path { get { return parent == null ? gameObject.name : parent.path + "/" + gameObject.name; } }
	}
}
