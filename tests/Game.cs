using System;
using System.IO;
using UnityEngine;
using UnityEngine.EventSystems;
using VelriNex;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts the game as example/Program does, once for all tests, and puts back the state the
/// tests change.
/// </summary>
static class Game
{
	public static void Boot()
	{
		if (ManagerManager.instance == null) {
			Scenes.FirstScene();
			Scenes.RunUntil(() => ManagerManager.instance.isInitedAllManager);
		}
		if (App.stagedata == null) {
			GameObject[] loading = Scenes.LoadingScene();
			Scenes.RunUntil(() => App.stagedata != null);
			Destroy(loading);
		}
	}

	public static void Destroy(GameObject[] scene)
	{
		foreach (GameObject root in scene) {
			UnityEngine.Object.Destroy(root);
		}
	}

	public static void Reset()
	{
		App.prod = App.ruikeiProd = App.highProd = 0;
		Array.Clear(App.charaNum);
		Array.Clear(App.charaSpeed);
		App.touchPower = 1;
		App.stage = App.stageMax = 1;
		App.loopcnt = App.enemyID = App.enemyEvo = 0;
		App.enemyHP = App.EnemyMAXHP = 100;
		App.friendHP = 0;
		App.isClearAnim = App.isTouchClock = false;
	}

	/// <summary>
	/// A click on the shown object at path, delivered as a button's message is.
	/// </summary>
	public static void Click(string callFuncName, string path)
	{
		GameObject target = GameObject.Find(path);
		ExecuteEvents.ExecuteHierarchy<IRecieverMessage>(target, null, (handler, data) => handler.OnRecieve(callFuncName, target, string.Empty));
	}

	/// <summary>
	/// What the stand-ins and the game log while action runs.
	/// </summary>
	public static string Log(Action action)
	{
		TextWriter output = Console.Out;
		StringWriter log = new StringWriter();
		Console.SetOut(log);
		try {
			action();
		} finally {
			Console.SetOut(output);
		}
		return log.ToString();
	}
}
