/*
 * Shows a detail popup for the character picked through the shared bind values "selectNum" and
 * "charaEvo", and shares a saved image of that character. OnEnable caches the UI lookups once,
 * starts the portrait load, and fills the title, description and power line from App tables
 * indexed by number - 1. The "OnTwitter" and "OnFacebook" messages post the localized share text
 * and URL with a PNG path under persistentDataPath built from the same two values, for example
 * "…/chara_popup/3_2.png".
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using VelriNex;

public class CharaPopupView : MonoBehaviour, IRecieverMessage
{
	GameObject Img_Chara;
	Image uiImg_Chara;
	Text uiText_Title;
	Text uiText_Detail;
	Text uiText_Param;

	public void OnRecieve(string callFuncName, GameObject sender, string param)
	{
		Debug.Log("OnRecieve :" + callFuncName);
		int number = (int)SystemManager.instance.bind["selectNum"];
		int evo = (int)SystemManager.instance.bind["charaEvo"];
		if (callFuncName == "OnTwitter") {
			SNSManager.instance.PostToTwitter(Server.GetBind("share_text_" + User.languageFile), Server.GetBind("share_url"),
				Application.persistentDataPath + "/chara_popup/" + number + "_" + evo + ".png");
		}
		if (callFuncName == "OnFacebook") {
			SNSManager.instance.PostToFacebook(Server.GetBind("share_text_" + User.languageFile), Server.GetBind("share_url"),
				Application.persistentDataPath + "/chara_popup/" + number + "_" + evo + ".png");
		}
	}

	void OnEnable ()
	{
		if (Img_Chara == null) {
			Img_Chara = this.gameObject.FindDeep("Img_Chara");
		}
		if (uiImg_Chara == null) {
			uiImg_Chara = this.gameObject.FindDeep("Img_Chara").GetComponent<Image>();
		}
		if (uiText_Title == null) {
			uiText_Title = this.gameObject.FindDeep("Text_Title").GetComponent<Text>();
		}
		if (uiText_Detail == null) {
			uiText_Detail = this.gameObject.FindDeep("Text_Detail").GetComponent<Text>();
		}
		if (uiText_Param == null) {
			uiText_Param = this.gameObject.FindDeep("Text_Param").GetComponent<Text>();
		}

		int number = (int)SystemManager.instance.bind["selectNum"];
		int evo = (int)SystemManager.instance.bind["charaEvo"];

		// The portrait path always uses the "_1" suffix, whatever the evo value is.
		Img_Chara.GetComponent<ImageSetterAfterLoading>().path = "chara_popup/" + number + "_1";
		Img_Chara.GetComponent<ImageSetterAfterLoading>().Load();

		// Column 7 holds the stage titles separated by '|', one per evolution, so evo 2 selects
		// split[1].
		string[] split = App.chara[number - 1][7].Split('|');
		long num = App.charaNum[number - 1];

		uiText_Title.text = split[evo - 1] + " LV." + num;
		uiText_Detail.text = App.Rep(App.chara[number - 1][8]);
		// Character 1 shows tap power, and every other character shows its entry in charaSpeed.
		if (number == 1) {
			uiText_Param.text = App.FormatDoubleUnit(App.touchPower) + " " + "逃走力";
		} else {
			uiText_Param.text = App.FormatDoubleUnit(App.charaSpeed[number - 1]) + " " + "援軍力";
		}
	}
}
