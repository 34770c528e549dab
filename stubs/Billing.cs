// Stand-in for in-app billing: it answers unpaid, so nothing is bought or granted.
using UnityEngine;

public class InAppBillingManager : MonoBehaviour
{
	static public InAppBillingManager instance = null;

	void Awake()
	{
		instance = this;
	}

	public void OnBuy(int index)
	{
		Debug.Log("InAppBillingManager stand-in: OnBuy(" + index + "): product " + index + " was not purchased");
	}
}

public class OpenIABEventManager : MonoBehaviour
{
}
