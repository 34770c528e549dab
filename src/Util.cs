using UnityEngine;

public static class Util
{
	public static long texAmountSize = 0;

	/// <summary>
	/// The first descendant of that name, depth first, inactive ones included; null when none.
	/// </summary>
	public static GameObject FindDeep(this Transform self, string name)
	{
		foreach (Transform child in self) {
			if (child.gameObject.name == name) {
				return child.gameObject;
			}
			GameObject found = child.FindDeep(name);
			if (found != null) {
				return found;
			}
		}
		return null;
	}

	public static GameObject FindDeep(this GameObject self, string name)
	{
		return self.transform.FindDeep(name);
	}
}
