// Stand-in for the Unity engine's GameObject: the scene's objects, their activity and lookups.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class GameObject : Object
	{
		internal static readonly List<GameObject> roots = new List<GameObject>();
		internal readonly List<Component> components = new List<Component>();
		internal bool destroyed;

		public string tag = "Untagged";
		public Transform transform { get; }
		public GameObject gameObject { get { return this; } }
		public bool activeSelf { get; private set; } = true;
		public bool activeInHierarchy { get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

		public GameObject() : this("New Game Object")
		{
		}

		public GameObject(string name) : this(name, true)
		{
		}

		/// <summary>
		/// An object outside the scene (a loaded asset, or a copy being built) is no root.
		/// </summary>
		internal GameObject(string name, bool inScene)
		{
			this.name = name;
			transform = new Transform(this);
			if (inScene)
				roots.Add(this);
		}

		public void SetActive(bool value)
		{
			bool wasActive = activeInHierarchy;
			activeSelf = value;
			if (!wasActive && activeInHierarchy)
				Activate();
		}

		/// <summary>
		/// Sends Awake (the first time) and OnEnable to the object and its active children.
		/// </summary>
		internal void Activate()
		{
			foreach (MonoBehaviour behaviour in GetComponents<MonoBehaviour>())
				behaviour.Activate();
			foreach (Transform child in transform)
				if (child.gameObject.activeSelf)
					child.gameObject.Activate();
		}

		public T AddComponent<T>() where T : Component, new()
		{
			T component = new T();
			component.gameObject = this;
			components.Add(component);
			if (activeInHierarchy && component is MonoBehaviour behaviour)
				behaviour.Activate();
			return component;
		}

		public T GetComponent<T>()
		{
			return components.OfType<T>().FirstOrDefault();
		}

		public T[] GetComponents<T>()
		{
			return components.OfType<T>().ToArray();
		}

		/// <summary>
		/// The first active object of that name or, when the name holds '/', whose path ends with it;
		/// a leading '/' matches from the root.
		/// </summary>
		public static GameObject Find(string name)
		{
			return All().FirstOrDefault(obj => obj.activeInHierarchy &&
				(name.StartsWith("/") ? obj.Path() == name : obj.Path().EndsWith("/" + name)));
		}

		public static GameObject FindGameObjectWithTag(string tag)
		{
			return All().FirstOrDefault(obj => obj.activeInHierarchy && obj.tag == tag);
		}

		internal static IEnumerable<GameObject> All()
		{
			return roots.ToArray().SelectMany(root => root.Tree());
		}

		IEnumerable<GameObject> Tree()
		{
			yield return this;
			foreach (Transform child in transform)
				foreach (GameObject obj in child.gameObject.Tree())
					yield return obj;
		}

		string Path()
		{
			return (transform.parent == null ? string.Empty : transform.parent.gameObject.Path()) + "/" + name;
		}

		internal GameObject Copy()
		{
			GameObject copy = new GameObject(name, false) { tag = tag, activeSelf = activeSelf };
			foreach (Component component in components)
				copy.components.Add(component.CopyTo(copy));
			foreach (Transform child in transform)
				child.gameObject.Copy().transform.SetParent(copy.transform);
			return copy;
		}

		internal void Destroy()
		{
			if (transform.parent != null)
				transform.parent.children.Remove(transform);
			roots.Remove(this);
			foreach (GameObject obj in Tree())
				obj.destroyed = true;
		}
	}
}
