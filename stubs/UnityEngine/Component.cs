// Stand-in for the Unity engine's components: Component, Behaviour and Transform.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }

		public override string name
		{
			get { return gameObject.name; }
			set { gameObject.name = value; }
		}

		public T GetComponent<T>()
		{
			return gameObject.GetComponent<T>();
		}

		public T[] GetComponents<T>()
		{
			return gameObject.GetComponents<T>();
		}

		/// <summary>
		/// A copy with the same field values, on another object.
		/// </summary>
		internal virtual Component CopyTo(GameObject copy)
		{
			// References are copied as they stand, so one that points into the copied tree still
			// points at the original; Unity's Instantiate remaps such references to the copy.
			Component component = (Component)MemberwiseClone();
			component.gameObject = copy;
			return component;
		}
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class Transform : Component, IEnumerable
	{
		internal readonly List<Transform> children = new List<Transform>();

		public Transform parent { get; private set; }

		internal Transform(GameObject gameObject)
		{
			this.gameObject = gameObject;
		}

		public void SetParent(Transform newParent)
		{
			if (parent != null)
				parent.children.Remove(this);
			else
				GameObject.roots.Remove(gameObject);
			parent = newParent;
			if (parent != null)
				parent.children.Add(this);
			else
				GameObject.roots.Add(gameObject);
		}

		public IEnumerator GetEnumerator()
		{
			return children.ToArray().GetEnumerator();
		}
	}
}
