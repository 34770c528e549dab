/*
 * Shows up to three purchase buttons whose labels come from the '|'-separated server bind
 * "iab_button_name". Start hides all three, then shows and labels the first N. A "Wall" message
 * from a button named like "Bt_Buy_2" takes the third underscore segment as a 1-based index and
 * passes it to OnBuy as zero-based.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using VelriNex;

public class IABView : MonoBehaviour, IRecieverMessage
{
	Text uiText_Title;

	public GameObject Buy1;
	public GameObject Buy2;
	public GameObject Buy3;

	public void OnRecieve(string callFuncName, GameObject sender, string param)
	{
		if (callFuncName == "Wall") {
			string[] split = sender.name.Split('_');
			if (split.Length < 3) {
				return;
			}
			int num = 0;
			// For example, "Bt_Buy_2" gives num 2, so OnBuy(1) buys the second product.
			int.TryParse(split[2], out num);
			InAppBillingManager.instance.OnBuy(num - 1);
		}
	}

	// Use this for initialization
	void Start ()
	{

		uiText_Title = this.transform.FindDeep("Text_Title").GetComponent<Text>();

		uiText_Title.text = App.GetLang("iab_popup_detail");

		Buy1.SetActive(false);
		Buy2.SetActive(false);
		Buy3.SetActive(false);

		iab_button_name = Server.GetBind("iab_button_name");
		// An empty bind leaves all three buttons hidden.
		if (iab_button_name == string.Empty) {
			return;
		}
		iabButtonNames = iab_button_name.Split(new string[] { "|" }, System.StringSplitOptions.RemoveEmptyEntries);
		int cnt = iabButtonNames.Length;
		// More than three names matches no branch, so every button stays hidden.
		if (cnt == 1) {
			Buy1.SetActive(true);
			Buy1.FindDeep("Text").GetComponent<Text>().text = iabButtonNames[0];
			Buy2.SetActive(false);
			Buy3.SetActive(false);
		} else if (cnt == 2) {
			Buy1.SetActive(true);
			Buy1.FindDeep("Text").GetComponent<Text>().text = iabButtonNames[0];
			Buy2.SetActive(true);
			Buy2.FindDeep("Text").GetComponent<Text>().text = iabButtonNames[1];
			Buy3.SetActive(false);
		} else if (cnt == 3) {
			Buy1.SetActive(true);
			Buy1.FindDeep("Text").GetComponent<Text>().text = iabButtonNames[0];
			Buy2.SetActive(true);
			Buy2.FindDeep("Text").GetComponent<Text>().text = iabButtonNames[1];
			Buy3.SetActive(true);
			Buy3.FindDeep("Text").GetComponent<Text>().text = iabButtonNames[2];
		}
	}
	
	private string[] iabButtonNames;
	private string iab_button_name;
}
