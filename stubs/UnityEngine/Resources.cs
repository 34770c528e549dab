// Stand-in for the Unity engine's resources: text assets are read from Resources/ beside the
// program; art and prefabs are not written, so sprites and prefabs are blank placeholders.
using System;
using System.IO;

namespace UnityEngine
{
	public static class Resources
	{
		public static Object Load(string path)
		{
			return Load<GameObject>(path);
		}

		public static T Load<T>(string path) where T : Object
		{
			string name = path.Substring(path.LastIndexOf('/') + 1);
			if (typeof(T) == typeof(TextAsset)) {
				string file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ".txt");
				return File.Exists(file) ? new TextAsset(File.ReadAllText(file)) { name = name } as T : null;
			}
			if (typeof(T) == typeof(Sprite))
				return new Sprite { name = name } as T;
			return new GameObject(name, false) as T;
		}

		public static void UnloadUnusedAssets()
		{
		}
	}

	public class TextAsset : Object
	{
		public string text { get; }

		internal TextAsset(string text)
		{
			this.text = text;
		}
	}

	public class Sprite : Object
	{
	}
}
