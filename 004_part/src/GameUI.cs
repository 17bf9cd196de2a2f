using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// In-run HUD: when the run started, how often the player died, the run's score, time and coins,
/// props picked up, the role's skill button with its cooldown, and the hand-over to the game over
/// panel.
/// </summary>
public class GameUI : UPanelBase<GameUI>
{
    public static string c_name = "GameUI";

    public DateTime startTime;
    public int dieTime;
    public int coin;
    /// <summary>How long a prop picked up on the road lasts.</summary>
    public float propDuration = 10f;
    public Text scoreText;
    public Text timeText;
    public Text coinText;
    /// <summary>How long until the role's skill can be cast again.</summary>
    private float skillCDTime;

    public static void Show(bool active = true)
    {
        USingletonMono<UPanelManager>.Instance.OpenPanel(c_name, active: active);
    }

    public override void _Awake()
    {
        base._Awake();
        startTime = DateTime.Now;
    }

    /// <summary>A prop picked up on the road is used at once.</summary>
    public static void PickUpProp(TypeProp type)
    {
        BRAREDORInterface.instance.mInf.UseProp(type, Instance.propDuration);
    }

    /// <summary>
    /// The skill button: casts the current role's skill (the skill table's first id plus the role's)
    /// once its cooldown from the last cast has run out.
    /// </summary>
    public void OnClickSkill()
    {
        if (skillCDTime > 0)
            return;
        int skillId = DataManagerSkill.getIDStart() + RoleManager.instance.cur_RoleId - (int)ItemIDCustom.Role1;
        if (BRAREDORInterface.instance.mInf.UseRoleSkill(skillId, true))
            skillCDTime = BRAREDORInterface.instance.mInf.GetSkillCDTime(skillId, 1);
    }

    void Update()
    {
        UIInterface game = BRAREDORInterface.instance.mInf;
        coin = game.getSingleRoundCoin();
        scoreText.text = game.getPlayerScore().ToString();
        timeText.text = game.getPlayerRunTime();
        coinText.text = coin.ToString();
        skillCDTime -= Time.deltaTime;
    }

    /// <summary>
    /// The run is over: the HUD and the revive panel close, the run's score goes to the ranking, and
    /// the game over panel shows this run's score and coins, or, for a level of the level table, the
    /// level's result.
    /// </summary>
    public void ShowGameOverUI()
    {
        HidePanelSelf(false);
        USingletonMono<UPanelManager>.Instance.HidePanel(ReviveUI.c_name, true);
        URank.HandlePlayerScoreOnGameOver((int)DynamicData.RunScore);
        DataManagerRank.setScoreByID(DataManagerRank.getIDStart(), (int)DynamicData.RunScore);
        if (LevelModelManager.Instance.levelData != null)
            LevelModelManager.Instance.ShowLevelResult();
        else
            GameOverUI.Show();
    }
}
