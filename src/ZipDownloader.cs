/*
 * Awake publishes the object through instance, and the zip download counters start at zero.
 */
using UnityEngine;

public class ZipDownloader : MonoBehaviour {

	static public ZipDownloader instance = null;

	public int downloadProgressMax = 0;
	// Zips still to fetch.
	public int downloadProgress = 0;
	public float progress = 0f;

	void Awake(){
		instance = this;
	}
}
