/*
 * Holds one character's per-run state: the combo chain and its score bonus, the held buff prop,
 * obstacle debuffs and a shield-use counter. Call init once to bind the character and onStartGame
 * at each run start to reset the counters. updateInfo must run every frame so the combo window
 * counts down and debuffs advance. onGotComboObj refreshes that window and adds score.
 */
using System;
/// <summary>
/// Buff属性信息类
/// </summary>
[Serializable]
public class PlayerDate
{
    public CharacterControl character;
    public void onStartGame()
    {
        comboCount = 0;
        useShieldCount = 0;
    }


    public ObstacleDebuffInfo debuffInfo = new ObstacleDebuffInfo();

    public BuffPropInfo buffInfo = null;
    public bool isBuffProtect = false;

    public int comboCount = 0;
    public float comboCD = 3.0f;
    private float lastComboTime = 0;
    private int useShieldCount = 0;//使用道具的数量

    public void updateInfo()
    {
        lastComboTime -= UnityEngine.Time.deltaTime;
        // When the window lapses, the chain drops to zero and the combo display is hidden. With no
        // combo the timer keeps falling below zero, but the next hit sets it back to comboCD.
        if (lastComboTime <= 0 && comboCount > 0)
        {
            lastComboTime = 0;
            comboCount = 0;
            if (UPanelBase<GameRunUI>.Instance != null)
                UPanelBase<GameRunUI>.Instance.HideCombo();
        }
        debuffInfo.Update(UnityEngine.Time.deltaTime);
    }
    private int prevComboScore = 0;
    private int lastComboScore = 0;
    /// <summary>
    /// Each hit inside the window scores the sum of the previous two steps, seeded 0 and 100. Hits
    /// 1 to 5 score 100, 200, 300, 500 and 800. Hit 6 would be 1300, so it is capped to 1000, and
    /// every later hit also scores 1000. Each value is multiplied by the run-score multiple.
    /// </summary>
    public void onGotComboObj(ComboType type)
    {
        lastComboTime=comboCD;
        comboCount++;
        if (comboCount == 1)
        {
            prevComboScore = 0;
            lastComboScore = 100;
        }
        int value = prevComboScore + lastComboScore;
        prevComboScore = lastComboScore;
        if (value > 1000)
            value= 1000;
        lastComboScore = value;

        DynamicData.RunScore+= value * PlayerControl.Instance.GetRunScoreMultiple();
    }

    public void init(CharacterControl chracter)
    {
        buffInfo = null;
        character = chracter;
        debuffInfo.Init(false);
        debuffInfo.SetCharacterControl(character);
    }

    public void onGotBuffProp(BuffPropInfo prop)
    {
        buffInfo = prop;
        buffInfo.buffCatser = character;
        HowinLog.Log(character.gameObject.name+" got this buff:" + prop.type);
    }

    /// <summary>
    /// 角色是否可以碰撞其它角色
    /// </summary>
    public bool canHitBuyOtherCharacter()
    {
        if (isBuffProtect)
            return false;
        return true;
    }

    /// <summary>
    /// 是否可以使用道具
    /// </summary>
    /// <returns></returns>
    public bool canUseBufferItem()
    {
        return buffInfo != null;
    }

    /// <summary>
    /// 死亡后能否继续
    /// </summary>
    /// <returns></returns>
    public bool isCanGoOnWhenDied()
    {
        return false;
    }

    /// <summary>
    /// 使用护盾次数上限30次
    /// </summary>
    /// <returns></returns>
    public bool isCanUseShield()
    {
        // Each true result uses up one of the 30 allowed uses, so callers should ask only when a
        // shield is really applied. Once 30 is reached, this returns false until onStartGame
        // resets the counter.
        if (useShieldCount < 30)
        {
            useShieldCount++;
            return true;
        }
        else
        {
            return false;
        }
    }
}
