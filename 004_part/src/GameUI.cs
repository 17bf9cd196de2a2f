using System;
using UnityEngine;

/// <summary>
/// In-run HUD: when the run started, how often the player died, the coins of this run, props
/// picked up, the role's skill button, and the hand-over to the game over panel.
/// </summary>
public class GameUI : UPanelBase<GameUI>
{
    public static string c_name = "GameUI";

    public DateTime startTime;
    public int dieTime;
    public int coin;
    /// <summary>How long a prop picked up on the road lasts.</summary>
    public float propDuration = 10f;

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

    /// <summary>The skill button: casts the current role's skill (the skill table's first id plus the role's).</summary>
    public void OnClickSkill()
    {
        BRAREDORInterface.instance.mInf.UseRoleSkill(DataManagerSkill.getIDStart() + RoleManager.instance.cur_RoleId - (int)ItemIDCustom.Role1, true);
    }

    void Update()
    {
        coin = BRAREDORInterface.instance.mInf.getSingleRoundCoin();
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
