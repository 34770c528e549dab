/*
 * Checks App's scoring and formatting rules and Server's config parsing against fixed numbers, on
 * a game booted once by Game.Boot. App state is put back by Game.Reset after each AppRuleTests
 * test. ServerRuleTests instead rebinds the shipped conf and the system language, because its
 * tests swap in a small sample config.
 */
using System;
using UnityEngine;
using VelriNex;
using Xunit;

public class AppRuleTests : IDisposable
{
	public AppRuleTests()
	{
		Game.Boot();
	}

	public void Dispose()
	{
		Game.Reset();
	}

	[Fact]
	public void AddProdRefusesTotalsThatReachZeroAndSubProdClamps()
	{
		// From zero, -5 is refused. After reaching 100, a -100 that would bring the total to 0 is
		// refused too, and -40 leaves 60.
		App.AddProd(-5);
		Assert.Equal(0, App.prod);
		App.AddProd(100);
		App.AddProd(-100);
		Assert.Equal(100, App.prod);
		App.AddProd(-40);
		Assert.Equal(60, App.prod);
		Assert.Equal(100, App.highProd);

		// SubProd clamps at 0, while the running total keeps 60, the net of the two accepted
		// AddProd calls.
		App.SubProd(-100);
		Assert.Equal(0, App.prod);
		Assert.Equal(60, App.ruikeiProd);
	}

	[Fact]
	public void AddDamageEndsTheFightBelowOneAndAddHurtHoldsStageOne()
	{
		double ruikei = App.ruikeiDamage, touch = App.touchRuikeiDamage;
		int wins = App.winCnt, losses = App.loseCnt;
		App.enemyHP = 10;
		Assert.False(App.AddDamage(3, false));
		// From 10, the 3-point hit leaves 7 and returns false, and the -12.5 touch hit ends the
		// fight at 0. The totals add magnitudes, 3 + 12.5 = 15.5, and only the call passing true
		// adds to the touch total.
		Assert.True(App.AddDamage(-12.5, true));
		Assert.Equal(0, App.enemyHP);
		Assert.Equal(wins + 1, App.winCnt);
		Assert.Equal(ruikei + 15.5, App.ruikeiDamage);
		Assert.Equal(touch + 12.5, App.touchRuikeiDamage);

		// On stage 1 a hit past zero holds friendHP at 1 and returns false; on stage 2 the same
		// hit ends at 0 and counts a loss.
		App.friendHP = 2;
		Assert.False(App.AddHurt(-5));
		Assert.Equal(1, App.friendHP);
		App.stage = 2;
		Assert.True(App.AddHurt(-5));
		Assert.Equal(0, App.friendHP);
		Assert.Equal(losses + 1, App.loseCnt);
	}

	[Fact]
	public void JudgeCharaEvoRisesAtFiftyAndAHundred()
	{
		App.charaNum[1] = 49;
		Assert.Equal(1, App.JudgeCharaEvo(1));
		App.charaNum[1] = 50;
		Assert.Equal(2, App.JudgeCharaEvo(1));
		App.charaNum[1] = 100;
		Assert.Equal(3, App.JudgeCharaEvo(1));
	}

	[Fact]
	public void FormatsUnits()
	{
		// FormatUnit keeps only the largest unit and FormatDoubleUnit keeps two, and 1e100 falls
		// back to exponent notation. Expectations built with ToString follow the current culture.
		Assert.Equal("9999", App.FormatUnit(9999));
		Assert.Equal(12.5.ToString("0.0"), App.FormatDoubleUnit(12.5, true));
		Assert.Equal("1億", App.FormatUnit(123456789));
		Assert.Equal("1億2345万", App.FormatDoubleUnit(123456789));
		Assert.Equal(1.0.ToString("E"), App.FormatUnit(1e100));
		Assert.Equal(1.0.ToString("E"), App.FormatDoubleUnit(1e100));
	}

	[Fact]
	public void RepAndGetLangFillPlaceholders()
	{
		App.prod = 20000;
		User.chip = 7;
		try {
			Assert.Equal("a" + Environment.NewLine + "b,7 2万0 ja", App.Rep("a%newline%b%comma%%chip% %prod% %LANGUAGE%"));
		} finally {
			User.chip = 0;
		}
		Assert.Equal(string.Empty, App.Rep(string.Empty));
		Assert.Equal(string.Empty, App.GetLang("no_such_key"));
	}

	[Fact]
	public void LoadFloorDataReadsTheStageRow()
	{
		App.stage = 6;
		App.LoadFloorData();
		Assert.Equal(6, App.backgroundID);
		Assert.Equal((8, 1, 1.5f), (App.enemyID, App.enemyEvo, App.enemySize));
		Assert.Equal(App.EnemyMAXHP, App.enemyHP);
		Assert.Equal(30, App.friendHP);

		// Row 5 keeps the background and the enemy.
		App.stage = 5;
		App.LoadFloorData();
		Assert.Equal(6, App.backgroundID);
		Assert.Equal(8, App.enemyID);

		// Before the last loop an enemy from 1 to 9 is picked.
		App.stage = 1;
		App.stageMax = 3;
		App.LoadFloorData();
		Assert.InRange(App.enemyID, 1, 9);
		Assert.Equal(0, App.enemyEvo);

		// A boss_timer that is not a number still gives 30, and the finally block puts the shared
		// entry back.
		Server.bind["boss_timer"] = "soon";
		try {
			App.LoadFloorData();
			Assert.Equal(30, App.FriendMAXHP);
		} finally {
			Server.bind["boss_timer"] = "30";
		}
	}
}

public class ServerRuleTests : IDisposable
{
	public ServerRuleTests()
	{
		Game.Boot();
	}

	public void Dispose()
	{
		User.language = Application.systemLanguage.ToString();
		Server.SetBind(Resources.Load<TextAsset>("conf").text);
	}

	/// <summary>
	/// Entries in the |-lists line up by position, so the chosen language's index picks its file
	/// and directory. The comma-less line, the empty key and the repeated key check that such lines
	/// are skipped and that the first value wins, and \\ in a value marks a line break.
	/// </summary>
	const string Conf = "use_language,English|Japanese\r\nlanguage_file,en|ja\r\nlanguage_dir,en|jp\r\n" +
		"no comma\r\n,empty key\r\nkey,first\r\nkey,second\r\nlines,one\\two\r\n";

	[Fact]
	public void SetBindParsesLinesAndPicksTheLanguage()
	{
		User.language = "Japanese";
		Server.SetBind(Conf);
		Assert.Equal(("ja", "jp"), (User.languageFile, User.languageDir));
		Assert.Equal("first", Server.GetBind("key"));
		Assert.Equal("one" + Environment.NewLine + "two", Server.GetBind("lines"));
		// What is kept is use_language, language_file, language_dir, key and lines.
		Assert.Equal(5, Server.bind.Count);

		User.language = "Unknown";
		Server.SetBind(Conf);
		Assert.Equal(("en", "en"), (User.languageFile, User.languageDir));
	}

	[Fact]
	public void GetBindCountsUsesAndMarksMissingKeys()
	{
		Server.SetBind(Conf);
		Server.GetBind("key");
		Server.GetBind("key");
		// Each lookup is counted, and a missing key returns empty and is marked -99999.
		Assert.Equal(2, Server.useKeyCheck["key"]);
		Assert.Equal(string.Empty, Server.GetBind("missing"));
		Assert.Equal(-99999, Server.useKeyCheck["missing"]);

		Server.bind = null;
		Assert.Equal(string.Empty, Server.GetBind("key"));
		Assert.Empty(Server.bind);
	}
}
