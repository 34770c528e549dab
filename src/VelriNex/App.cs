/*
 * Holds the game's state as static fields that every caller shares: stage and floor progress,
 * currency totals, enemy and friend hit points, animation flags, per-character counts and a
 * key-to-text language table. LoadFloorData reads the current stage's row from stagedata to pick
 * the enemy, fill enemyHP and friendHP, and switch the background and sound. AddDamage and AddHurt
 * then move those hit points and report a win or a loss. AddProd and SubProd adjust prod, and
 * FormatUnit and FormatDoubleUnit turn large doubles into text with suffixes from unit. GetLang
 * resolves placeholders through Rep at lookup time.
 */
using System;
using System.Collections.Generic;
using System.Security.Cryptography;
using UnityEngine;

namespace VelriNex
{
    public static class App
    {
        public static string name = "onigokko"; //Constant
        /// <summary>
        /// Empty until Init fills it with the persistent data path followed by confFileName.
        /// </summary>
        public static string confPath = string.Empty; //Constant
        public static string confFileName = "onigokko.txt"; //Constant
        public static double enemyDamage = 0.0; //セーブされない XとYの計算メモリみたいなもん
        public static string sceneName = "LoadingScene";

		static public GameObject nowPopupObj;
		public static string[][] chara;
		public static string[][] item;

        static public GameObject uiEventTouchObj;
        
        public static bool isTutorialShare = false;
        /// <summary>
        /// One row per stage, read as stagedata[stage - 1] by LoadFloorData, so stage is 1-based;
        /// columns 3, 4 and 6 to 8 are used there, and "-" marks a column to skip.
        /// </summary>
        public static string[][] stagedata;
        public static bool[] isTutorial;

        public static Dictionary<string,Sprite> dlSprites = new Dictionary<string, Sprite>();
        

		static public GameObject nowWindowObj;
		public static Dictionary<string, float> num;

        public readonly static int charaNoEvoID = 3;
        /// <summary>
        /// Thresholds that JudgeCharaEvo compares against charaNum: below charaEvoNumV1 gives 1,
        /// from charaEvoNumV1 gives 2, and from charaEvoNumV2 gives 3.
        /// </summary>
        public readonly static int charaEvoNumV1 = 50;
        public readonly static int charaEvoNumV2 = 100;
        public static int loadCompleteZIP = 0;
        public static string sharePath = string.Empty;

        //==================↓BackUP↓==================
        public static long floor = 1;
		public static int stage = 1;
        public static int stageMax = 1;
		public static int loopcnt = 0;
		public static double prod = 0.0;
		public static double ruikeiProd = 0.0;	//ruikeiProd ... have money gained in last. will be changing by Forgiving.
		public static double highProd = 0.0;
		public static double prodSpeed = 0.0;    //Money per seconds
		public static double ruikeiDamage = 0.0;	//ruikeiDamage ... have damages which correct gave so far .will not be changing by Forgiving.
		public static double highDamage = 0.0;
		public static double touchRuikeiDamage = 0.0;
		public static string firstTimePlay = string.Empty;
		public static int enemyEncountCnt = 0;
		public static int winCnt = 0;
		public static int loseCnt = 0;

		public static float boostTimer = 0;
		public static float spAttackTimer = 180;

		public static int enemyEvo = 0;
		public static float enemySize = 0f;

        //==================↑BackUP↑==================
		public static double enemyHP = 100.0;
		public static double friendHP = 0.0;
		public static double enemyPower = 1;

		//==================↓Prefab↓==================

		public static int spAttackMax = 180;
        /// <summary>
        /// LoadFloorData sets EnemyMAXHP from Calc and copies it into enemyHP, so each encounter
        /// starts with full enemy HP.
        /// </summary>
        public static double EnemyMAXHP = 100.0;
		public static double FriendMAXHP = 0.0;

		public static bool isClearAnim = false;
		public static bool isGameOverAnim = false;
		public static bool isStoryModeAnim = false;
		public static bool isEffectAnim = false;
		public static bool isTouchAnim = false;
		public static bool isCoinGetAnim = false;
		public static bool isNextStageAnim = false;
		public static bool isRetryStageAnim = false;
		public static bool isLoadingAnim = false;
		public static bool isStageStartAnim = false;
		public static bool isTutorialPopupAnim = false;

		public static int naviID = 0;	//0,Turotle, 1,Naku 2,Leon 3,Bon 4,Naku on Bon

		public static int selectPopupCharaID = 0;
		public static string selectPopupCharaMode = "walk";
        public static int selectPopupCharaType = 0;
		public static int selectPopupItemID = 0;

        public static int selectStoryID = 0;
		public static long resumeTimer = 0;  //200 == 20.0sec //0.1 sec
		public static long oldResumeTimer = 0;
		public static bool isInputWait = false;	//ポップアップ優先 タッチが入力されるようになる

		public static GameObject indicator = null;//通信中アニメーション　ConnectingObjの照合

		/// <summary>
		/// Each total moves only if the result stays above zero; otherwise it is left as it was
		/// rather than clamped. With prod 5, both AddProd(-10) and AddProd(-5) keep 5. highProd
		/// then follows prod upward and never drops here.
		/// </summary>
		public static void AddProd(double delta)
		{
			if (prod + delta > 0.0)
				prod += delta;
			if (ruikeiProd + delta > 0.0)
				ruikeiProd += delta;
			if (prod > highProd)
				highProd = prod;
		}

		/// <summary>
		/// Adds delta as given, so lowering prod needs a negative delta, and anything below zero
		/// clamps to 0: prod 5 with delta -8 gives 0. ruikeiProd and highProd are not touched.
		/// </summary>
		public static void SubProd(double delta)
		{
			prod += delta;
			if (prod < 0.0)
				prod = 0.0;
		}

		/// <summary>
		/// Twenty slots indexed by character number; JudgeCharaEvo indexes charaNum directly, so an
		/// n outside 0 to 19 throws.
		/// </summary>
		public static int[] charaNum 		= new int[20];
		public static double[] charaSpeed 	= new double[20];

		public static bool isUpdatedCharaSpeed = false;

		public static int tapCnt = 0;
		public static int touchID = 0;
		public static double touchPower = 1;
		public static bool isTouchClock = false;
		public static bool isTouchAble = false;
		public static Dictionary<int, string> tapUnlockList = new Dictionary<int, string>();

		public static bool isNegativeFeedBack = false;
		public static long stopFloor = 0;
		public static int spAttackID = 1;
		public static double prodBoostSpeed = 0;

		public static int enemyID = 0;
        public static double enemyGold = 0;
		public static int[] itemNum = new int[20];
		public static bool[] isAnnotation = new bool[20];


        public static int[] cntLookedStory = new int[10];
		public static int storyPage = 0;
        public static int StoryPageMAX = 1;
        public static bool isMesBoxClick = false;

		public static int backgroundID = 1;
		public static int BGM_ID = -1;

        public static int[] enemyIDs = new int[1];


        public static bool isDebug = false;
        public static bool isInit = false;
        public static bool isFinish = false;


		/// <summary>
		/// Damage arrives as a negative delta applied to enemyHP, while both running totals add its
		/// absolute value. Anything below 1 counts as defeated: with enemyHP 100 and delta -99.5,
		/// the 0.5 left is zeroed, winCnt rises and the method returns true.
		/// </summary>
		public static bool AddDamage(double delta, bool isTouch)
		{
			bool result = false;
			enemyHP += delta;
			ruikeiDamage += delta < 0.0 ? -delta : delta;
			if (isTouch)
				touchRuikeiDamage += delta < 0.0 ? -delta : delta;

			if (enemyHP < 1)
			{
				enemyHP = 0;
				winCnt++;
				result = true;
			}

			return result; //true when reach goal
		}

		/// <summary>
		/// friendHP at or below zero is a loss except on stage 1, where it is held at 1 and false
		/// is returned, so stage 1 cannot be lost through this method.
		/// </summary>
		public static bool AddHurt(double delta)
		{
			friendHP += delta;
			bool result = false;

			if (friendHP <= 0)
			{
				if (stage == 1)
				{
					friendHP = 1;
				}
				else
				{
					friendHP = 0;
					loseCnt++;
					result = true;
				}

			}

			return result; //true when got down
		}


        public static string[] LOAD_TEXTS = new string[]
		{
			"chara1_1_1"  ,
		    "chara1_1_2",
		    "chara1_1_3",
		};

		//単位
		public static string[] unit = new string[]
		{
			"",
			"万",
			"億",
			"兆",
			"京",
			"垓",
			"撃",
			"滅",
			"醒",
			"狂",
			"豪",
			"皇",
			"鬼",
			"龍",
			"羅",
			"仙",
			"聖",
			"神",
			"月",
			"星",
			"獄",
			"天",
			"宙",
			"幻",
			"?",
		};

		//数字対応表
		public static string[] stringSet = new string[]
		{
			"0",
			"1",
			"2",
			"3",
			"4",
			"5",
			"6",
			"7",
			"8",
			"9"
		};

        public static string charSet = "0123456789";
        /// <summary>
        /// Matches an optional sign, then digits with an optional decimal point that must be
        /// followed by at least one digit, then an optional exponent: "-1.5e3" and ".5" match, "1."
        /// does not.
        /// </summary>
        public static string floatingpointCheckPattern = @"^[-+]?[0-9]*\.?[0-9]+([eE][-+]?[0-9]+)?$";

		//String置換処理
		public static string Rep(string str)
		{
			// Only the empty string returns early; otherwise every placeholder is replaced on each
			// call, so %prod% and %chip% show the values current at that moment.
			if (str == string.Empty)
				return string.Empty;

			str = str.Replace("%newline%", Environment.NewLine);
			str = str.Replace("%comma%", ",");
			str = str.Replace("%chip%", "" + User.chip);
			str = str.Replace("%prod%", "" + FormatDoubleUnit(prod));
			str = str.Replace("%LANGUAGE%", User.languageDir);

			return str;
		}

		//また独自書式を作る羽目になろうとは…
		public static string FormatUnit(double x, bool isFloatingPoint = false)
		{
			// Divides by 10000 until the whole part drops below 10000, counting the steps in un,
			// which indexes unit. For example, 123456789 becomes 1.23456789 with un 2 and prints
			// "1" followed by unit[2], dropping the fraction. Below 10000 the value prints as it
			// is, with one decimal only when isFloatingPoint is set.
			int un = 0;
			while (System.Math.Floor(x) >= 10000)
			{
				x = x / 10000;
				un++;
			}
			if (un == 0)
				if (isFloatingPoint)
					return x.ToString("0.0");
				else
					return x.ToString("0");

            // Values that need more steps than unit has entries fall back to exponential notation.
            if (un >= unit.Length)
                return x.ToString("E");
            else
                return System.Math.Floor(x) + unit[un];
		}

		public static string FormatDoubleUnit(double x, bool isFloatingPoint = false)
		{
			int un = 0;
			while (System.Math.Floor(x) >= 10000)
			{
				x = x / 10000;
				un++;
			}
			if (un == 0)
				if (isFloatingPoint)
					return x.ToString("0.0");
				else
					return x.ToString("0");

            if (un >= unit.Length)
                return x.ToString("E");

            // Prints the whole part with its suffix, then the next four digits with the suffix one
            // step lower. For 123456789, i is 1 and j is floor(12345.6789 - 10000) = 2345, giving
            // "1", unit[2], "2345", unit[1]. For 50000, j is 0 and unit[0] is empty, so the text
            // ends in a bare 0.
            double i = System.Math.Floor(x);
            double j = System.Math.Floor((x * 10000) - (i * 10000));
            return i + unit[un] + j + unit[un - 1];
		}

		public static int JudgeCharaEvo(int n)
		{
			// A charaNum[n] of 75 returns 2, and 100 or more returns 3.
			int result = 1;
			if (charaNum[n] >= charaEvoNumV2)
				result = 3;
			else if (charaNum[n] >= charaEvoNumV1)
				result = 2;
			return result;
		}


        public static void LoadFloorData()
        {
            // Counts an encounter and raises the stage-start flag before reading the row. A
            // non-numeric background column sets backgroundID to 0, because TryParse writes zero
            // on failure.
            enemyEncountCnt++;
            isStageStartAnim = true;

            string[] data = stagedata[stage - 1];

            if (data[3] != "-")
            {
                int.TryParse(data[3], out backgroundID);
            }

            if (data[4] != "-")
            {
                SoundManager.instance.Play(data[4], true, false);
            }

            if (data[6] != "-")
            {
                // The row's own enemy, evolution and size are used only once loopcnt + 1 reaches
                // stageMax. Earlier passes get a random enemyID from 1 to 9, because Random.Range
                // on ints excludes its upper bound, with evolution 0 and size 1.
                if (loopcnt + 1 >= stageMax)
                {
                    enemyID = 0;
                    int.TryParse(data[6], out enemyID);
                    EnemyMAXHP = Calc.GetEnemyHP(floor);
                    enemyGold = Calc.GetEnemyGold(floor);
                    enemyHP = EnemyMAXHP;

                    // TryParse writes zero on failure, so an empty or non-numeric size falls
                    // back to 1 below.
                    enemyEvo = 0;
                    enemySize = 1;

                    int.TryParse(data[7], out enemyEvo);
                    if (!float.TryParse(data[8], out enemySize))
                    {
                        enemySize = 1;
                    }
                }
                else
                {
                    enemyID = UnityEngine.Random.Range(1, 10);
                    EnemyMAXHP = Calc.GetEnemyHP(floor);
                    enemyGold = Calc.GetEnemyGold(floor);
                    enemyHP = EnemyMAXHP;
                    enemyEvo = 0;
                    enemySize = 1;
                }
            }

            // The friend's HP comes from the server value bound to "boss_timer", with 30 used when
            // that value is missing or not a number; friendHP always restarts full.
            if (!double.TryParse(Server.GetBind("boss_timer"), out FriendMAXHP))
            {
                FriendMAXHP = 30.0;
            }
            friendHP = FriendMAXHP;
        }

        #region setter/getter/init
        /// <summary>
        /// confPath is set and Util.texAmountSize reset before User.Init is called.
        /// </summary>
        public static void Init()
        {
            confPath = Application.persistentDataPath + "/" + confFileName;
            Util.texAmountSize = 0;


            User.Init();
        }

        static Dictionary<string, string> lang = new Dictionary<string, string>();
        /// <summary>
        /// Inserts a new key or overwrites the old text, so repeated loads of the same key keep the
        /// last value.
        /// </summary>
        public static void UpdateLang(string key, string val)
        {
            if (lang.ContainsKey(key))
            {
                lang[key] = val;
            }
            else
            {
                lang.Add(key, val);
            }
        }

        /// <summary>
        /// Stored text passes through Rep on every lookup, so placeholders resolve against the
        /// current state; an unknown key logs and returns an empty string, never null.
        /// </summary>
        public static string GetLang(string key)
        {
            if (lang.ContainsKey(key))
            {
                return Rep(lang[key]);
            }
            else
            {
                Debug.Log("Failed Get Lang:" + key);
                return string.Empty;
            }
        }
        #endregion
    }
}
