using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// In-run HUD: when the run started, how often the player died, the run's score, time and coins,
/// props picked up, the skill buttons of the role, and of the pet and the mount when the run has
/// them, each with its cooldown, and the hand-over to the game over panel.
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
    public GameObject petSkillBtn;
    public GameObject mountSkillBtn;
    /// <summary>How long until the role's, the pet's and the mount's skill can be cast again.</summary>
    private float skillCDTime, petSkillCDTime, mountSkillCDTime;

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
        int skillId = DataManagerSkill.getIDStart() + RoleManager.instance.cur_RoleId - (int)ItemIDCustom.Role1;
        if (skillCDTime <= 0 && BRAREDORInterface.instance.mInf.UseRoleSkill(skillId, true))
            skillCDTime = BRAREDORInterface.instance.mInf.GetSkillCDTime(skillId, 1);
    }

    /// <summary>The pet's skill: the skill table's row of the pet, at the pet's evolution.</summary>
    public void OnClickPetSkill()
    {
        UDataPetConfig pet = DataManagerPetConfig.getDataByID(UGameDataManager.getVali(GameData.Pet_Id));
        float duration = 0;
        if (petSkillCDTime <= 0 && BRAREDORInterface.instance.mInf.UseSkill(pet.id, pet.evolution, ref duration))
            petSkillCDTime = BRAREDORInterface.instance.mInf.GetSkillCDTime(pet.id, pet.evolution);
    }

    /// <summary>The mount's skill: the skill table's row of the mount ridden.</summary>
    public void OnClickMountSkill()
    {
        int mountId = UGameDataManager.getVali(GameData.Driver_Id);
        if (mountSkillCDTime <= 0 && BRAREDORInterface.instance.mInf.UseDriverSkill(mountId))
            mountSkillCDTime = BRAREDORInterface.instance.mInf.GetSkillCDTime(mountId, 1);
    }

    void Update()
    {
        UIInterface game = BRAREDORInterface.instance.mInf;
        coin = game.getSingleRoundCoin();
        scoreText.text = game.getPlayerScore().ToString();
        timeText.text = game.getPlayerRunTime();
        coinText.text = coin.ToString();
        petSkillBtn.SetActive(DataManagerPetConfig.getDataByID(UGameDataManager.getVali(GameData.Pet_Id)) != null);
        mountSkillBtn.SetActive(game.IsShowMountButton());
        skillCDTime -= Time.deltaTime;
        petSkillCDTime -= Time.deltaTime;
        mountSkillCDTime -= Time.deltaTime;
    }

    /// <summary>
    /// The run is over: the HUD, the run's display and the revive panel close, the run's score goes
    /// to the ranking, and the game over panel shows this run's score and coins, or, for a level of
    /// the level table, the level's result.
    /// </summary>
    public void ShowGameOverUI()
    {
        HidePanelSelf(false);
        USingletonMono<UPanelManager>.Instance.HidePanel(GameRunUI.c_name, false);
        USingletonMono<UPanelManager>.Instance.HidePanel(ReviveUI.c_name, true);
        URank.HandlePlayerScoreOnGameOver((int)DynamicData.RunScore);
        DataManagerRank.setScoreByID(DataManagerRank.getIDStart(), (int)DynamicData.RunScore);
        if (LevelModelManager.Instance.levelData != null)
            LevelModelManager.Instance.ShowLevelResult();
        else
            GameOverUI.Show();
    }
}
