// Stand-in for the Unity engine's base object: only what the project's scripts call.
namespace UnityEngine
{
	public class Object
	{
		public virtual string name { get; set; }

		/// <summary>
		/// Copies a GameObject with its children and components, as a root named "&lt;name&gt;(Clone)".
		/// </summary>
		public static Object Instantiate(Object original)
		{
			GameObject copy = ((GameObject)original).Copy();
			copy.name = original.name + "(Clone)";
			GameObject.roots.Add(copy);
			if (copy.activeInHierarchy)
				copy.Activate();
			return copy;
		}

		public static void Destroy(Object obj)
		{
			((GameObject)obj).Destroy();
		}

		/// <summary>
		/// No scene is loaded by this stand-in: the example replaces a scene by destroying its roots,
		/// so every other object lives on.
		/// </summary>
		public static void DontDestroyOnLoad(Object target)
		{
		}
	}
}
