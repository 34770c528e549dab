/*
 * Checks the start-up path: ManagerManager building its managers under one parent and removing
 * later copies, StartController waiting for isInitedAllManager before it loads the text data, and
 * the loading view's progress readout. Each test boots the game first. The loading test resets the
 * singleton fields it sets, since those objects outlive its scene.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using VelriNex;
using Xunit;

public class StartTests
{
	[Fact]
	public void ManagerManagerCreatesEveryManagerOnce()
	{
		Game.Boot();
		Transform managers = ManagerManager.instance.transform;
		MonoBehaviour[] created = { DialogManager.instance, ServerManager.instance, AD_Chartboost.instance,
			AD_NoahManager.instance, ZipDownloader.instance, DownloadManager.instance, InputManager.instance,
			SNSManager.instance, ReviewManager.instance, AD_AdMob.ins, AD_AMoAdManager.ins, AdManager.ins,
			InAppBillingManager.instance, MemoryManager.instance };
		Assert.True(ManagerManager.instance.isInitedAllManager);
		// Every manager hangs under ManagerManager, which together with the SubCamera and the
		// CoverManager makes 16 children.
		Assert.All(created, manager => Assert.Same(managers, manager.transform.parent));
		// And the SubCamera and the CoverManager.
		Assert.Equal(created.Length + 2, managers.Cast<Transform>().Count());
		GameObject camera = GameObject.FindGameObjectWithTag("MainCamera");
		Assert.NotNull(camera.GetComponent<CameraUtility>());
		Assert.NotNull(camera.GetComponent<ScreenShotCamera>());

		ManagerManager first = ManagerManager.instance;
		// A second ManagerManager is removed along with its object within 30 frames, and neither
		// the instance nor the child count changes.
		new GameObject("SecondCopy").AddComponent<ManagerManager>();
		Scenes.Frames(30);
		Assert.Null(GameObject.Find("SecondCopy"));
		Assert.Same(first, ManagerManager.instance);
		Assert.Equal(created.Length + 2, managers.Cast<Transform>().Count());
	}

	[Fact]
	public void StartControllerLoadsAfterTheManagers()
	{
		Game.Boot();
		// Clearing the data and the ready flag makes StartController wait again, and after three
		// frames nothing has been loaded yet.
		App.chara = App.stagedata = null;
		ManagerManager.instance.isInitedAllManager = false;
		GameObject[] loading = Scenes.LoadingScene();
		Scenes.Frames(3);
		Assert.Null(App.chara);

		ManagerManager.instance.isInitedAllManager = true;
		Scenes.Frames(2);
		Game.Destroy(loading);
		// Once the flag is set, two frames load the config, the Japanese texts, 20 character rows
		// and 6 stage rows.
		Assert.Equal("ca|noah|tapjoy|chartboost", Server.GetBind("wall_order"));
		Assert.Equal("ja", User.languageFile);
		Assert.Equal("円", App.GetLang("prod_unit"));
		Assert.Equal(20, App.chara.Length);
		Assert.Equal("逃走者3", App.chara[2][1]);
		Assert.Equal(6, App.stagedata.Length);
	}

	[Fact]
	public void LoadingViewCountsBundlesAndZips()
	{
		Game.Boot();
		GameObject[] loading = Scenes.LoadingScene();
		try {
			StartController.instance.isLoadingAssetBundle = true;
			StartController.instance.openAssetBundleCnt = 3;
			ZipDownloader.instance.downloadProgressMax = 5;
			ZipDownloader.instance.downloadProgress = 2;
			DownloadManager.instance.totalAB = 1;
			DownloadManager.instance.progressAB = 0.5f;
			Scenes.Frames(1);
			GameObject view = loading[1];
			Assert.Equal("データをダウンロードしています", view.FindDeep("Text_Mes").GetComponent<Text>().text);
			// While bundles load, these counts read 6/15 and light five of the nine hearts. With
			// the bundle flag off and the zip counts at zero, the readout becomes 1/1.
			Assert.Equal("6/15", view.FindDeep("Text_Progress").GetComponent<Text>().text);
			bool[] hearts = Enumerable.Range(1, 9).Select(i => view.FindDeep("Img_Heart_" + i).GetComponent<Image>().enabled).ToArray();
			Assert.Equal(new bool[] { true, true, true, true, true, false, false, false, false }, hearts);

			StartController.instance.isLoadingAssetBundle = false;
			ZipDownloader.instance.downloadProgressMax = ZipDownloader.instance.downloadProgress = 0;
			Scenes.Frames(1);
			Assert.Equal("1/1", view.FindDeep("Text_Progress").GetComponent<Text>().text);
		} finally {
			Game.Destroy(loading);
			ZipDownloader.instance.downloadProgressMax = ZipDownloader.instance.downloadProgress = 0;
			DownloadManager.instance.totalAB = 0;
			DownloadManager.instance.progressAB = 0;
		}
	}
}
