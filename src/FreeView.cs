/*
 * Controls a popup of up to four free-reward buttons whose number and order come from the server
 * bind "wall_order". Update re-reads that value every frame, drops "noah" when that wall cannot
 * open, and shows the first N buttons. A "Wall" message from a button named like "Bt_Free_2" takes
 * the third underscore segment as a 1-based index into wallOrders. It then closes the interstitial
 * and opens the matching provider.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using VelriNex;

public class FreeView : MonoBehaviour, IRecieverMessage
{
	Text uiText_Title;

	public GameObject Free1;
	public GameObject Free2;
	public GameObject Free3;
	public GameObject Free4;

	public void OnRecieve(string callFuncName, GameObject sender, string param)
	{
		if (callFuncName == "Wall") {
			string[] split = sender.name.Split('_');
			if (split.Length < 3) {
				return;
			}
			int num = 0;
			int.TryParse(split[2], out num);
			if (wallOrders.Length < num) {
				return;
			}
			// An unrecognised provider name falls through the switch and does nothing.
			switch (wallOrders[num - 1]) {
			case "ca":
				AdManager.ins.DeactiveInterstitial();
				CARewardManager.instance.OnOpen();
				break;
			case "tapjoy":
				AdManager.ins.DeactiveInterstitial();
				TapjoyLib.instance.GetShowOffers();
				break;
			case "noah":
				AdManager.ins.DeactiveInterstitial();
				AD_NoahManager.instance.OpenWall();
				break;
			case "chartboost":
				AdManager.ins.DeactiveInterstitial();
				AdManager.ins.ShowRewardVideo();
				break;
			}
		}
	}

	// Use this for initialization
	void Start ()
	{

		uiText_Title = this.transform.FindDeep("Text_Title").GetComponent<Text>();

		uiText_Title.text = App.GetLang("free_popup_detail");

		// All buttons start hidden until Update has read a non-empty order.
		Free1.SetActive(false);
		Free2.SetActive(false);
		Free3.SetActive(false);
		Free4.SetActive(false);
	}
	
	/// <summary>
	/// Shared between Update, which fills it, and OnRecieve, which reads it. It stays null until
	/// "wall_order" is non-empty.
	/// </summary>
	private string[] wallOrders;
	private string wall_order;
	void Update ()
	{

		wall_order = Server.GetBind("wall_order");
		if (wall_order == string.Empty) {
			return;
		}
		if (!AD_NoahManager.instance.IsOpenWallCheck()) {
			// For example, "ca|noah|tapjoy" becomes "ca||tapjoy", and RemoveEmptyEntries below
			// collapses the gap to two entries.
			wall_order = wall_order.Replace("noah", string.Empty);
		}
		wallOrders = wall_order.Split(new string[] { "|" }, System.StringSplitOptions.RemoveEmptyEntries);
		int cnt = wallOrders.Length;
		// Counts of 0 or more than 4 match no branch and leave the buttons as they were.
		if (cnt == 1) {
			Free1.SetActive(true);
			Free2.SetActive(false);
			Free3.SetActive(false);
			Free4.SetActive(false);
			Free1.FindDeep("Text").GetComponent<Text>().text = "Free";
		} else if (cnt == 2) {
			Free1.SetActive(true);
			Free2.SetActive(true);
			Free3.SetActive(false);
			Free4.SetActive(false);
		} else if (cnt == 3) {
			Free1.SetActive(true);
			Free2.SetActive(true);
			Free3.SetActive(true);
			Free4.SetActive(false);
		} else if (cnt == 4) {
			Free1.SetActive(true);
			Free2.SetActive(true);
			Free3.SetActive(true);
			Free4.SetActive(true);
		}
	}
}
