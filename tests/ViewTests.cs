using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using VelriNex;
using Xunit;

/// <summary>
/// The main scene's views, each test on a new scene.
/// </summary>
public class ViewTests : IDisposable
{
	/// <summary>
	/// scene[0] is the canvas that every lookup starts from.
	/// </summary>
	readonly GameObject[] scene;
	readonly GameObject canvas;

	public ViewTests()
	{
		Game.Boot();
		scene = Scenes.MainScene();
		canvas = scene[0];
		// Views draw on frames, so two frames run before any test reads them.
		Scenes.Frames(2);
	}

	public void Dispose()
	{
		Game.Destroy(scene);
		Game.Reset();
	}

	string TextOf(string view, string name)
	{
		// Searching inside the view first keeps apart names that several views share, such as
		// Text_Title.
		return canvas.FindDeep(view).FindDeep(name).GetComponent<Text>().text;
	}

	[Fact]
	public void MainViewDrawsStageCoinsHpAndBossTimer()
	{
		App.prod = 123456789;
		App.enemyHP = 25;
		Scenes.Frames(1);
		Assert.Equal("Stage 1", TextOf("MainView", "Text_Stage"));
		Assert.Equal("1/5", TextOf("MainView", "Text_Floor"));
		// 123456789 shows in the two-unit form. enemyHP 25 of 100 shows as 75/100 and fills the
		// gauge to 0.75.
		Assert.Equal("金銭:" + Environment.NewLine + "1億2345万円", TextOf("MainView", "Text_Coin"));
		Assert.Equal("75/100", TextOf("MainView", "Text_HP"));
		Assert.Equal(0.75f, canvas.FindDeep("Img_Gage").GetComponent<Image>().fillAmount);
		Assert.False(canvas.FindDeep("Root_5").activeSelf);

		// From evo 1 the boss timer row appears and shows friendHP with one decimal.
		App.enemyEvo = 1;
		App.friendHP = 12.5;
		Scenes.Frames(1);
		Assert.True(canvas.FindDeep("Root_5").activeSelf);
		Assert.Equal(12.5.ToString("0.0") + " Sec", TextOf("MainView", "Text_Timer"));
	}

	[Fact]
	public void MainViewAnimatesTheEnemy()
	{
		App.loopcnt = 2;
		App.enemyID = 5;
		Game.Click("OnUpdateEnemy", "Canvas/MainView");
		Image enemy = canvas.FindDeep("Img_Enemy").GetComponent<Image>();
		// play runs the given number of frames and records the enemy sprite's name after each one.
		Func<int, List<string>> play = frames => Enumerable.Range(0, frames).Select(i => { Engine.Frame(); return enemy.sprite.name; }).ToList();

		Assert.True(enemy.enabled);
		List<string> normal = play(12);
		Assert.All(normal, name => Assert.StartsWith("3chara5_1_", name));
		Assert.Contains("3chara5_1_2", normal);

		// A touch starts the _2_ frames from the first one, clears the flag and returns to the _1_
		// loop within 16 frames. A clear switches to _3_1 on the next frame.
		App.isTouchClock = true;
		List<string> damage = play(16);
		Assert.False(App.isTouchClock);
		Assert.Equal("3chara5_2_1", damage[0]);
		Assert.Contains("3chara5_2_3", damage);
		Assert.StartsWith("3chara5_1_", damage.Last());

		App.isClearAnim = true;
		Assert.Equal("3chara5_3_1", play(1)[0]);
	}

	[Fact]
	public void PartyViewListsCostsTitlesAndButtons()
	{
		App.prod = 5;
		App.charaNum[0] = 50;
		Scenes.Frames(1);
		GameObject party = canvas.FindDeep("PartyView");
		// At level 50 the title gains its prefix. With prod at 5 the 510 cost can't be paid, so
		// Buy is off. Row 1 shows a cost of 40, while row 2 stays hidden.
		Assert.Equal("熟練の逃走者1 LV.50", party.FindDeep("AutoProd_0").FindDeep("Text_Title").GetComponent<Text>().text);
		Assert.Equal("51 逃走力", party.FindDeep("AutoProd_0").FindDeep("Text_Dps").GetComponent<Text>().text);
		Assert.Equal("510円", party.FindDeep("AutoProd_0").FindDeep("Text_Cost").GetComponent<Text>().text);
		Assert.False(party.FindDeep("AutoProd_0").FindDeep("Bt_Buy").GetComponent<Button>().interactable);
		Assert.True(party.FindDeep("AutoProd_1").activeSelf);
		Assert.Equal("40円", party.FindDeep("AutoProd_1").FindDeep("Text_Cost").GetComponent<Text>().text);
		Assert.False(party.FindDeep("AutoProd_2").activeSelf);
	}

	[Fact]
	public void PartyViewBuysALevelOnlyWhenProdPaysAndBelowTheMaximum()
	{
		App.prod = 100;
		PlayerPrefs.SetInt("tutorial_first_partyview", 2);
		Scenes.Frames(1);
		// Buying row 1 at 40 leaves 60 of 100 and moves the tutorial step from 2 to 3, and the
		// hidden row 2 buys nothing.
		Game.Click("OnBuy", "Canvas/PartyView/AutoProd_1/Buy/Bt_Buy");
		Assert.Equal(1, App.charaNum[1]);
		Assert.Equal(60, App.prod);
		Assert.Equal(3, PlayerPrefs.GetInt("tutorial_first_partyview"));

		Scenes.Frames(1);
		Game.Click("OnBuy", "Canvas/PartyView/AutoProd_2/Buy/Bt_Buy");
		Assert.Equal(0, App.charaNum[2]);
		Assert.Equal(60, App.prod);

		// At level 200 nothing is bought, even with prod to spare.
		App.charaNum[1] = 200;
		App.prod = 100000;
		Scenes.Frames(1);
		Game.Click("OnBuy", "Canvas/PartyView/AutoProd_1/Buy/Bt_Buy");
		Assert.Equal(200, App.charaNum[1]);
	}

	void OpenPopup(int selectNum, int charaEvo)
	{
		SystemManager.instance.bind["selectNum"] = selectNum;
		SystemManager.instance.bind["charaEvo"] = charaEvo;
		GameObject popup = canvas.FindDeep("CharaPopup");
		// Turning the popup off and on makes it read selectNum and charaEvo again from
		// SystemManager.bind.
		popup.SetActive(false);
		popup.SetActive(true);
	}

	[Fact]
	public void CharaPopupViewShowsTheSelectedCharacter()
	{
		App.charaNum[2] = 7;
		App.charaSpeed[2] = 1120;
		// selectNum counts from 1, so 3 shows charaNum[2] and charaSpeed[2].
		OpenPopup(3, 2);
		Assert.Equal("熟練の逃走者3 LV.7", TextOf("CharaPopup", "Text_Title"));
		Assert.Equal("3番目の仲間。" + Environment.NewLine + "いまの所持金は0。", TextOf("CharaPopup", "Text_Detail"));
		Assert.Equal("1120 援軍力", TextOf("CharaPopup", "Text_Param"));
		Assert.Equal("chara_popup/3_1", canvas.FindDeep("Img_Chara").GetComponent<ImageSetterAfterLoading>().path);
		Assert.Equal("3_1", canvas.FindDeep("Img_Chara").GetComponent<Image>().sprite.name);

		OpenPopup(1, 1);
		Assert.Equal("1 逃走力", TextOf("CharaPopup", "Text_Param"));
	}

	[Fact]
	public void CharaPopupViewSharesTheCharacterImage()
	{
		OpenPopup(3, 2);
		string log = Game.Log(() => {
			Game.Click("OnTwitter", "Canvas/CharaPopup/Bt_Twitter");
			Game.Click("OnFacebook", "Canvas/CharaPopup/Bt_Facebook");
		});
		string image = Application.persistentDataPath + "/chara_popup/3_2.png";
		// Both posts carry the Japanese share text and the saved image for popup 3 at evo 2.
		Assert.Contains("PostToTwitter(" + Server.GetBind("share_text_ja") + ", https://app.example/share, " + image + ")", log);
		Assert.Contains("PostToFacebook(" + Server.GetBind("share_text_ja") + ", https://app.example/share, " + image + ")", log);
	}

	[Fact]
	public void FreeViewShowsTheWallsInOrder()
	{
		Assert.Equal("広告を見て無料でコインをもらおう", TextOf("FreeView", "Text_Title"));
		Assert.True(canvas.FindDeep("Bt_Free_4").activeSelf);
		try {
			AD_NoahManager.instance.isOpenWall = false;
			Scenes.Frames(1);
			// With the Noah wall closed, Bt_Free_3 takes the place of Bt_Free_4, and Bt_Free_2
			// opens the Tapjoy offers.
			Assert.True(canvas.FindDeep("Bt_Free_3").activeSelf);
			Assert.False(canvas.FindDeep("Bt_Free_4").activeSelf);
			Assert.Contains("TapjoyLib stand-in: GetShowOffers()", Game.Log(() => Game.Click("Wall", "Canvas/FreeView/Bt_Free_2")));
		} finally {
			AD_NoahManager.instance.isOpenWall = true;
		}
	}

	[Fact]
	public void IABViewLabelsTheProductsAndBuysUnpaid()
	{
		Assert.Equal("コインを購入できます", TextOf("IABView", "Text_Title"));
		Assert.Equal(new string[] { "コイン小袋", "コイン中袋", "コイン大袋" },
			Enumerable.Range(1, 3).Select(i => TextOf("Bt_Buy_" + i, "Text")));
		// The second buy button asks for product 1 and reports it as unpaid.
		Assert.Contains("OnBuy(1): product 1 was not purchased", Game.Log(() => Game.Click("Wall", "Canvas/IABView/Bt_Buy_2")));
	}

	[Fact]
	public void ReviewViewAsksForAReview()
	{
		Assert.Equal("楽しんでいただけたらレビューで応援してください", TextOf("ReviewView", "Text_Detail"));
		Assert.Contains("LateReview()", Game.Log(() => {
			Game.Click("OnReview", "Canvas/ReviewView/Bt_Review");
			// 30 frames run inside Log, so a review request made on a later frame is still caught.
			Scenes.Frames(30);
		}));
	}
}
