/*
 * Spawns pooled skill prefabs for the player character, pet and driver, repeats them over time,
 * and runs a scripted camera orbit around the player called yijibisha. InitSkillPrefab registers
 * pool entries keyed by the current role, pet and driver ids. Each Use method checks CantUseSkill,
 * spawns the first instance at once and queues a DataSkill; Update re-spawns it every interval
 * until its count runs out or its Skill stops playing. CreateSkill configures each spawned Skill
 * by its skillType and reads interval and object counts on the first spawn only. The timed
 * coroutines count down only in the Combo or Giddy state, so they pause in any other state.
 */
using UnityEngine;
using System.Collections.Generic;
using ZombieProtect;
using UnityEngine.SceneManagement;

public class SkillManager:MonoBehaviour
{
    /// <summary>
    /// Set in Awake. DataSkill.getObjectSkill reads it statically to build pool keys from m_data,
    /// so a manager must have woken before any skill spawns.
    /// </summary>
    private static SkillManager instance;

    /// <summary>
    /// InitSkillPrefab registers this many pool entries per role, and a Player skill's skillId must
    /// fall in 0 to playerSkillLength-1 to match one of their keys.
    /// </summary>
    [HowinInspectorLabel("每个人物技能数量")]
    public int playerSkillLength = 2; //玩家技能数量长度

    [HideInInspector]
    public int petSkillID;
    [HideInInspector]
    public DataGame m_data = new DataGame();
    [HideInInspector]
    public GameObject[] playerSkill;
    /// <summary>
    /// Queued skills that still have repeats left. Update walks and prunes it, and EndSkill empties
    /// it.
    /// </summary>
    private List<DataSkill> listSkillData = new List<DataSkill>();
    [HowinInspectorLabel("铺金币技能")]
    public GameObject coinEffect;


    [HowinInspectorBoxStart(false)]
    [HowinInspectorLabel("一击必杀预制体")]
    [HowinInspectorTag("一击必杀 参数")]
    public GameObject yijibishaSkill;
    [HowinInspectorLabel("一击必杀时镜头焦距")]
    public float yijibishaFov;
    [HowinInspectorLabel("一击必杀转到面前时间")]
    public float yijibishaRotInTime;
    [HowinInspectorLabel("一击必杀转到面前停留时间")]
    public float yijibishaWaitTime;
    [HowinInspectorLabel("一击必杀转回之前时间")]
    public float yijibishaRotOutTime;
    [HowinInspectorLabel("一击必杀攻击力")]
    public float yijibishaAttack;
    [HowinInspectorLabel("一击必杀前进距离")]
    public float yijibishaDistance;
    [HowinInspectorLabel("一击必杀后行特效")]
    public GameObject YiJiBiShaObj;
    [HowinInspectorBoxEnd]
    [HowinInspectorLabel("一击必杀先行特效")]
    public GameObject YiJiBiShaEffectObj;

    Camera UIcamera;


    [HideInInspector]
    public bool isYiJiBiSha = false;
    /// <summary>
    /// Chooses which orbit formula GetCameraPosition uses. PlayYiJiBiSha sets it at each phase
    /// change.
    /// </summary>
    private YiJiBiShaState yjbsState;
    /// <summary>
    /// Time spent in the current orbit phase. Each GetCameraPosition call adds deltaTime to it, and
    /// PlayYiJiBiSha resets it to 0 at every phase change.
    /// </summary>
    private float yjbsTimer;
    private float preFov;

    [HowinInspectorLabel("相机注视高度")]
    public float yijibishalookheight = 3f;
    [HowinInspectorLabel("转的高度")]
    public float yijibishaheight = 3f;
    [HowinInspectorLabel("转的半径")]
    public float yijibisharadius = 3f;

    [HideInInspector]
    public bool isDoubleAttack = false;

    public PlayerControl m_player
    {
        get { return PlayerControl.Instance; }
    }

    public enum YiJiBiShaState
    {
        转到面前,
        等待,
        转回去,
    }

    void Awake()
    {
        // A later SkillManager's Awake replaces this reference, so the static Instance always
        // points at the most recently woken one.
        instance = this;
        isDoubleAttack = false;

        // Both effect objects start hidden and are only shown during PlayYiJiBiSha.
        if (YiJiBiShaObj != null)
        {
            YiJiBiShaObj.SetActive(false);
        }
        if (YiJiBiShaEffectObj != null)
        {
            YiJiBiShaEffectObj.SetActive(false);
        }
    }
    // Use this for initialization
    void Start()
    {
        //初始化

        GameControl.instance.SetSkillInterface(new SkillGameInterface());
    }

    /// <summary>
    /// Registers pool items only for ids that differ from the stored ones, so repeating a call with
    /// the same ids does nothing.
    /// </summary>
    public void InitSkillPrefab(int roleId, int petId, int driverID, bool isDriver)
    {
        if (m_data.roleID != roleId)
        {
            m_data.roleID = roleId;
            playerSkill = new GameObject[playerSkillLength];
            for (int i = 0; i < playerSkillLength; i++)
            {
                // Pool keys are zero-based but resource names are one-based. For roleID 0 and i 1,
                // the key is "role01" and the loaded asset is "Skill/Skill1_2".
                UResourceManager.AddPoolItem(new UResourceItem("skill", "role" + m_data.roleID + i, Resources.Load<GameObject>("Skill/Skill" + (m_data.roleID + 1) + "_" + (i + 1)), 1, true));
            }
        }
        if (m_data.petID != petId)
        {
            m_data.petID = petId;
            // A negative pet id is stored but registers nothing, and UsePetSkill then refuses to
            // run.
            if (m_data.petID >= 0)
            {
                UResourceManager.AddPoolItem(new UResourceItem("skill", "petskill" + m_data.petID, Resources.Load<GameObject>("Skill/petskill" + (m_data.petID + 1)), 1, true));
            }
        }
        if (m_data.dirverID != driverID)
        {
            // The driverAttack prefab is registered only on the change away from -1 with isDriver
            // true. Going from 2 to 3 just stores 3.
            if (m_data.dirverID == -1)
            {
                if (isDriver)
                {
                    UResourceManager.AddPoolItem(new UResourceItem("skill", "driverAttack", Resources.Load<GameObject>("Skill/driverAttack"), 1, true));
                }
            }
            m_data.dirverID = driverID;
        }
    }

    void Update()
    {
        // Repeats advance only in Combo, so queued skills freeze in any other state, including
        // during PlayYiJiBiSha.
        if (Master.GameState == GameState.Combo)
        {
            //执行
            int i = 0;
            while (i < listSkillData.Count)
            {
                // Removing at i and skipping i++ keeps the next entry from being skipped after the
                // list shifts down.
                if (!listSkillData[i].skill.IsPlaySkill() || listSkillData[i].skillCount <= 0)
                {
                    listSkillData.RemoveAt(i);
                    continue;
                }
                if (listSkillData[i].curTime < listSkillData[i].interval)
                {
                    listSkillData[i].curTime += Time.deltaTime;
                }
                // With an interval of 0, the first check fails and this one passes on every frame,
                // so such a skill re-spawns each frame until skillCount reaches 0.
                if (listSkillData[i].curTime >= listSkillData[i].interval)
                {
                    listSkillData[i].skillCount--;
                    listSkillData[i].curTime = 0;
                    CreateSkill(listSkillData[i]);
                }
                i++;
            }
        }

    }

    public bool UseDriverSkill(SkillV2 skillData)
    {
        // A driver or pet skill needs a non-negative id from InitSkillPrefab as well as the common
        // checks.
        if (m_data.dirverID < 0 || CantUseSkill(DataSkill.TypeSkill.Driver))
        {
            return false;
        }
        DataSkill data = UseSkillByType(DataSkill.TypeSkill.Driver, skillData);
        listSkillData.Add(data);
        return true;
    }

    public bool UsePetSkill(SkillV2 skillData)
    {
        if (m_data.petID < 0 || CantUseSkill(DataSkill.TypeSkill.Pet))
        {
            return false;
        }
        if (MusicManager.instance)
        {
            MusicManager.instance.PlaySkillSound(skillData.skillId);
        }
        DataSkill data = UseSkillByType(DataSkill.TypeSkill.Pet, skillData);
        listSkillData.Add(data);
        return true;
    }

    /// <summary>
    /// This uses the same driverAttack pool key as driver skills but does not check dirverID.
    /// </summary>
    public bool UseDriveAttack(SkillV2 skillData)
    {
        if (CantUseSkill(DataSkill.TypeSkill.Attack))
        {
            return false;
        }
        DataSkill data = UseSkillByType(DataSkill.TypeSkill.Attack, skillData);
        listSkillData.Add(data);
        return true;
    }

    /// <summary>
    /// Spawns the first instance immediately through CreateSkill, which also fills data.skill,
    /// interval and show counts before the caller queues the entry.
    /// </summary>
    private DataSkill UseSkillByType(DataSkill.TypeSkill type, SkillV2 skillData)
    {
        DataSkill data = new DataSkill(type);
        data.distance = skillData.distance;
        data.duration = skillData.duration;
        data.skillId = skillData.gameSkillID;
        data.attackPoint = skillData.hurt;
        // The first spawn uses one of the count. With count 3, skillCount becomes 2, giving two
        // more spawns from Update one interval apart. With count 1 it becomes 0, and the entry is
        // dropped on the next Update.
        data.skillCount = skillData.count - 1;
        CreateSkill(data);
        return data;
    }

    public bool UseSkill(SkillV2 skillData)
    {
        //检查是否使用技能
        if (CantUseSkill(DataSkill.TypeSkill.Player))
        {
            return false;
        }

        if (MusicManager.instance)
        {
            MusicManager.instance.PlaySkillSound(skillData.skillId);
        }
        //创建技能
        DataSkill data = UseSkillByType(DataSkill.TypeSkill.Player, skillData);
        //插入技能
        listSkillData.Add(data);

        // The role animation plays only when the skill defines one and no driver is aboard.
        if (data.skill.roleAniId > 0 && !m_player.shipsContrl.isHaveDriver)
        {
            m_player.characterModelCtrl.aniControl.PlaySkillAni(data.skill.roleAniId);
            // This is started by name, and after data.duration seconds counted only in Combo or
            // Giddy, ResumeRunAni calls PlaySkillEnd.
            StartCoroutine("ResumeRunAni", data.duration);
        }
        return true;
    }

    private bool CantUseSkill(DataSkill.TypeSkill type)
    {
        // Skills are blocked while any of these hold: skills disabled, tutorial running, riding
        // the tiger, enemy tutorial on an enemy level, not in Combo, auto-moving or bouncing.
        if (!GameControl.instance.canUseSkill || TutorialManager.instance.IsTutorial
            || m_player.character.isDriverTiger
            || (TutorialManager.instance.IsEnemyTutorial && LevelModelManager.Instance.IsEnemyLevel())
            || Master.GameState != GameState.Combo
            || m_player.character.isAutoMove || m_player.character.isBounce)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Returns true if any queued skill has camera push mode on. isCameraSpecail is set only for
    /// 道路推进 skills on their first spawn.
    /// </summary>
    public bool IsPushSkillUseCamera()
    {
        for (int i = 0; i < listSkillData.Count; i++)
        {
            if (listSkillData[i].isCameraSpecail)
            {
                return true;
            }
        }
        return false;
    }

    public class DataGame
    {
        public int roleID = -1;
        public int petID = -1;
        public int dirverID = -1;
    }

    private System.Collections.IEnumerator StopAccEffect(float time)
    {

        float timer = time;

        // The countdown pauses outside Combo and Giddy, so a pause stretches the real time before
        // the flag clears.
        while (timer > 0)
        {
            if (Master.GameState == GameState.Combo || Master.GameState == GameState.Giddy)
            {
                timer -= Time.deltaTime;
            }
            yield return 1;
        }
        GameControl.instance.isShowSkillAccEffect = false;
        yield return null;
    }

    private System.Collections.IEnumerator ResumeRunAni(float time)
    {
        float timer = time;

        while (timer > 0)
        {
            if (Master.GameState == GameState.Combo || Master.GameState == GameState.Giddy)
            {
                timer -= Time.deltaTime;
            }
            yield return 1;
        }
        m_player.characterModelCtrl.aniControl.PlaySkillEnd();
        yield return null;
    }
    class DataSkill
    {
        /// <summary>
        /// The same list is passed to every spawn of this entry, which lets 曲线追踪 and 高空坠落 skills
        /// share objects across repeats.
        /// </summary>
        public List<GameObject> oldList;
        public int skillCount;
        public float curTime;
        public float interval;
        public int index;
        public float distance;
        public float duration;
        public int skillId;
        public float attackPoint;
        /// <summary>
        /// Selects which sub-object a push or curve skill shows on each spawn, and cycles through 0
        /// to pushShowCount-1.
        /// </summary>
        public int pushShowIndex;
        public int pushShowCount;
        public TypeSkill type;
        public Skill skill;
        /// <summary>
        /// Set true on creation. CreateSkill reads interval, counts and camera mode while it is
        /// set, then clears it, so later spawns keep the values from the first one.
        /// </summary>
        public bool isInit;
        public bool isCameraSpecail;//是否使用镜头推进

        /// <summary>
        /// Returns null when the pool has no entry for the key, and CreateSkill then logs an error
        /// and spawns nothing.
        /// </summary>
        public GameObject getObjectSkill()
        {
            GameObject o = null;
            switch (type)
            {
                case TypeSkill.Attack:
                case TypeSkill.Driver:
                    o = UResourceManager.Spawn("skill", "driverAttack");
                    break;
                case TypeSkill.Player:
                    // The key is built from the current role id and skillId, so it matches only
                    // while m_data.roleID is the role whose prefabs InitSkillPrefab registered.
                    o = UResourceManager.Spawn("skill", "role" + SkillManager.instance.m_data.roleID + skillId);
                    break;
                case TypeSkill.Pet:
                    o = UResourceManager.Spawn("skill", "petskill" + SkillManager.instance.m_data.petID);
                    break;
                case TypeSkill.ClearByOneAttack:
                    o = UResourceManager.Spawn("skill", "yijibisha");
                    break;
            }
            return o;
        }

        public enum TypeSkill
        {
            Player,
            Pet,
            Driver,
            Attack,
            ClearByOneAttack,
        }

        public DataSkill(TypeSkill type)
        {
            this.type = type;
            skill = null;
            oldList = new List<GameObject>();
            isCameraSpecail = false;
            isInit = true;
            attackPoint = distance = duration = curTime = interval = skillCount = index = skillId = pushShowCount = pushShowIndex = 0;
        }
    }

    /// <summary>
    /// Parents the spawned object to the manager, configures it by skillType, stores the Skill on
    /// data, and calls OnStart last so the skill starts with its data already set.
    /// </summary>
    private void CreateSkill(DataSkill data)
    {
        GameObject obj = data.getObjectSkill();
        if (obj == null)
        {
            Debug.LogError("...");
            return;
        }
        obj.transform.parent = instance.transform;
        obj.SetActive(true);
        Skill skill = obj.GetComponent<Skill>();
        data.skill = skill;
        switch (skill.skillType)
        {
            case Skill.SkillType.曲线追踪:
                {
                    skill.InitCurveTraceData(data.oldList, data.distance, data.index, data.attackPoint);
                    skill.curveTrace.ShowSkillObjs(data.pushShowIndex);
                    // With pushShowCount 3, spawns show indices 0, 1, 2, then the wrap sets the
                    // index to 0 after index 2, so the fourth spawn shows 0. The wrap is skipped
                    // on the first spawn because the count is only read then.
                    data.pushShowIndex++;
                    if (data.isInit)
                    {
                        data.interval = skill.curveTrace.interval;
                        data.pushShowCount = skill.GetCurveObjCount();
                    }
                    else if (data.pushShowIndex >= data.pushShowCount)
                    {
                        data.pushShowIndex = 0;
                    }
                }
                break;
            case Skill.SkillType.道路推进:
                {
                    skill.InitPushData(data.distance, data.attackPoint);
                    skill.pushMove.ShowSkillObjs(data.pushShowIndex);
                    data.pushShowIndex++;
                    if (data.isInit)
                    {
                        data.interval = skill.pushMove.interval;
                        data.pushShowCount = skill.GetPushObjCount();
                        data.isCameraSpecail = skill.pushMove.useCameraMode;
                    }
                    else if (data.pushShowIndex >= data.pushShowCount)
                    {
                        data.pushShowIndex = 0;
                    }
                }
                break;
            case Skill.SkillType.高空坠落:
                {
                    // Fall skills do not cycle shown objects. They only take their interval from
                    // fallTrace on the first spawn.
                    skill.InitFallTraceData(data.oldList, data.distance, data.index, data.attackPoint);
                    if (data.isInit)
                    {
                        data.interval = skill.fallTrace.interval;
                    }
                }
                break;
            case Skill.SkillType.铺金币:
                {
                    // No interval is read here, so a 铺金币 skill with a count above 1 repeats every
                    // frame in Update.
                    skill.InitSpreadCoinData(data.distance, data.attackPoint);
                }
                break;
            default:
                break;
        }
        //初始化检测
        if (data.isInit)
        {
            // The speed effect starts only once per queued skill and lasts data.duration.
            // StopAccEffect clears isShowSkillAccEffect after that time, counting only Combo and
            // Giddy time.
            data.isInit = false;
            //镜头加速
            if (skill.useAccEffect)
            {
                CameraFollow.Instance.StartSpeedEffect(data.duration);
                GameControl.instance.isShowSkillAccEffect = true;
                StartCoroutine("StopAccEffect", data.duration);
            }
        }
        skill.OnStart();
    }

    public void EndSkill()
    {
        listSkillData.Clear();
    }

    /// <summary>
    /// Each call also advances yjbsTimer, so the orbit progresses once per call rather than
    /// strictly per frame.
    /// </summary>
    public Vector3 GetCameraPosition()
    {
        yjbsTimer += Time.deltaTime;
        switch (yjbsState)
        {
            case YiJiBiShaState.转到面前:
                // The camera orbits the player at yijibishaheight and yijibisharadius. It starts
                // behind the player, or in front on run-after levels, and swings up to -180
                // degrees around the player's up axis, clamped at 1 so it stays opposite its
                // start.
                return m_player.trans.position + m_player.trans.up * yijibishaheight +
                    Quaternion.AngleAxis(-180 * Mathf.Min(1, yjbsTimer / yijibishaRotInTime), m_player.trans.up) *
                    (LevelModelManager.Instance.IsRunAfterLevel() ? m_player.trans.forward : -m_player.trans.forward) * yijibisharadius;
            case YiJiBiShaState.等待:
                return m_player.trans.position + m_player.trans.up * yijibishaheight +
                    Quaternion.AngleAxis(-180, m_player.trans.up) *
                    (LevelModelManager.Instance.IsRunAfterLevel() ? m_player.trans.forward : -m_player.trans.forward) * yijibisharadius;
            case YiJiBiShaState.转回去:
                // The camera starts on the side where the wait phase left it and turns back by 180
                // × t / yijibishaRotOutTime. This ratio is not clamped, so a call past that time
                // turns further.
                return m_player.trans.position + m_player.trans.up * yijibishaheight +
                    Quaternion.AngleAxis(180 * (yjbsTimer / yijibishaRotOutTime), m_player.trans.up) *
                    (LevelModelManager.Instance.IsRunAfterLevel() ? -m_player.trans.forward : m_player.trans.forward) * yijibisharadius;
            default:
                return CameraFollow.Instance.transform.position;
        }
    }

    /// <summary>
    /// Runs the whole sequence. Each phase is timed with WaitForSeconds, and state and camera
    /// settings are restored before the clearing skill spawns and Combo resumes.
    /// </summary>
    System.Collections.IEnumerator PlayYiJiBiSha()
    {
        isYiJiBiSha = true;
        Master.GameState = GameState.YiJiBiSha;

        m_player.characterModelCtrl.aniControl.playSelectRoleAni(m_player.equipId);
        // The sequence waits until animator layer 0 reaches a state tagged WeaponSelect, and
        // stalls if that tag never comes.
        while (!m_player.characterModelCtrl.aniControl.animator.GetCurrentAnimatorStateInfo(0).IsTag("WeaponSelect"))
        {
            //等待武器选择动画完成
            yield return 1;
        }
        int preCullingMask = Camera.main.cullingMask;
        // The main camera draws only the Player layer while it orbits. The old mask is saved to be
        // restored when the rotate-out phase begins.
        Camera.main.cullingMask = (1 << LayerMask.NameToLayer("Player"));
        //保存镜头焦距
        preFov = Camera.main.fieldOfView;
        //等待镜头转完
        yjbsState = YiJiBiShaState.转到面前;
        m_player.character.isInvicinble = true;
        if (CameraFollow.Instance.yijibishaBG != null)
        {
            CameraFollow.Instance.yijibishaBG.SetActive(true);
        }
        yjbsTimer = 0;
        ShowYiJiBiShaEffect();
        UIcamera.enabled = false;
        Camera.main.fieldOfView = yijibishaFov;
        // Each phase resets yjbsTimer so GetCameraPosition's ratio starts from 0 for that phase.
        yield return new WaitForSeconds(yijibishaRotInTime);
        yjbsTimer = 0;
        ShowYiJiBiSha();
        yjbsState = YiJiBiShaState.等待;
        //播放语音
        MusicManager.instance.PlayOneKeyKill();
        yield return new WaitForSeconds(yijibishaWaitTime);
        HideYiJiBiSha();
        //转回去
        yjbsTimer = 0;
        yjbsState = YiJiBiShaState.转回去;
        if (CameraFollow.Instance.yijibishaBG != null)
        {
            CameraFollow.Instance.yijibishaBG.SetActive(false);
        }
        HideYiJiBiShaEffect();
        // The culling mask comes back at the start of the rotate-out, but the FOV and UI camera
        // stay changed until it finishes.
        Camera.main.cullingMask = preCullingMask;
        yield return new WaitForSeconds(yijibishaRotOutTime);
        Camera.main.fieldOfView = preFov;
        UIcamera.enabled = true;
        isYiJiBiSha = false;
        //清除怪
        yield return new WaitForSeconds(0.15f);
        // The clearing skill is spawned from the "yijibisha" pool key with yijibishaDistance and
        // yijibishaAttack, 0.15 seconds after the camera returns, and only while the player is
        // still invincible.
        if (yijibishaSkill != null)
        {
            DataSkill data = new DataSkill(DataSkill.TypeSkill.ClearByOneAttack);
            data.distance = yijibishaDistance;
            data.attackPoint = yijibishaAttack;
            CreateSkill(data);
        }
        m_player.character.isInvicinble = false;
        //播放跑动画

        if (m_player.characterModelCtrl.aniControl.animator.GetBool("isStand"))
        {
            // Resumes with the stand or run variant of the weapon-select event, depending on the
            // animator's isStand flag.
            m_player.OnAnimatorPlay(this.m_player, AnimatorEventType.WeaponSelectStand, 0);
        }
        else
        {
            m_player.OnAnimatorPlay(this.m_player, AnimatorEventType.WeaponSelect, 0);
        }

        // Moving back to Combo lets Update and the state-gated coroutines continue.
        Master.GameState = GameState.Combo;
        yield return null;
    }
    public static SkillManager Instance
    {
        get { return instance; }
    }

    public void ShowYiJiBiShaEffect()
    {
        if (YiJiBiShaEffectObj != null)
        {
            YiJiBiShaEffectObj.SetActive(true);
        }
    }
    public void HideYiJiBiShaEffect()
    {
        if (YiJiBiShaEffectObj != null)
        {
            YiJiBiShaEffectObj.SetActive(false);
        }
    }

    public void ShowYiJiBiSha()
    {
        if (YiJiBiShaObj != null)
        {
            YiJiBiShaObj.SetActive(true);
        }
    }

    public void HideYiJiBiSha()
    {
        if (YiJiBiShaObj != null)
        {
            YiJiBiShaObj.SetActive(false);
        }
    }

    #region Unity 2017 修改
    /// <summary>
    /// Clears isDoubleAttack once time seconds have passed in the Combo or Giddy state, using the
    /// same paused countdown as StopAccEffect.
    /// </summary>
    System.Collections.IEnumerator OverDoubleAttack(float time)
    {
        float timer = time;

        while (timer > 0)
        {
            if (Master.GameState == GameState.Combo || Master.GameState == GameState.Giddy)
            {
                timer -= Time.deltaTime;
            }
            yield return 1;
        }
        isDoubleAttack = false;
        yield return null;
    }
    #endregion
}
