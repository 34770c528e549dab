using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Sets its object's Image to the sprite at path when Load is called.
/// </summary>
public class ImageSetterAfterLoading : MonoBehaviour
{
	public string path;

	public void Load ()
	{
		GetComponent<Image>().sprite = Resources.Load<Sprite>(path);
	}
}
