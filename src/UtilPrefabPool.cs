using UnityEngine;

/// <summary>
/// Makes count active copies of prefab as children, named "&lt;prefab name&gt;_0", "_1" and so on.
/// </summary>
public class UtilPrefabPool : MonoBehaviour
{
	public GameObject prefab;
	public int count;
	public int activeCnt;

	void Start ()
	{
		for (int i = 0; i < count; i++) {
			GameObject obj = Instantiate(prefab) as GameObject;
			obj.transform.SetParent(transform);
			obj.name = prefab.name + "_" + i;
			obj.SetActive(true);
			activeCnt++;
		}
	}
}
