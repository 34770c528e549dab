// Stand-ins for the social networks and the store's review page: nothing is posted or opened;
// each call is logged.
using System.Collections;
using UnityEngine;

public class SNSManager : MonoBehaviour
{
	static public SNSManager instance = null;

	void Awake()
	{
		instance = this;
	}

	public void PostToTwitter(string text, string url, string imagePath)
	{
		Debug.Log("SNSManager stand-in: PostToTwitter(" + text + ", " + url + ", " + imagePath + ")");
	}

	public void PostToFacebook(string text, string url, string imagePath)
	{
		Debug.Log("SNSManager stand-in: PostToFacebook(" + text + ", " + url + ", " + imagePath + ")");
	}
}

public class ReviewManager : MonoBehaviour
{
	static public ReviewManager instance = null;

	void Awake()
	{
		instance = this;
	}

	public IEnumerator LateReview()
	{
		yield return new WaitForSeconds(0.1f);
		Debug.Log("ReviewManager stand-in: LateReview(): the store's review page would open");
	}

	public void CheckPoint_CharaBuy(int number, int level)
	{
		Debug.Log("ReviewManager stand-in: CheckPoint_CharaBuy(" + number + ", " + level + ")");
	}
}
