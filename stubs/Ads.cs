// Stand-ins for the ad networks and offer walls: no ad is loaded or shown; each call is logged.
// IsOpenWallCheck is polled every frame by FreeView, so it answers without a log line.
using UnityEngine;

public class AdManager : MonoBehaviour
{
	static public AdManager ins = null;
	public bool isInited = false;

	void Awake()
	{
		ins = this;
	}

	void Start()
	{
		isInited = true;
	}

	public void DeactiveInterstitial()
	{
		Debug.Log("AdManager stand-in: DeactiveInterstitial()");
	}

	public void ShowRewardVideo()
	{
		Debug.Log("AdManager stand-in: ShowRewardVideo()");
	}
}

public class AD_NoahManager : MonoBehaviour
{
	static public AD_NoahManager instance = null;
	public bool isOpenWall = true;

	void Awake()
	{
		instance = this;
	}

	public void OpenWall()
	{
		Debug.Log("AD_NoahManager stand-in: OpenWall()");
	}

	public bool IsOpenWallCheck()
	{
		return isOpenWall;
	}
}

public class AD_Chartboost : MonoBehaviour
{
	static public AD_Chartboost instance = null;

	void Awake()
	{
		instance = this;
	}
}

public class AD_AdMob : MonoBehaviour
{
	static public AD_AdMob ins = null;
	public bool isInited = false;

	void Awake()
	{
		ins = this;
	}

	void Start()
	{
		isInited = true;
	}
}

public class AD_AMoAdManager : MonoBehaviour
{
	static public AD_AMoAdManager ins = null;
	public bool isInited = false;
	public GameObject indicator;

	void Awake()
	{
		ins = this;
	}

	void Start()
	{
		isInited = true;
	}
}

public class CARewardManager
{
	static public CARewardManager instance = new CARewardManager();

	public void OnOpen()
	{
		Debug.Log("CARewardManager stand-in: OnOpen()");
	}
}

public class TapjoyLib
{
	static public TapjoyLib instance = new TapjoyLib();

	public void GetShowOffers()
	{
		Debug.Log("TapjoyLib stand-in: GetShowOffers()");
	}
}
