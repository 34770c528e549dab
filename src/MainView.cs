/*
 * Drives the main battle screen from the global state in VelriNex.App. Update writes the stage,
 * floor, coin, tap-power, DPS, HP gauge and boss-timer texts every frame. It also switches the
 * enemy between its "Normal", "Damage" and "Destroy" animations. The "OnUpdateEnemy" message
 * restarts a coroutine that waits for stagedata and then gives each animation the frame list for
 * the current enemy. Start must have built the animation dictionary before either of them runs.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine.EventSystems;


public class MainView : MonoBehaviour, IRecieverMessage
{
	GameObject Img_Enemy;
    GameObject Bt_Bg;
	/// <summary>
	/// Keyed by each UtilAnimation's animName. Start adds every component on Img_Enemy, so a
	/// duplicate name makes Add throw. Update and the coroutine expect the keys "Normal", "Damage"
	/// and "Destroy".
	/// </summary>
	Dictionary<string, UtilAnimation> Img_Enemy_Anim;

	Text uiText_Stage;
	Text uiText_Floor;
	Text uiText_Coin;
	Text uiText_TapDamage;
	Text uiText_Dps;
	Image uiImg_Gage;
    Text uiText_HP;
    Image uiImg_BossTimer;
	Text uiText_BossTimer;
	GameObject Root5;
    Coroutine coroutine;
	bool isInited;
	int oldStage;
    
	public void OnRecieve(string callFuncName, GameObject sender, string param)
	{
		Debug.Log("OnRecieve :" + callFuncName);
        
        if (callFuncName == "OnUpdateEnemy")
        {
            // Stopping the earlier run leaves only one coroutine at a time waiting for stagedata.
            if (coroutine != null)
            {
                StopCoroutine(coroutine);
            }
            coroutine = StartCoroutine(OnUpdateEnemy());
        }
	}

	void Start ()
	{
		Img_Enemy = this.transform.FindDeep("Img_Enemy").gameObject;
		Bt_Bg = this.transform.FindDeep("Bt_Bg").gameObject;
		UtilAnimation[] utilAnimations = Img_Enemy.GetComponents<UtilAnimation>();
		Img_Enemy_Anim = new Dictionary<string, UtilAnimation>();
		for (int i = 0; i < utilAnimations.Length; i++) {
			Img_Enemy_Anim.Add(utilAnimations[i].animName, utilAnimations[i]);
		}


		uiText_Stage = this.transform.FindDeep("Text_Stage").GetComponent<Text>();
		uiText_Floor = this.transform.FindDeep("Text_Floor").GetComponent<Text>();
		uiText_Coin = this.transform.FindDeep("Text_Coin").GetComponent<Text>();
		uiText_TapDamage = this.transform.FindDeep("Text_TapDamage").GetComponent<Text>();
		uiText_Dps = this.transform.FindDeep("Text_Dps").GetComponent<Text>();
		uiImg_Gage = this.transform.FindDeep("Img_Gage").GetComponent<Image>();
		uiText_HP = this.transform.FindDeep("Text_HP").GetComponent<Text>();

		Root5 = this.transform.FindDeep("Root_5").gameObject;
		uiText_BossTimer = Root5.transform.FindDeep("Text_Timer").GetComponent<Text>();
        
	}

	void Update ()
	{
        // The clear animation takes priority over a touch. isTouchClock is reset after use, so
        // each touch starts the Damage animation only once.
        if (VelriNex.App.isClearAnim)
        {
            Img_Enemy_Anim["Normal"].isAnimating = false;
            Img_Enemy_Anim["Damage"].isAnimating = false;
            Img_Enemy_Anim["Destroy"].isAnimating = true;
        }
        else if(VelriNex.App.isTouchClock)
        {
            Img_Enemy_Anim["Normal"].isAnimating = false;
            Img_Enemy_Anim["Damage"].isAnimating = true;
            Img_Enemy_Anim["Destroy"].isAnimating = false;
            VelriNex.App.isTouchClock = false;
        }


        //stage
        uiText_Stage.text = "Stage " + (VelriNex.App.loopcnt + 1);
		// The floor counter appears only from the last stage on. For example, 11 stagedata rows
		// with stage 3 shows "3/10".
		if (VelriNex.App.loopcnt + 1 >= VelriNex.App.stageMax) {
			uiText_Floor.text = "" + VelriNex.App.stage + "/" + (VelriNex.App.stagedata.GetLength(0) - 1) + "";
		} else {
			uiText_Floor.text = "";
		}
        
        //金銭: 
		uiText_Coin.text = "金銭:" + System.Environment.NewLine +  VelriNex.App.FormatDoubleUnit(VelriNex.App.prod) + VelriNex.App.GetLang("prod_unit");
    //逃走力: 
		uiText_TapDamage.text = "逃走力:" + System.Environment.NewLine + VelriNex.App.FormatDoubleUnit(VelriNex.App.touchPower);
    //援軍力:
		if (VelriNex.App.boostTimer > 0) {
			uiText_Dps.text = "援軍力: " + VelriNex.App.prodBoostSpeed + "倍中" + System.Environment.NewLine + VelriNex.App.FormatDoubleUnit(VelriNex.App.prodSpeed);
		} else {
			uiText_Dps.text = "援軍力:" + System.Environment.NewLine + VelriNex.App.FormatDoubleUnit(VelriNex.App.prodSpeed);
		}
        
        //Gage
		if (VelriNex.App.EnemyMAXHP < 1) {
			uiImg_Gage.fillAmount = 0;
		} else if (VelriNex.App.enemyHP < 1) {
			uiImg_Gage.fillAmount = 1;
		} else {
			float f = 1.0f - (float)(VelriNex.App.enemyHP / VelriNex.App.EnemyMAXHP);
			f = Mathf.Clamp01(f);
			uiImg_Gage.fillAmount = f;
		}
        //HP
        uiText_HP.text = "" + VelriNex.App.FormatDoubleUnit(VelriNex.App.EnemyMAXHP - VelriNex.App.enemyHP) + "/" + VelriNex.App.FormatDoubleUnit(VelriNex.App.EnemyMAXHP);
        
        //BossTimer
		if (VelriNex.App.enemyEvo >= 1) {
			Root5.SetActive(true);
			uiText_BossTimer.text = "" + VelriNex.App.friendHP.ToString("0.0") + " Sec";
		} else {
			Root5.SetActive(false);
		}
	}

    private IEnumerator OnUpdateEnemy()
    {
        // Waits frame by frame because nowStage below needs the row count of stagedata.
        while (VelriNex.App.stagedata==null)
        {
            yield return null;
        }
		VelriNex.App.isTouchClock = false;

        // Cycles through 1 to rows - 1. For example, 11 rows with loopcnt 12 gives 12 % 10 + 1 =
        // 3.
        int nowStage = VelriNex.App.loopcnt % (VelriNex.App.stagedata.GetLength(0) - 1) + 1;
		// Builds names like "3chara5"; each frame then appends "_state_frame", for example
		// "3chara5_2_1".
		string imagepath = string.Empty + nowStage + "chara" + VelriNex.App.enemyID;

        string[] normalCommands = { 
            "interval,0.05", 
            "asprite," + imagepath + "_1_1",
			"asprite," + imagepath + "_1_2"
        };
        // The list ends with a "change,Normal" entry after the three damage frames.
        string[] damageCommands = {
            "interval,0.05",
            "asprite," + imagepath + "_2_1",
            "asprite," + imagepath + "_2_2",
			"asprite," + imagepath + "_2_3",
            "change,Normal"
        };
        string[] destroyCommands = {
            "interval,0.5",
            "asprite," + imagepath + "_3_1",
			"asprite," + imagepath + "_3_2",
            "asprite," + imagepath + "_3_3"
        };
        Img_Enemy_Anim["Normal"].command = normalCommands;
        Img_Enemy_Anim["Damage"].command = damageCommands;
        Img_Enemy_Anim["Destroy"].command = destroyCommands;
        Img_Enemy_Anim["Normal"].isAnimating = true;
        Img_Enemy_Anim["Damage"].isAnimating = false;
        Img_Enemy_Anim["Destroy"].isAnimating = false;
        
        Img_Enemy.GetComponent<Image>().enabled = true;
        // Runs after the new frame names are set, so that assets no longer referenced can be
        // unloaded.
        System.GC.Collect();
        Resources.UnloadUnusedAssets();
    }
}
