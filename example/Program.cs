using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using VelriNex;

/// <summary>
/// Plays the engine's part: starts the managers, shows the loading scene until the tables are
/// loaded, then the main scene, and reads one line at a time from standard input:
///   &lt;callFuncName&gt; &lt;path&gt;        a click on that object
///   App.&lt;Method&gt; &lt;args...&gt;     a call of the game's own state
///   popup &lt;selectNum&gt; &lt;charaEvo&gt; opens the character popup
/// After each line it runs 30 frames and prints what changed on screen.
/// </summary>
static class Program
{
	static readonly Dictionary<string, string> shown = new Dictionary<string, string>();

	static void Main()
	{
		Scenes.FirstScene();
		Scenes.RunUntil(() => ManagerManager.instance.isInitedAllManager);

		GameObject[] scene = Scenes.LoadingScene();
		Scenes.RunUntil(() => App.stagedata != null);
		Print(scene);
		foreach (GameObject root in scene) {
			UnityEngine.Object.Destroy(root);
		}

		shown.Clear();
		scene = Scenes.MainScene();
		Scenes.Frames(30);
		Print(scene);

		string line;
		while ((line = Console.ReadLine()) != null) {
			string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
			if (words.Length == 0) {
				continue;
			}
			Console.WriteLine("> " + line);
			try {
				Input(words, scene[0]);
			} catch (Exception e) {
				Console.WriteLine(e.GetBaseException().Message);
			}
			Scenes.Frames(30);
			Print(scene);
		}
	}

	static void Input(string[] words, GameObject canvas)
	{
		if (words[0] == "popup") {
			SystemManager.instance.bind["selectNum"] = int.Parse(words[1]);
			SystemManager.instance.bind["charaEvo"] = int.Parse(words[2]);
			GameObject popup = canvas.FindDeep("CharaPopup");
			popup.SetActive(false);
			popup.SetActive(true);
		} else if (words[0].StartsWith("App.")) {
			MethodInfo method = typeof(App).GetMethod(words[0].Substring(4), BindingFlags.Public | BindingFlags.Static);
			if (method == null) {
				Console.WriteLine("no such method: " + words[0]);
				return;
			}
			ParameterInfo[] parameters = method.GetParameters();
			object[] args = new object[parameters.Length];
			for (int i = 0; i < args.Length; i++) {
				args[i] = i + 1 < words.Length ? Convert.ChangeType(words[i + 1], parameters[i].ParameterType, CultureInfo.InvariantCulture) : parameters[i].DefaultValue;
			}
			object result = method.Invoke(null, args);
			if (method.ReturnType != typeof(void)) {
				Console.WriteLine("= " + result);
			}
		} else {
			GameObject target = words.Length < 2 ? null : GameObject.Find(words[1]);
			if (target == null) {
				Console.WriteLine("no shown object at: " + (words.Length < 2 ? string.Empty : words[1]));
				return;
			}
			// As a button's message does: to the first view above the clicked object.
			ExecuteEvents.ExecuteHierarchy<IRecieverMessage>(target, null, (handler, data) => handler.OnRecieve(words[0], target, string.Empty));
		}
	}

	static void Print(GameObject[] scene)
	{
		foreach (GameObject root in scene) {
			Print(root, root.name);
		}
	}

	/// <summary>
	/// Prints "&lt;path&gt; = &lt;state&gt;" for each object with a Text, Image or Button whose shown state
	/// changed since the last print.
	/// </summary>
	static void Print(GameObject obj, string path)
	{
		List<string> parts = new List<string>();
		Text text = obj.GetComponent<Text>();
		Image image = obj.GetComponent<Image>();
		Button button = obj.GetComponent<Button>();
		if (text != null) {
			parts.Add(text.text.Replace("\r\n", "\\n").Replace("\n", "\\n"));
		}
		if (image != null) {
			parts.Add((image.sprite == null ? "none" : image.sprite.name) + " fill " + image.fillAmount.ToString(CultureInfo.InvariantCulture) + (image.enabled ? " on" : " off"));
		}
		if (button != null) {
			parts.Add("button " + (button.interactable ? "on" : "off"));
		}
		if (parts.Count > 0) {
			string state = obj.activeInHierarchy ? string.Join(", ", parts) : "hidden";
			if (!shown.TryGetValue(path, out string old) || old != state) {
				shown[path] = state;
				Console.WriteLine(path + " = " + state);
			}
		}
		foreach (Transform child in obj.transform) {
			Print(child.gameObject, path + "/" + child.name);
		}
	}
}
