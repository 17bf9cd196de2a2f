/*
 * Runs the character's timed power-ups. UseProp starts a prop by setting its flag on
 * characterCtrl.character and resetting its timer. While the game is running, Update advances each
 * active timer, adds to DynamicData.UsePropTime and calls EndProp when the duration is passed.
 * EndProp clears the flag and destroys any effect object. Awake must run first, because it caches
 * the CharacterControl on the same GameObject that every other method uses.
 */
using UnityEngine;

/// <summary>
/// 主角的技能控制
/// </summary>
public class SkillControl : MonoBehaviour 
{
    CharacterControl characterCtrl;//车辆的属性控制
    Transform trans;
    #region 成长
    public AnimationCurve growAnim;//主角受以下速度曲线影响缩放
    public float scaleSize=2;//道具缩放倍数
    float growUpTime = 0f;//成长因子计算
    public float growUpDuration = 10f;
    public float growUpCameraShift = -13.0f;//成长镜头偏移
    public float growUpCameraHeightMulti=1.0f;//成长时镜头高度倍数
    public float growUpCameraDistanceMulti=1.0f;//成长时镜头距离倍数
    #endregion
    #region 加速
    [HowinInspectorLabel("护盾预制体")]
    public GameObject ShieldPrefab;
    [HowinInspectorLabel("清除障碍预制体")]
    public GameObject CleanObstaclePrefab;//清除障碍预制体

    [HowinInspectorLabel("吸金币特效预制体")]
    public GameObject MagnetEffectPrefab;
    [HowinInspectorLabel("加速特效预制体")]
    public GameObject SpeedUpEffectPrefab;
    private GameObject shieldParticle;

    [HowinInspectorLabel("开局加速主角速度的倍数")]
    public float playerSpeedMultiple = 2f;//开局加速主角速度的倍数
    #endregion
    #region 加速
    float speedUpTime = 0f;
    float SpeedUpDuration = 10f;
    #endregion
    #region 吸金币
    float magnetTime = 0f;
    float  magnetDuration = 10f;
    GameObject magnetEffectObj = null;
    #endregion
    #region 护盾
    float shieldTime = 0f;
    float shieldDuration = 10f;
    #endregion
    #region  障碍变金币
    [HowinInspectorLabel("障碍物变金币预制体")]
    public GameObject obToGoldEffectPrefab;

    [HideInInspector]
    public float targetFlyHeight;

    [HowinInspectorLabel("飞行时上升速度")]
    public float flyUpSpeed;
    [HideInInspector]
    public bool isFlyUp = false;
    #endregion

    #region 技能发射器
    /// <summary>
    /// Set only by UseMagnet, but EndProp resets it to NONE for every prop type. Ending a speed-up
    /// or shield therefore also clears the launcher of a running magnet.
    /// </summary>
    public SkillLauncher skillLauncher = SkillLauncher.NONE;
    #endregion

    public void Awake()
    {
        trans = transform;
        characterCtrl = GetComponent<CharacterControl>();
    }
    /// <summary>
    /// 使用道具
    /// </summary>
    /// <param name="propType"></param>
    public bool UseProp(TypeProp propType, float duration)
    {
        // Types without a case do nothing, and the result is always true.
        switch (propType)
        {
            case TypeProp.SPEED_UP://加速
                SpeedUp(duration);
                break;
            case TypeProp.MAGNET://吸铁石
                UseMagnet(duration,SkillLauncher.PLAYER);
                break;
            case TypeProp.SHIELD://护盾
                EquipShield(duration);
                break;
            case TypeProp.LIFE_PROP://复活
                  // Revive acts at once and starts no timer; EndProp has no case for it.
                  PlayerControl.Instance.Resurrection(false, true);
                break;
        }
        return true;
    }

    /// <summary>
    /// 清除所有Prop
    /// </summary>
    public void EndProp(TypeProp propType)
    {
        switch (propType)
        {
            case TypeProp.SPEED_UP://加速
                EndSpeedUp();
                break;
            case TypeProp.MAGNET://吸铁石
                EndMagnet();
                break;
            case TypeProp.SHIELD://护盾
                EndShield();
                break;
        }
        skillLauncher = SkillLauncher.NONE;
    }

    public void EndAllProps()
    {
        // Only props whose flag is set are ended, so the end handlers run just for active props.
        if (characterCtrl.character.isSpeedUp)
            EndProp(TypeProp.SPEED_UP);
        if (characterCtrl.character.isMagnet)
            EndProp(TypeProp.MAGNET);
        if (characterCtrl.character.isShield)
            EndProp(TypeProp.SHIELD);
    }

    #region 加速
    void SpeedUp(float duration)
    {
        characterCtrl.character.isSpeedUp = true;
        // Using the same prop again restarts its timer instead of adding to it. The speed is
        // derived from the current speed: with currentSpeed 10 and a multiple of 2 it becomes 20.
        speedUpTime = 0f;
        SpeedUpDuration = duration;
		
		characterCtrl.speed = characterCtrl.currentSpeed * playerSpeedMultiple;
    }
    void EndSpeedUp()
    {
        characterCtrl.character.isSpeedUp = false;
    }
    #endregion
    #region 吸金币
    void UseMagnet(float duration, SkillLauncher _skillLauncher = SkillLauncher.PLAYER)
    {
        skillLauncher = _skillLauncher;
        // An effect object is created only when a pet launches the magnet. UseProp passes PLAYER,
        // so a player magnet shows no effect here. Any earlier effect is destroyed first, so at
        // most one exists.
        if (skillLauncher == SkillLauncher.PET)
        {
            if (magnetEffectObj != null)
                Destroy(magnetEffectObj);
            magnetEffectObj = Instantiate(MagnetEffectPrefab, Vector3.zero, Quaternion.identity);
            // Without a pet model the effect is not parented, so the local position and rotation
            // below are applied in world space.
            if (characterCtrl.shipsContrl.petModelCtrl != null)
                magnetEffectObj.transform.parent = characterCtrl.shipsContrl.PetContainer.transform;
            magnetEffectObj.transform.localPosition = new Vector3(-0.06864758f, 0.1308696f, -0.2737223f);
            magnetEffectObj.transform.localEulerAngles = new Vector3(-90, 0, 0);
        }

        magnetDuration = duration;
        magnetTime = 0f;
        characterCtrl.character.isMagnet = true;
    }
    void EndMagnet()
    {
        characterCtrl.character.isMagnet = false;
        if (magnetEffectObj != null)
        {
            Destroy(magnetEffectObj);
            magnetEffectObj = null;
        }
    }
    #endregion
    #region 护盾
    void EquipShield(float duration=0.0f)
    {
        shieldDuration = duration;
        shieldTime = 0f;
        characterCtrl.character.isShield = true;
        // A shield replaces any earlier particle, and the new one is parented to this character so
        // it follows it.
        if (shieldParticle != null)//已装备护盾
            Destroy(shieldParticle);
        shieldParticle = Instantiate(ShieldPrefab);
        shieldParticle.transform.parent = trans;
        shieldParticle.transform.localPosition = new Vector3(-1.175018e-07f, 1.344064f, 1.175018e-07f);
        shieldParticle.transform.localRotation = Quaternion.identity;
        shieldParticle.SetActive(true);
    }
    void EndShield()
    {
        characterCtrl.character.isShield = false;
        if (shieldParticle != null)
        {
            Destroy(shieldParticle);
            shieldParticle = null;
        }
    }
    #endregion
    void Update()
    {
        // Timers advance only while the game state is Running, so a paused game uses up no prop
        // duration.
        if (Master.GameState != GameState.Running)
            return;
        //加速状态计时
        if (characterCtrl.character.isSpeedUp)
        {
            // Every active prop adds its own deltaTime. With a speed-up and a magnet both active,
            // UsePropTime grows by twice the frame time.
            DynamicData.UsePropTime += Time.deltaTime;
            speedUpTime += Time.deltaTime;
            // The comparison is strict, so with a duration of 10 the prop ends on the first frame
            // after more than 10 seconds have passed.
            if (speedUpTime > SpeedUpDuration)
            {
                EndProp(TypeProp.SPEED_UP);
                // EndProp runs first, so isSpeedUp is already false when HasHit(1.5f) is called.
                // Shield expiry does the same, and magnet expiry calls no HasHit.
                characterCtrl.character.healthy.HasHit(1.5f);
            }
        }
        //吸金币状态计时
        if (characterCtrl.character.isMagnet)
        {
            DynamicData.UsePropTime += Time.deltaTime;
            magnetTime += Time.deltaTime;
            if (magnetTime > magnetDuration)
            {
                EndProp(TypeProp.MAGNET);
            }
        }
        //护盾状态计时
        if (characterCtrl.character.isShield)
        {
            DynamicData.UsePropTime += Time.deltaTime;
            shieldTime += Time.deltaTime;
            if (shieldTime > shieldDuration)
            {
                EndProp(TypeProp.SHIELD);
                characterCtrl.character.healthy.HasHit(1.5f);
            }
        }
    }

}
