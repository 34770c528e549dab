/*
 * Awake publishes the object through instance; progressAB and totalAB start at zero.
 */
using UnityEngine;

public class DownloadManager : MonoBehaviour {

	static public DownloadManager instance = null;

	public float progressAB = 0f;
	public int totalAB = 0;

	void Awake(){
		instance = this;
	}
}
