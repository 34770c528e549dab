using UnityEngine;
using System.Collections;
using VelriNex;

/// <summary>
/// The loading scene's controller: once the managers are up it loads the settings, the language
/// and the tables.
/// </summary>
public class StartController : MonoBehaviour {

	static public StartController instance = null;

	public bool isLoadingAssetBundle = false;
	public int openAssetBundleCnt = 0;

	void Awake(){
		instance = this;
	}

	IEnumerator Start(){
		while (!ManagerManager.instance.isInitedAllManager)
			yield return null;

		App.Init();
		Server.SetBind(Resources.Load<TextAsset>("conf").text);
		foreach (string line in Lines("Lang/" + User.languageFile)) {
			string[] tmp = line.Split(',');
			App.UpdateLang(tmp[0], tmp[1]);
		}
		App.chara = Table("chara");
		App.stagedata = Table("stagedata");
	}

	static string[] Lines(string path){
		return Resources.Load<TextAsset>(path).text.Replace("\r", string.Empty).Split(new char[] { '\n' }, System.StringSplitOptions.RemoveEmptyEntries);
	}

	// One row a line, split on ','.
	static string[][] Table(string path){
		string[] lines = Lines(path);
		string[][] rows = new string[lines.Length][];
		for (int i = 0; i < lines.Length; i++)
			rows[i] = lines[i].Split(',');
		return rows;
	}
}
