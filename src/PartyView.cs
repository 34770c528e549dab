/*
 * Lists the buyable characters as rows named "AutoProd_<i>" and handles their purchase. Start runs
 * Init, which waits until the prefab pool has active objects, indexes each row's widgets by row
 * name, copies App.charaNum and refreshes every row. Once isInited is set, Update calls UpdateUI
 * every frame. UpdateUI recomputes costs, enables buy buttons by affordability, shows or hides
 * rows, and calls UpdateCharaNum for any row whose count changed. "OnBuy" parses the row index
 * from the sender's grandparent name, charges the cost and increments App.charaNum, and the next
 * UpdateUI picks up that change.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class PartyView : MonoBehaviour, IRecieverMessage
{
	Dictionary<string, GameObject> AutoProd;

	Dictionary<string, Text> uiTexts;
	Dictionary<string, Button> uiButtons;
	Dictionary<string, Image> uiBt_Chara;
	Dictionary<string, Text> uiText_Title;
	Dictionary<string, Text> uiText_Dps;
    /// <summary>
    /// A local copy of App.charaNum, used to detect which rows changed so their title, icon and
    /// power text are redone only then.
    /// </summary>
    int[] charaNum;
    UtilPrefabPool upp;

	bool isInited;

	void Start ()
	{
		upp = GetComponent<UtilPrefabPool>();
		StartCoroutine(Init());
	}

	IEnumerator Init ()
	{
        // The rows come from the pool, so scanning the children before they exist would find none.
        while (upp.activeCnt <= 0)
        {
            yield return null;
        }
        
		AutoProd = new Dictionary<string, GameObject>();

		uiTexts = new Dictionary<string, Text>();
		uiButtons = new Dictionary<string, Button>();
		uiBt_Chara = new Dictionary<string, Image>();
		uiText_Title = new Dictionary<string, Text>();
		uiText_Dps = new Dictionary<string, Text>();

		foreach (Transform child in transform) {
			// Keys are the full child names, and UpdateUI rebuilds them as "AutoProd_" + i. Rows
			// must therefore be named AutoProd_0 through AutoProd_(n-1) in the same order as
			// App.chara.
			if (child.gameObject.name.IndexOf("AutoProd_") == -1) {
				continue;
			}
			AutoProd.Add(child.gameObject.name, child.gameObject);

			child.gameObject.SetActive(true);
			child.FindDeep("Text_Label").GetComponent<Text>().enabled = true;

			uiTexts.Add(child.gameObject.name, child.FindDeep("Text_Cost").GetComponent<Text>());

			GameObject Bt_Buy = child.FindDeep("Bt_Buy");
			Bt_Buy.GetComponent<Image>().enabled = true;
			uiButtons.Add(child.gameObject.name, Bt_Buy.GetComponent<Button>());
			uiBt_Chara.Add(child.gameObject.name, child.FindDeep("Bt_Chara").GetComponent<Image>());
			uiText_Title.Add(child.gameObject.name, child.FindDeep("Text_Title").GetComponent<Text>());
			uiText_Dps.Add(child.gameObject.name, child.FindDeep("Text_Dps").GetComponent<Text>());
		}

		charaNum = new int[VelriNex.App.charaNum.Length];
		for (int i = 0; i < charaNum.Length; i++) {
			charaNum[i] = VelriNex.App.charaNum[i];
			UpdateCharaNum(i);
		}
		UpdateUI();
		isInited = true;
	}

	private void UpdateUI()
	{
		double cost;
		for (int i = 0; i < AutoProd.Count; i++) {
			cost = 0;
			double.TryParse(VelriNex.App.chara[i][2], out cost);
			//CostUp
			cost = VelriNex.Calc.CostChara(cost, VelriNex.App.charaNum[i], i);

			if (VelriNex.App.prod < cost) {
				uiButtons["AutoProd_" + i].interactable = false;
			} else {
				uiButtons["AutoProd_" + i].interactable = true;
			}
			// Owned rows always show. An unowned row appears once prod reaches a tenth of its
			// cost; for example, a cost of 500 shows at a prod of 50.
			if (VelriNex.App.charaNum[i] >= 1) {
				AutoProd["AutoProd_" + i].SetActive(true);
			} else if (VelriNex.App.prod < cost / 10) {
				AutoProd["AutoProd_" + i].SetActive(false);
			} else {
				AutoProd["AutoProd_" + i].SetActive(true);
			}
			if (charaNum[i] != VelriNex.App.charaNum[i]) {
				charaNum[i] = VelriNex.App.charaNum[i];
				UpdateCharaNum(i);
			}

			if (!uiTexts["AutoProd_" + i].enabled) {
				uiTexts["AutoProd_" + i].enabled = true;
			}

			uiTexts["AutoProd_" + i].text = VelriNex.App.FormatDoubleUnit(cost) + VelriNex.App.GetLang("prod_unit");
		}
	}

	void Update ()
	{
		if (!isInited) {
			return;
		}
		UpdateUI();
	}

    void UpdateCharaNum(int n)
    {
		VelriNex.App.isUpdatedCharaSpeed = false;
        // Row 0 sets tap power. Other rows with a count above zero get their damage from column 2
        // through GetCharaDamage. Rows with a count of zero keep their existing charaSpeed.
        if (n == 0) {
            VelriNex.App.touchPower = VelriNex.Calc.GetTapDamage(VelriNex.App.charaNum[0]);
        } else if (charaNum[n] > 0) {
            // speedにダメージ計算結果を格納
            double damage = 0;
            double.TryParse(VelriNex.App.chara[n][2], out damage);
            VelriNex.App.charaSpeed[n] = VelriNex.Calc.GetCharaDamage(n, charaNum[n], damage);
			VelriNex.App.isUpdatedCharaSpeed = false;
        }

        // チャラクター進化判定
        int evo = VelriNex.App.JudgeCharaEvo(n);

        // D2 pads the index, so n = 0 loads "Image/chara_icon/i01_1".
        uiBt_Chara["AutoProd_" + n].sprite = Resources.Load<Sprite>(string.Format("Image/chara_icon/i{0:D2}_1", n + 1));
		uiBt_Chara["AutoProd_" + n].color = new Color(1f, 1f, 1f, 1f);
        //テキスト更新
        string[] split = VelriNex.App.chara[n][7].Split('|');
        long num = VelriNex.App.charaNum[n];
        // The evo from JudgeCharaEvo selects the title from the '|' list in column 7, where evo 1
        // gives split[0].
        uiText_Title["AutoProd_" + n].text = split[evo - 1] + " LV." + num;
        if (n == 0)
        {
			uiText_Dps["AutoProd_" + n].text = VelriNex.App.FormatDoubleUnit(VelriNex.App.touchPower) + " " + "逃走力";
        }
        else
        {
			uiText_Dps["AutoProd_" + n].text = VelriNex.App.FormatDoubleUnit(VelriNex.App.charaSpeed[n]) + " " + "援軍力";
        }

    }

	public void OnRecieve(string callFuncName, GameObject sender, string param)
	{
		Debug.Log("OnRecieve :" + callFuncName);
		if (callFuncName == "OnBuy") {
			SoundManager.instance.Play("se/ok.wav", false, false);
			// The first purchase while the tutorial key is missing or equal to 2 marks that
			// tutorial step done. It then tells Canvas to close arrow 3.
			if (!PlayerPrefs.HasKey("tutorial_first_partyview") || PlayerPrefs.GetInt("tutorial_first_partyview") == 2) {
				PlayerPrefs.SetInt("tutorial_first_partyview", 3);// 3->end
				ExecuteEvents.Execute<IRecieverMessage> (GameObject.Find ("Canvas"), null, (recieveTarget, y) => {
					recieveTarget.OnRecieve ("OnTutorialArrowViewClose", this.gameObject, "Img_Arrow_3");
				});
			}

			// The buy button sits two levels below its row, so "AutoProd_3" gives num 3.
			string[] split = sender.transform.parent.parent.name.Split('_');
			int num = 0;
			int.TryParse(split[1], out num);
			long reNum = VelriNex.App.charaNum[num];
			string[] item = VelriNex.App.chara[num];
			int maxNum = 0;
			int.TryParse(item[6], out maxNum);
			// Column 6 is the maximum count, and -1 means no limit.
			if (maxNum == -1) {//(-1)
				maxNum = int.MaxValue;
			}
			// Counts of -2 or -1 are costed as 0. A count at or above maxNum blocks the purchase.
			if (reNum >= -2 && reNum < maxNum) {
				if (reNum < 0) {
					reNum = 0;
				}
				double tmpCost = 0;
				double.TryParse(item[2], out tmpCost);
				tmpCost = VelriNex.Calc.CostChara(tmpCost, reNum, num);

				if (CostCheck(item, tmpCost, 11)) {
					VelriNex.App.charaNum[num]++;
                    double damage = 0;
                    double.TryParse(VelriNex.App.chara[num][2], out damage);
                    // charaSpeed is updated right away. UpdateUI later sees the count mismatch and
                    // refreshes the row text through UpdateCharaNum.
                    VelriNex.App.charaSpeed[num] = VelriNex.Calc.GetCharaDamage(num, VelriNex.App.charaNum[num], damage);
					VelriNex.App.isUpdatedCharaSpeed = false;
                    ReviewManager.instance.CheckPoint_CharaBuy(num, VelriNex.App.charaNum[num]);
				}
			}
		}
	}

	bool CostCheck(string[] item, double cost, int getIndex)
	{
		// Compares whole parts only. For example, prod 99.6 against cost 99.9 floors both to 99,
		// so the purchase goes through.
		if (System.Math.Floor(VelriNex.App.prod) >= System.Math.Floor(cost)) {
			VelriNex.App.SubProd(-cost);
			return true;
		} else {
			Debug.Log("購入できませんでした." + VelriNex.App.prod + "/"+ cost);
			return false;
		}
	}
}
