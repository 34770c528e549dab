/*
 * Shows the localized review prompt and, on the "OnReview" message, starts ReviewManager's
 * LateReview coroutine.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class ReviewView : MonoBehaviour, IRecieverMessage
{
    public Text uiText;
   	public void OnRecieve(string callFuncName, GameObject sender, string param)
	{
		Debug.Log("OnRecieve :" + callFuncName);

		if (callFuncName == "OnReview") {
			// The coroutine runs on this component, so deactivating this object stops it.
			StartCoroutine(ReviewManager.instance.LateReview());
		}
	}

	public void Start()
	{
		uiText.text = VelriNex.App.GetLang("review_popup_detail");
	}

}
