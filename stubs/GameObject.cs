// Stand-in for the game engine's object model (UnityEngine): objects, components and the scene's object list.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Object
	{
		public virtual string name { get; set; }

		public static Object Instantiate(Object original)
		{
			// Only a GameObject can be cloned in this stub, and any other object fails the cast;
			// Unity's Instantiate also takes a component and returns the matching component on the
			// copy.
			return ((GameObject)original).Clone();
		}

		public static void Destroy(Object obj)
		{
			// The object leaves the scene list at once here, and only a GameObject is accepted;
			// Unity destroys any object, components included, and does so after the current
			// frame's update.
			GameObject go = obj as GameObject;
			go.transform.parent = null;
			go.Remove();
		}
	}

	public sealed class GameObject : Object
	{
		internal static readonly List<GameObject> All = new List<GameObject>();
		internal readonly List<Component> components = new List<Component>();
		bool active = true;

		public GameObject(string name)
		{
			this.name = name;
			Attach(new Transform());
			All.Add(this);
		}

		public Transform transform { get { return (Transform)components[0]; } }
		public GameObject gameObject { get { return this; } }
		public Collider collider { get { return GetComponent<Collider>(); } }
		public bool activeSelf { get { return active; } }
		public bool activeInHierarchy { get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

		public void SetActive(bool value) { active = value; }

		public static GameObject Find(string name)
		{
			// Names are matched whole, so a path such as "EndPanel/Restart" finds nothing here,
			// whereas Unity's Find walks a path separated by slashes.
			return All.Find(g => g.name == name && g.activeInHierarchy);
		}

		public T AddComponent<T>() where T : Component, new()
		{
			T c = new T();
			Attach(c);
			return c;
		}

		public T GetComponent<T>() where T : Component
		{
			return components.Find(c => c is T) as T;
		}

		/// <summary>Calls the named method, private ones too, on every component; an IEnumerator result runs as a coroutine.</summary>
		public void SendMessage(string methodName)
		{
			foreach (Component c in components.ToArray())
				Engine.Call(c, methodName);
		}

		void Attach(Component c)
		{
			c.gameObject = this;
			components.Add(c);
		}

		internal GameObject Clone()
		{
			GameObject copy = new GameObject(name);
			copy.active = active;
			copy.transform.localPosition = transform.localPosition;
			copy.transform.localScale = transform.localScale;
			for (int i = 1; i < components.Count; i++)
				copy.Attach(components[i].Copy());
			foreach (Transform child in transform.children)
				child.gameObject.Clone().transform.parent = copy.transform;
			return copy;
		}

		internal void Remove()
		{
			All.Remove(this);
			foreach (Transform child in transform.children.ToArray())
				child.gameObject.Remove();
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public Collider collider { get { return gameObject.collider; } }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }

		public T GetComponent<T>() where T : Component
		{
			return gameObject.GetComponent<T>();
		}

		internal virtual Component Copy()
		{
			return (Component)MemberwiseClone();
		}
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class Collider : Behaviour { }

	public class MeshRenderer : Behaviour { }

	public class Camera : Behaviour
	{
		public static Camera main = new Camera();

		/// <summary>The host's screen is the game's world plane.</summary>
		public Vector3 ScreenToWorldPoint(Vector3 position)
		{
			return position;
		}
	}

	public class Transform : Component
	{
		internal readonly List<Transform> children = new List<Transform>();
		Transform parentTransform;
		public Vector3 localPosition;
		public Vector3 localScale = new Vector3(1f, 1f, 1f);

		public Transform parent
		{
			get { return parentTransform; }
			set
			{
				if (parentTransform != null) parentTransform.children.Remove(this);
				parentTransform = value;
				if (value != null) value.children.Add(this);
			}
		}

		public int childCount { get { return children.Count; } }
		public Transform GetChild(int index) { return children[index]; }
		public Transform FindChild(string childName) { return children.Find(c => c.name == childName); }
	}
}
