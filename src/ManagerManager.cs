/*
 * Builds one long-lived root object that owns the game's manager components, and creates each
 * manager only when its static instance is still null. Awake does the first group at once. That
 * group includes camera helpers on the MainCamera-tagged object and two prefabs loaded from
 * Resources. Start runs as a coroutine that adds the rest one at a time with short pauses, and it
 * waits on some ad managers until they report isInited. isInitedAllManager turns true only after
 * the last step, so other code can poll it to learn that setup has finished.
 */
using UnityEngine;
using System.Collections;
using VelriNex;

public class ManagerManager : MonoBehaviour {

	//シングルトン
	static public ManagerManager instance = null;
    /// <summary>
    /// Pause in seconds between the staggered creations in Start, and also the polling interval
    /// while waiting on an isInited flag.
    /// </summary>
    const float WAIT_TIME = 0.05f;

    /// <summary>
    /// Set only at the very end of Start, so it stays false while any awaited manager has not
    /// reported isInited.
    /// </summary>
    public bool isInitedAllManager = false;

	void Awake(){
		// A second copy destroys itself and returns before creating any children, so the first
		// instance keeps sole ownership of the managers.
		if (instance != null){
			Destroy(gameObject);
			return;
		}

        instance = this;
        // Children parented under this object below survive scene loads along with it.
        DontDestroyOnLoad(gameObject);
        gameObject.name = this.GetType().ToString();

        GameObject obj;



        // Each block creates a bare GameObject under this root and adds one manager to it; the
        // null check skips managers that already exist.
        if(DialogManager.instance == null)
        {
            obj = new GameObject();
            obj.transform.SetParent(transform);
            obj.AddComponent<DialogManager>();
        }

        if(ServerManager.instance == null)
        {
            obj = new GameObject();
            obj.transform.SetParent(transform);
            obj.AddComponent<ServerManager>();
        }

        if (AD_Chartboost.instance == null)
        {
            obj = new GameObject();
            obj.transform.SetParent(transform);
            obj.AddComponent<AD_Chartboost>();
        }
            
        if(AD_NoahManager.instance == null)
        {
            obj = new GameObject();
            obj.transform.SetParent(transform);
            obj.AddComponent<AD_NoahManager>();
        }

        // An object tagged MainCamera must exist when Awake runs; otherwise obj is null and the
        // GetComponent call throws.
        obj = GameObject.FindGameObjectWithTag("MainCamera");

        if (obj.GetComponent<CameraUtility>() == null)
        {
            obj.AddComponent<CameraUtility>();
        }

        if (obj.GetComponent<ScreenShotCamera>() == null)
        {
            obj.AddComponent<ScreenShotCamera>();
        }

        obj = Instantiate(Resources.Load("Prefab/ManagerManager/SubCamera")) as GameObject;//カメラ
        obj.transform.SetParent(transform);//カメラ
        // Renamed to drop the "(Clone)" suffix Unity gives instantiated copies.
        obj.name = "SubCamera";//カメラ

        obj = Instantiate(Resources.Load("Prefab/ManagerManager/CoverManager")) as GameObject;//カバーマネージャー
        obj.transform.SetParent(transform);//カバーマネージャー
        obj.name = "CoverManager";

        if(ZipDownloader.instance == null)
        {
            obj = new GameObject();
            obj.transform.SetParent(transform);
            obj.AddComponent<ZipDownloader>();
        }

        if (DownloadManager.instance == null)
        {
            obj = new GameObject();
            obj.transform.SetParent(transform);
            obj.AddComponent<DownloadManager>();
        }
	}

	/// <summary>
	/// Unity runs this as a coroutine, so each step after a yield resumes in a later frame rather
	/// than inside this object's first Start call.
	/// </summary>
	IEnumerator Start(){
		
		GameObject obj;	
		if (InputManager.instance == null){
			obj = new GameObject();
			obj.transform.SetParent(transform);
			obj.AddComponent<InputManager>();
		}
        yield return new WaitForSeconds(WAIT_TIME);

        if (SNSManager.instance == null){
			obj = new GameObject();
			obj.transform.SetParent(transform);
			obj.AddComponent<SNSManager>();
		}
        yield return new WaitForSeconds(WAIT_TIME);

        if (ReviewManager.instance == null)
        {
            obj = new GameObject();
            obj.transform.SetParent(transform);
            obj.AddComponent<ReviewManager>();
        }
        yield return new WaitForSeconds(WAIT_TIME);

        if (AD_AdMob.ins == null)
        {
            obj = new GameObject();
            obj.transform.SetParent(transform);
            AD_AdMob admob = obj.AddComponent<AD_AdMob>();
            // Holds back all remaining setup until this component sets isInited; if it never does,
            // later managers are never created and isInitedAllManager stays false.
            while (!admob.isInited)
                yield return new WaitForSeconds(WAIT_TIME);
        }

        if (AD_AMoAdManager.ins == null)
        {
            // The indicator prefab is moved under the new manager's object before AD_AMoAdManager
            // is added, and is then handed to it through its indicator field.
            GameObject indicator = Instantiate(Resources.Load("Prefab/ManagerManager/AMoAdIndicator")) as GameObject;
            obj = new GameObject();
            obj.transform.SetParent(transform);

            indicator.transform.SetParent(obj.transform);

            AD_AMoAdManager amoad = obj.AddComponent<AD_AMoAdManager>();
            amoad.indicator = indicator;

            while (!amoad.isInited)
                yield return new WaitForSeconds(WAIT_TIME);
        }

        if (AdManager.ins == null)
        {
            obj = new GameObject();
            obj.transform.SetParent(transform);
            AdManager admanager = obj.AddComponent<AdManager>();
            while (!admanager.isInited)
                yield return new WaitForSeconds(WAIT_TIME);
        }

        if (InAppBillingManager.instance == null)
        {
            obj = new GameObject();
            obj.transform.SetParent(transform);
            obj.AddComponent<OpenIABEventManager>();
            obj.AddComponent<InAppBillingManager>();
        }
        yield return new WaitForSeconds(WAIT_TIME);

        if (MemoryManager.instance == null){
			obj = new GameObject();
			obj.AddComponent<MemoryManager>();
			obj.transform.SetParent(transform);
		}

        isInitedAllManager = true;
	}

}
