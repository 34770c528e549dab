/*
 * Builds each scene's tree in code: the first scene holds the tagged camera and ManagerManager,
 * the loading scene holds StartController and LoadingView, and the main scene holds one canvas
 * with the game's views, the party row template and the hidden character popup. Program builds a
 * scene, then calls Frames or RunUntil to advance the engine until its scripts have run.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Builds the three scenes' objects as the views look them up, with the public fields set as a
/// scene would; each call gives the scene's roots. Engine scenes are not written, so this plays
/// their part.
/// </summary>
public static class Scenes
{
	public static GameObject[] FirstScene()
	{
		GameObject camera = new GameObject("Main Camera");
		// The default tag is Untagged, so a lookup by the MainCamera tag finds only this object.
		camera.tag = "MainCamera";
		GameObject managers = new GameObject("ManagerManager");
		// On an active object AddComponent sends Awake at once, while Start waits for the next
		// Engine.Frame.
		managers.AddComponent<ManagerManager>();
		return new GameObject[] { camera, managers };
	}

	public static GameObject[] LoadingScene()
	{
		GameObject controller = new GameObject("StartController");
		controller.AddComponent<StartController>();
		GameObject view = new GameObject("LoadingView");
		Label(view, "Text_Mes");
		Label(view, "Text_Progress");
		for (int i = 1; i <= 9; i++) {
			Node(view, "Img_Heart_" + i).AddComponent<Image>();
		}
		// Added last because Awake is sent as soon as the component is added, so every child the
		// view looks up must already exist.
		view.AddComponent<LoadingView>();
		return new GameObject[] { controller, view };
	}

	public static GameObject[] MainScene()
	{
		GameObject canvas = new GameObject("Canvas");

		GameObject main = Node(canvas, "MainView");
		GameObject enemy = Node(main, "Img_Enemy");
		enemy.AddComponent<Image>().enabled = false;
		// Three UtilAnimation components share the object, and a change command hands over between
		// them by animName.
		foreach (string animName in new string[] { "Normal", "Damage", "Destroy" }) {
			enemy.AddComponent<UtilAnimation>().animName = animName;
		}
		ButtonNode(main, "Bt_Bg");
		foreach (string name in new string[] { "Text_Stage", "Text_Floor", "Text_Coin", "Text_TapDamage", "Text_Dps", "Text_HP" }) {
			Label(main, name);
		}
		Node(main, "Img_Gage").AddComponent<Image>();
		Label(Node(main, "Root_5"), "Text_Timer");
		// Added after its children for the same reason as LoadingView: Awake runs during
		// AddComponent.
		main.AddComponent<MainView>();

		GameObject party = Node(canvas, "PartyView");
		GameObject row = Node(party, "AutoProd");
		// The row is only the pool's template, and while it is inactive GameObject.Find skips it
		// and its scripts get no Awake.
		row.SetActive(false);
		Node(row, "Bt_Chara").AddComponent<Image>();
		foreach (string name in new string[] { "Text_Title", "Text_Dps", "Text_Cost", "Text_Label" }) {
			Label(row, name);
		}
		ButtonNode(Node(row, "Buy"), "Bt_Buy");
		UtilPrefabPool pool = party.AddComponent<UtilPrefabPool>();
		pool.prefab = row;
		// In its Start the pool makes 20 active copies under PartyView, named AutoProd_0 to
		// AutoProd_19.
		pool.count = 20;
		party.AddComponent<PartyView>();

		GameObject free = Node(canvas, "FreeView");
		Label(free, "Text_Title");
		FreeView freeView = free.AddComponent<FreeView>();
		freeView.Free1 = ButtonWithLabel(free, "Bt_Free_1");
		freeView.Free2 = ButtonWithLabel(free, "Bt_Free_2");
		freeView.Free3 = ButtonWithLabel(free, "Bt_Free_3");
		freeView.Free4 = ButtonWithLabel(free, "Bt_Free_4");

		GameObject iab = Node(canvas, "IABView");
		Label(iab, "Text_Title");
		IABView iabView = iab.AddComponent<IABView>();
		iabView.Buy1 = ButtonWithLabel(iab, "Bt_Buy_1");
		iabView.Buy2 = ButtonWithLabel(iab, "Bt_Buy_2");
		iabView.Buy3 = ButtonWithLabel(iab, "Bt_Buy_3");

		GameObject review = Node(canvas, "ReviewView");
		// ReviewView gets its label through the uiText field rather than by a lookup.
		review.AddComponent<ReviewView>().uiText = Label(review, "Text_Detail").GetComponent<Text>();
		ButtonNode(review, "Bt_Review");

		GameObject popup = Node(canvas, "CharaPopup");
		// The popup stays inactive until Program's popup command switches it off and on, which
		// sends OnEnable after selectNum and charaEvo are bound.
		popup.SetActive(false);
		GameObject chara = Node(popup, "Img_Chara");
		chara.AddComponent<Image>();
		chara.AddComponent<ImageSetterAfterLoading>();
		foreach (string name in new string[] { "Text_Title", "Text_Detail", "Text_Param" }) {
			Label(popup, name);
		}
		ButtonNode(popup, "Bt_Twitter");
		ButtonNode(popup, "Bt_Facebook");
		popup.AddComponent<CharaPopupView>();

		// Canvas is the only root, and Program passes scene[0] to Input as the canvas to search
		// for CharaPopup.
		return new GameObject[] { canvas };
	}

	/// <summary>
	/// Each frame adds Time.deltaTime, 1/60 s, to the engine time, so 30 frames make half a second.
	/// </summary>
	public static void Frames(int count)
	{
		for (int i = 0; i < count; i++) {
			Engine.Frame();
		}
	}

	/// <summary>
	/// Runs frames until done, for ten seconds of frames at the most.
	/// </summary>
	public static void RunUntil(Func<bool> done)
	{
		// done is checked before each frame, so a condition that is already true runs no frames;
		// 600 frames of 1/60 s make the ten seconds, and the loop then returns with no sign that
		// done stayed false.
		for (int i = 0; i < 600 && !done(); i++) {
			Engine.Frame();
		}
	}

	static GameObject Node(GameObject parent, string name)
	{
		GameObject obj = new GameObject(name);
		// SetParent takes the object out of the root list, so only the top object of each scene
		// stays a root.
		obj.transform.SetParent(parent.transform);
		return obj;
	}

	static GameObject Label(GameObject parent, string name)
	{
		GameObject obj = Node(parent, name);
		obj.AddComponent<Text>();
		return obj;
	}

	static GameObject ButtonNode(GameObject parent, string name)
	{
		GameObject obj = Node(parent, name);
		// Print reports both parts: the Image's sprite and fill, and the Button's interactable
		// state.
		obj.AddComponent<Image>();
		obj.AddComponent<Button>();
		return obj;
	}

	static GameObject ButtonWithLabel(GameObject parent, string name)
	{
		// Because the child is named Text, the button's label is found at the button's path
		// followed by /Text.
		GameObject obj = ButtonNode(parent, name);
		Label(obj, "Text");
		return obj;
	}
}
