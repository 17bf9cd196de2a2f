/*
 * Runs the failure screen that appears after a run ends. It reads what the player owns, swaps in a
 * candidate item for each empty slot, and sorts item types into three recommendation lists: buy,
 * one-key max level, and one-key evolution. On enable it picks one type from the first non-empty
 * list, sets up the matching PayButtonConfig, shows the right buttons, and loads a model and a
 * random line of text. The click handlers then pay through DataManager.dealPay and, once
 * confirmed, move along a buy, upgrade, evolve, upgrade chain until the max-level button shows.
 * InitPush in _Awake fills the lists and data objects that _OnEnable and every handler read.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class TaskFailUI : UPanelBase<TaskFailUI>
{
    #region 按钮
    /// <summary>
    /// The six action buttons. RefeshBtnState hides all of them and then turns on only the ones it
    /// is given.
    /// </summary>
    public GameObject menuBtnObj;
    public GameObject restartBtnObj;
    public GameObject buyBtnObj;
    public GameObject oneKeyUpGradeBtnObj;
    public GameObject oneKeyEvelutionBtnObj;
    public GameObject maxLevelBtnObj;
    #endregion

    #region 推荐系统
    /// <summary>
    /// When false, RefeshPushItem does nothing, InitModel shows the role, and the text comes from
    /// notPushStringLst. RefeshPushItem also sets it to false when every list is empty.
    /// </summary>
    public bool isNeedPush;
    /// <summary>
    /// Types the player does not own yet, filled by InitPushId. This list is checked first when
    /// choosing a recommendation.
    /// </summary>
    List<UDataType> pushBuyTypeLst = new List<UDataType>();
    /// <summary>
    /// Types not yet at max level. AddOneKeyUpGradePushLst keeps each type in it at most once.
    /// </summary>
    List<UDataType> pushOneKeyPushTypeLst = new List<UDataType>();
    /// <summary>
    /// Types (equip and pet only) that are at max level with evolution below 2.
    /// </summary>
    List<UDataType> pushOneKeyEvelutionTypeLst = new List<UDataType>();
    #region ID
    ModelInfoItem modelItem;
    /// <summary>
    /// A negative id means nothing is owned for that slot. InitPushId replaces it with a candidate
    /// item's id.
    /// </summary>
    int curPetId;
    int curRoleId;
    int curMountId;
    int curWingId;
    int curEquipId;
    UDataPetConfig petData;
    UDataMountConfig mountData;
    UDataEquip equipData;
    UDataWingsConfig wingData;
    UDataRole roleData;
    /// <summary>
    /// The chosen recommendation type. It decides the buttons, the model and the branch taken by
    /// every click handler. If nothing ever assigns it, it keeps the enum's default value.
    /// </summary>
    UDataType curPushType;
    #endregion

    #region 单个按钮的 payButton
    /// <summary>
    /// Each config is set through init with a pay item, a visibility predicate, a label and a
    /// TypeButtonPay.
    /// </summary>
    public PayButtonConfig buyPushPayButtonConfig;
    public PayButtonConfig oneKeyPushPayButtonConfig;
    public PayButtonConfig oneKeyEvelutionBtnPayButtonConfig;
    #endregion
    #region 模型
    public Transform modelParent;
    /// <summary>
    /// InitModel applies one of these to modelParent for each type. Equip and wing reuse
    /// roleModelScale.
    /// </summary>
    public Vector3 roleModelScale = Vector3.one;
    public Vector3 petModelScale = Vector3.one;
    public Vector3 mountModelScale = Vector3.one;
    #endregion

    #region 推荐文字
    /// <summary>
    /// One entry is chosen at random, so each list must have at least one string.
    /// </summary>
    public List<string> pushStringLst;
    public List<string> notPushStringLst;
    public Text gradeText;
    public Text pushText;
    /// <summary>
    /// Local positions for the menu button, with and without a recommendation.
    /// </summary>
    public Vector3 mainBtnPushlPos;
    public Vector3 mainBtnNotPushPos;
    public void RefeshPushText()
    {
        if (isNeedPush)
        {
            // The int overload of Random.Range excludes its upper bound, so the index is always
            // between 0 and Count - 1.
            pushText.text = pushStringLst[Random.Range(0, pushStringLst.Count)];
            menuBtnObj.transform.localPosition = mainBtnPushlPos;
        }
        else
        {
            pushText.text = notPushStringLst[Random.Range(0, notPushStringLst.Count)];
            menuBtnObj.transform.localPosition = mainBtnNotPushPos;

        }
    }
    #endregion
    #endregion
    /// <summary>
    /// Turns on the panel and sends a game-over log with the resurrection count, distance, score,
    /// run time and pickup value.
    /// </summary>
    public void Show()
    {
        gameObject.SetActive(true);
        // The cast truncates the run time, so 12.9 seconds is sent as 12.
        USDKUtils.ULogSender.SendGameOverLog(false,
            UPlayerUtils.GetInt("KaiJiaResurrection", 0),
            DynamicData.RunDistance,
            DynamicData.RunScore,
            (int)(DynamicData.RunTime),
            UGameDataManager.getVali(GameData.PickUp_Id));
    }
    public void Hide()
    {
        gameObject.SetActive(false);
    }

    #region 广告与次数
    public Text dimonCountText;

    #endregion

    /// <summary>
    /// InitPush must run here, before _OnEnable, which reads the lists and data objects it fills.
    /// After that come the stars, the score and the diamond count.
    /// </summary>
    public override void _Awake()
    {
        base._Awake();
        InitPush();
        RefeshStar();
        // The score is truncated to a whole number before it is shown.
        gradeText.text = ((int)DynamicData.RunScore).ToString();
        dimonCountText.text = DataManager.getCount(DataManagerItem.getDataByID((int)EItemID.Diamond)).ToString();

    }
    /// <summary>
    /// Shows only the menu button first, as a fallback for when no recommendation is made.
    /// RefeshPushItem must run before RefeshModel and RefeshPushText, because it sets curPushType
    /// and may clear isNeedPush.
    /// </summary>
    public override void _OnEnable()
    {
        
        base._OnEnable();
        RefeshBtnState(menuBtnObj);
        RefeshPushItem();
        RefeshModel();
        RefeshPushText();

    }
    /// <summary>
    /// Empty.
    /// </summary>
    public void Init() {  }

    public void RefeshModel()
    {
        InitModel();
    }


    #region 数据初始化
    /// <summary>
    /// The order matters. Ids come first, then candidate ids and their data objects, and only then
    /// the two lists that read those data objects.
    /// </summary>
    public void InitPush()
    {
        InitId();
        InitPushId();
        RefeshOneKeyUpGradePushItem();
        RefeshOneKeyEvelutionPushItem();
    }
    /// <summary>
    /// Reads the role, pet and mount currently in use from DataManager, and the equip and wing from
    /// the current role.
    /// </summary>
    void InitId()
    {
        curRoleId = DataManager.getDataCurrent(UDataType.Role);
        curPetId = DataManager.getDataCurrent(UDataType.Pet);

        curMountId = DataManager.getDataCurrent(UDataType.Mount);


        // The equip id is -1 when the role has no current equip. The wing id is -1 when the role's
        // wing is not owned.
        curEquipId = DataManagerRole.getEquipCurrent(DataManagerRole.getDataByID(curRoleId)) == null ? -1 : DataManagerRole.getEquipCurrent(DataManagerRole.getDataByID(curRoleId)).id;
        curWingId = DataManager.isGet(DataManagerRole.getWing(DataManagerRole.getDataByID(curRoleId))) == true ? DataManagerRole.getWing(DataManagerRole.getDataByID(curRoleId)).id : -1;
    }
    /// <summary>
    /// Replaces every negative id with a candidate, adds that type to pushBuyTypeLst, and then
    /// looks up all five data objects.
    /// </summary>
    void InitPushId()
    {
        if (curPetId < 0)
        {
            // Candidate pets are the entries that are not owned and whose id matches what
            // getPetCurrent returns for them. One is chosen at random, so the list must not be
            // empty.
            List<UDataPetConfig> lstPet = DataManagerPetConfig.getDataByCondition((_petdata) =>
            {
                if (DataManager.isGet(_petdata) == false && _petdata.id == DataManagerPetConfig.getPetCurrent(_petdata).id)
                {
                    return true;
                }
                return false;
            });
            int petInedx = Random.Range(0, lstPet.Count);
            curPetId = (lstPet[petInedx]).id;
            pushBuyTypeLst.Add(UDataType.Pet);
        }
        if (curMountId < 0)
        {
            // Any mount that is not owned is a candidate, and one is chosen at random.
            List<UDataMountConfig> lstMount = DataManagerMount.getDataByCondition((_mountData) =>
            {
                if (DataManager.isGet(_mountData) == true)
                {
                    return false;
                }
                return true;
            });
            int mountIndex = Random.Range(0, lstMount.Count);
            curMountId = (lstMount[mountIndex]).id;
            pushBuyTypeLst.Add(UDataType.Mount);
        }
        if (curWingId < 0)
        {
            // The wing candidate is the role's own wing, even though it is not owned.
            curWingId = (DataManagerRole.getWing(DataManagerRole.getDataByID(curRoleId))).id;
            pushBuyTypeLst.Add(UDataType.Wing);
        }
        if (curEquipId < 0)
        {
            // The equip candidate is the first entry in the role's equip list.
            curEquipId = (DataManagerRole.getEquips(DataManagerRole.getDataByID(curRoleId)))[0].id;
            pushBuyTypeLst.Add(UDataType.Equip);
        }
        // These lookups happen after every id is final, so each data object points to either an
        // owned item or its candidate.
        roleData = DataManagerRole.getDataByID(curRoleId);
        petData = DataManagerPetConfig.getDataByID(curPetId);
        mountData = DataManagerMount.getDataByID(curMountId);
        equipData = DataManagerEquip.getDataByID(curEquipId);
        wingData = DataManagerWing.getDataByID(curWingId);
    }
    /// <summary>
    /// An item qualifies when it is at max level and its evolution is 0 or 1. An item at evolution
    /// 2 is left out.
    /// </summary>
    void RefeshOneKeyEvelutionPushItem()
    {
        if (DataManager.isMaxLevel(equipData) == true && equipData.evolution < 2)
        {
            pushOneKeyEvelutionTypeLst.Add(UDataType.Equip);

        }
        if (DataManager.isMaxLevel(petData) == true && petData.evolution < 2)
        {
            pushOneKeyEvelutionTypeLst.Add(UDataType.Pet);
        }
    }
    /// <summary>
    /// The argument is true when the item is not at max level. So each of the five types that can
    /// still level up is added.
    /// </summary>
    void RefeshOneKeyUpGradePushItem()
    {

        AddOneKeyUpGradePushLst(!DataManager.isMaxLevel(petData), UDataType.Pet);
        AddOneKeyUpGradePushLst(!DataManager.isMaxLevel(mountData), UDataType.Mount);
        AddOneKeyUpGradePushLst(!DataManager.isMaxLevel(equipData), UDataType.Equip);
        AddOneKeyUpGradePushLst(!DataManager.isMaxLevel(wingData), UDataType.Wing);
        AddOneKeyUpGradePushLst(!DataManager.isMaxLevel(roleData), UDataType.Role);

    }


    /// <summary>
    /// Adds dataType only when the flag is true and the type is not already in the list.
    /// </summary>
    public void AddOneKeyUpGradePushLst(bool isMaxLevel, UDataType dataType)
    {
        if (isMaxLevel == true && (!pushOneKeyPushTypeLst.Contains(dataType)))
        {
            pushOneKeyPushTypeLst.Add(dataType);
        }

    }
    #endregion
    #region 推荐系统
    /// <summary>
    /// 刷新要推荐的东西
    /// </summary>
    void RefeshPushItem()
    {
        // The order of priority is a saved override, then buy, then one-key upgrade, then one-key
        // evolution. If none applies, the recommendation is turned off.
        if (isNeedPush == false) return;
        // A saved id other than -1 forces a buy recommendation. A saved type of "1" means equip
        // and "2" means pet. With "-1" or any other value, curPushType keeps its previous value.
        if ((UPlayerUtils.GetInt("KaiJiaGamePushId", -1)) != -1)
        {
            switch (UPlayerUtils.GetString("KaiJiaGamePushType", "-1"))
            {
                case "-1":
                    break;
                case "1":
                    curPushType = UDataType.Equip;
                    break;
                case "2":
                    curPushType = UDataType.Pet;
                    break;
            }
            RefeshBuyPushItem(curPushType);
            RefeshBtnState(menuBtnObj, buyBtnObj);
            return;
        }
        if (pushBuyTypeLst.Count > 0)
        {
            // Chooses a random index and uses the same one to set curPushType.
            int itemIndex = Random.Range(0, pushBuyTypeLst.Count);
            RefeshBuyPushItem(pushBuyTypeLst[itemIndex]);
            curPushType = pushBuyTypeLst[itemIndex];
            RefeshBtnState(menuBtnObj, buyBtnObj);
            return;
        }
        if (pushOneKeyPushTypeLst.Count > 0)
        {
            int itemIndex = Random.Range(0, pushOneKeyPushTypeLst.Count);
            RefeshOneKeyPushItem(pushOneKeyPushTypeLst[itemIndex]);
            curPushType = pushOneKeyPushTypeLst[itemIndex];
            RefeshBtnState(menuBtnObj, oneKeyUpGradeBtnObj);
            return;
        }
        if (pushOneKeyEvelutionTypeLst.Count > 0)
        {
            int itemIndex = Random.Range(0, pushOneKeyEvelutionTypeLst.Count);
            curPushType = pushOneKeyEvelutionTypeLst[itemIndex];
            // Calls the overload that takes a type. It moves the data object forward to the
            // evolved item before the button is set up.
            RefeshOneKeyEvelutionPushItem(curPushType);
            RefeshBtnState(menuBtnObj, oneKeyEvelutionBtnObj);
            return;
        }
        isNeedPush = false;
    }
    /// <summary>
    /// For a pet, it replaces petData and curPetId with the next evolution entry, so the model and
    /// the price both refer to the evolved pet. For equip, it saves the current id into curEquipId
    /// and then moves equipData to the next index. The price uses IsNotGet, which is the cost of
    /// getting the evolved item.
    /// </summary>
    void RefeshOneKeyEvelutionPushItem(UDataType dataType)
    {
        switch (dataType)
        {
            case UDataType.Role:
                break;
            case UDataType.Pet:
                petData = DataManagerPetConfig.getPetByEvolution(petData, petData.evolution + 1);
                curPetId = petData.id;
                // The predicate reads the field petData each time it runs, so it follows any later
                // change to that field.
                oneKeyEvelutionBtnPayButtonConfig.init(DataManager.getPayItem(petData, UDealPayReason.IsNotGet, 1), () => { return !DataManager.isMaxLevel(petData); }, "一键进化", null, TypeButtonPay.OneKey, 0);
                break;
            case UDataType.Equip:
                curEquipId = equipData.id;
                equipData = DataManagerEquip.getEquipByIndex(equipData, DataManagerEquip.getEquipIndex(equipData) + 1);
                oneKeyEvelutionBtnPayButtonConfig.init(DataManager.getPayItem(equipData, UDealPayReason.IsNotGet, 1), () => { return !DataManager.isMaxLevel(equipData); }, "一键进化", null, TypeButtonPay.OneKey, 0);
                break;
        }
    }
    /// <summary>
    /// Sets up the buy button with the IsNotGet price of the chosen data object. The button is
    /// visible while the item is not owned. Role is not handled.
    /// </summary>
    void RefeshBuyPushItem(UDataType dataType)
    {

        switch (dataType)
        {
            case UDataType.Role:
                break;
            case UDataType.Pet:
                buyPushPayButtonConfig.init(DataManager.getPayItem(petData, UDealPayReason.IsNotGet, 1),
                    () => { return !DataManager.isGet(petData); }, "购 买", null, TypeButtonPay.Buy, 0);
                break;
            case UDataType.Mount:
                buyPushPayButtonConfig.init(DataManager.getPayItem(mountData, UDealPayReason.IsNotGet, 1),
                    () => { return !DataManager.isGet(mountData); }, "购 买", null, TypeButtonPay.Buy, 0);
                break;
            case UDataType.Equip:
                buyPushPayButtonConfig.init(DataManager.getPayItem(equipData, UDealPayReason.IsNotGet, 1),
                    () => { return !DataManager.isGet(equipData); }, "购 买", null, TypeButtonPay.Buy, 0);
                break;
            case UDataType.Wing:
                buyPushPayButtonConfig.init(DataManager.getPayItem(wingData, UDealPayReason.IsNotGet, 1),
                   () => { return !DataManager.isGet(wingData); }, "购 买", null, TypeButtonPay.Buy, 0);
                break;
        }
    }

    /// <summary>
    /// Every call fully decides which buttons are visible. With no arguments, all six stay hidden.
    /// </summary>
    void RefeshBtnState(params GameObject[] obj)
    {
        buyBtnObj.SetActive(false);
        maxLevelBtnObj.SetActive(false);
        menuBtnObj.SetActive(false);
        oneKeyEvelutionBtnObj.SetActive(false);
        oneKeyUpGradeBtnObj.SetActive(false);
        restartBtnObj.SetActive(false);
        for (int i = 0; i < obj.Length; i++)
        {
            obj[i].SetActive(true);
        }

    }
    /// <summary>
    /// 刷新已有英雄的一键满级操行
    /// </summary>
    void RefeshOneKeyPushItem(UDataType dataType)
    {

        // Sets up the one-key button with the isMaxLevel price. Mount uses IsMaxLevelMountAll as
        // its visibility check and has its own label.
        switch (dataType)
        {
            case UDataType.Pet:
                oneKeyPushPayButtonConfig.init(DataManager.getPayItem(petData, UDealPayReason.isMaxLevel, 1), () => { return !DataManager.isMaxLevel(petData); }, "一键满级", null, TypeButtonPay.OneKey, 0);
                break;
            case UDataType.Mount:
                oneKeyPushPayButtonConfig.init(DataManager.getPayItem(mountData, UDealPayReason.isMaxLevel, 1), () => { return !DataManagerMount.IsMaxLevelMountAll(mountData); }, "一键喂养", null, TypeButtonPay.OneKey, 0);
                break;
            case UDataType.Equip:
                oneKeyPushPayButtonConfig.init(DataManager.getPayItem(equipData, UDealPayReason.isMaxLevel, 1), () => { return !DataManager.isMaxLevel(equipData); }, "一键满级", null, TypeButtonPay.OneKey, 0);
                break;
            case UDataType.Wing:
                oneKeyPushPayButtonConfig.init(DataManager.getPayItem(wingData, UDealPayReason.isMaxLevel, 1), () => { return !DataManager.isMaxLevel(wingData); }, "一键满级", null, TypeButtonPay.OneKey, 0);
                break;
            case UDataType.Role:
                oneKeyPushPayButtonConfig.init(DataManager.getPayItem(roleData, UDealPayReason.isMaxLevel, 1), () => { return !DataManager.isMaxLevel(roleData); }, "一键满级", null, TypeButtonPay.OneKey, 0);
                break;
        }
    }
    /// <summary>
    /// 刷新整个推荐用于购买
    /// </summary>
    public void OnBuyBtnClick()
    {
        // Pays to get the chosen item, passing the failure page id. Only a confirmed payment moves
        // to the upgrade step. Role does nothing.
        switch (curPushType)
        {
            case UDataType.Role:
                break;
            case UDataType.Pet:
                DataManager.dealPay(petData, UDealPayReason.IsNotGet, (isConfirm) =>
                {
                    if (isConfirm)
                        RefeshAfterBuy();
                }, PagesId.失败界面);
                break;
            case UDataType.Mount:
                DataManager.dealPay(mountData, UDealPayReason.IsNotGet, (isConfirm) =>
                {
                    if (isConfirm)
                        RefeshAfterBuy();
                }, PagesId.失败界面);
                break;
            case UDataType.Equip:
                DataManager.dealPay(equipData, UDealPayReason.IsNotGet, (isConfirm) =>
                {
                    if (isConfirm)
                        RefeshAfterBuy();
                }, PagesId.失败界面);
                break;
            case UDataType.Wing:
                DataManager.dealPay(wingData, UDealPayReason.IsNotGet, (isConfirm) =>
                {
                    if (isConfirm)
                        RefeshAfterBuy();
                }, PagesId.失败界面);
                break;
        }
    }
    /// <summary>
    /// 刷新整个推荐用于升级
    /// </summary>
    public void OnOneKeyUpGradeBtnClick()
    {
        // Pays to take the chosen item to max level. A confirmed payment decides whether evolution
        // or the max-level button comes next.
        switch (curPushType)
        {
            case UDataType.Role:
                break;
            case UDataType.Pet:
                DataManager.dealPay(petData, UDealPayReason.isMaxLevel, (isConfirm) =>
                {
                    if (isConfirm)
                        RefeshAfterOneKeyUpGrade();
                }, PagesId.失败界面);
                break;
            case UDataType.Mount:
                DataManager.dealPay(mountData, UDealPayReason.isMaxLevel, (isConfirm) =>
                {
                    if (isConfirm)
                        RefeshAfterOneKeyUpGrade();
                }, PagesId.失败界面);
                break;
            case UDataType.Equip:
                DataManager.dealPay(equipData, UDealPayReason.isMaxLevel, (isConfirm) =>
                {
                    if (isConfirm)
                        RefeshAfterOneKeyUpGrade();
                }, PagesId.失败界面);
                break;
            case UDataType.Wing:
                DataManager.dealPay(wingData, UDealPayReason.isMaxLevel, (isConfirm) =>
                {
                    if (isConfirm)
                        RefeshAfterOneKeyUpGrade();
                }, PagesId.失败界面);
                break;
        }
    }
    /// <summary>
    /// 刷新整个推荐用于进化
    /// </summary>
    public void OnOneKeyEvelutionBtnClick()
    {
        // Pays with IsNotGet for petData or equipData, which RefeshOneKeyEvelutionPushItem or
        // RefeshAfterOneKeyUpGrade already moved to the evolved item.
        switch (curPushType)
        {
            case UDataType.Pet:
                DataManager.dealPay(petData, UDealPayReason.IsNotGet, (isConfirm) =>
                {
                    if (isConfirm)
                        RefeshAfterOneKeyEvelution();
                }, PagesId.失败界面);
                break;
            case UDataType.Equip:
                DataManager.dealPay(equipData, UDealPayReason.IsNotGet, (isConfirm) =>
                {
                    if (isConfirm)
                        RefeshAfterOneKeyEvelution();
                }, PagesId.失败界面);
                break;
        }
    }


    /// <summary>
    /// After a purchase, it shows the upgrade button and sets it up for the same type. For Role the
    /// button is shown but its config is not touched.
    /// </summary>
    public void RefeshAfterBuy()
    {
        RefeshBtnState(menuBtnObj, oneKeyUpGradeBtnObj);
        switch (curPushType)
        {
            case UDataType.Role:
                break;
            case UDataType.Pet:
                oneKeyPushPayButtonConfig.init(DataManager.getPayItem(petData, UDealPayReason.isMaxLevel, 1), () => { return !DataManager.isMaxLevel(petData); }, "一键满级", null, TypeButtonPay.OneKey, 0);
                break;
            case UDataType.Mount:
                oneKeyPushPayButtonConfig.init(DataManager.getPayItem(mountData, UDealPayReason.isMaxLevel, 1), () => { return !DataManagerMount.IsMaxLevelMountAll(mountData); }, "一键喂养", null, TypeButtonPay.OneKey, 0);
                break;
            case UDataType.Equip:
                oneKeyPushPayButtonConfig.init(DataManager.getPayItem(equipData, UDealPayReason.isMaxLevel, 1), () => { return !DataManager.isMaxLevel(equipData); }, "一键满级", null, TypeButtonPay.OneKey, 0);
                break;
            case UDataType.Wing:
                oneKeyPushPayButtonConfig.init(DataManager.getPayItem(wingData, UDealPayReason.isMaxLevel, 1), () => { return !DataManager.isMaxLevel(wingData); }, "一键满级", null, TypeButtonPay.OneKey, 0);
                break;
        }
    }
    /// <summary>
    /// For pet and equip, the chain ends at evolution 2 or index 2. Below that, it moves to the
    /// next item and offers evolution. For example, a pet at evolution 0 is upgraded, then moves to
    /// its evolution-1 entry and is evolved; that entry is upgraded, moves to evolution 2 and is
    /// evolved; when the evolution-2 entry is upgraded, the max-level button shows.
    /// </summary>
    public void RefeshAfterOneKeyUpGrade()
    {
        switch (curPushType)
        {
            case UDataType.Role:
                RefeshBtnState(menuBtnObj, maxLevelBtnObj);
                break;
            case UDataType.Pet:
                if (petData.evolution == 2)
                {
                    RefeshBtnState(menuBtnObj, maxLevelBtnObj);
                }
                else
                {
                    RefeshBtnState(menuBtnObj, oneKeyEvelutionBtnObj);
                    petData = DataManagerPetConfig.getPetByEvolution(petData, petData.evolution + 1);
                    curPetId = petData.id;
                    oneKeyEvelutionBtnPayButtonConfig.init(DataManager.getPayItem(petData, UDealPayReason.IsNotGet, 1), () => { return !DataManager.isMaxLevel(petData); }, "一键进化", null, TypeButtonPay.OneKey, 0);
                }
                break;
            case UDataType.Mount:
                RefeshBtnState(menuBtnObj, maxLevelBtnObj);
                break;
            case UDataType.Equip:
                // Equip checks getEquipIndex where pet checks the evolution field.
                if (DataManagerEquip.getEquipIndex(equipData) == 2)
                {
                    RefeshBtnState(menuBtnObj, maxLevelBtnObj);
                }
                else
                {
                    RefeshBtnState(menuBtnObj, oneKeyEvelutionBtnObj);
                    curEquipId = equipData.id;
                    equipData = DataManagerEquip.getEquipByIndex(equipData, DataManagerEquip.getEquipIndex(equipData) + 1);
                    oneKeyEvelutionBtnPayButtonConfig.init(DataManager.getPayItem(equipData, UDealPayReason.IsNotGet, 1), () => { return !DataManager.isMaxLevel(equipData); }, "一键进化", null, TypeButtonPay.OneKey, 0);
                }
                break;
            case UDataType.Wing:
                RefeshBtnState(menuBtnObj, maxLevelBtnObj);
                break;
        }
    }
    /// <summary>
    /// After an evolution, it offers max level for the evolved item, which leads back to
    /// RefeshAfterOneKeyUpGrade.
    /// </summary>
    public void RefeshAfterOneKeyEvelution()
    {
        RefeshBtnState(menuBtnObj, oneKeyUpGradeBtnObj);
        switch (curPushType)
        {
            case UDataType.Pet:
                oneKeyPushPayButtonConfig.init(DataManager.getPayItem(petData, UDealPayReason.isMaxLevel, 1), () => { return !DataManager.isMaxLevel(petData); }, "一键满级", null, TypeButtonPay.OneKey, 0);
                break;
            case UDataType.Equip:
                oneKeyPushPayButtonConfig.init(DataManager.getPayItem(equipData, UDealPayReason.isMaxLevel, 1), () => { return !DataManager.isMaxLevel(equipData); }, "一键满级", null, TypeButtonPay.OneKey, 0);
                break;
        }
    }
    #endregion
    #region 模型
    /// <summary>
    /// Sends "Init" to modelParent with a string made of an id and a folder. For example, curPetId
    /// 12 gives "12/pet". DontRequireReceiver means no error is raised when nothing handles the
    /// message. Role uses GameData.Role_Id rather than curRoleId.
    /// </summary>
    void InitModel()
    {
        if (isNeedPush)
        {
            switch (curPushType)
            {
                case UDataType.Role:
                    modelParent.SendMessage("Init", UGameDataManager.getVali(GameData.Role_Id) + "/role", SendMessageOptions.DontRequireReceiver);
                    modelParent.localScale = roleModelScale;
                    break;
                case UDataType.Pet:
                    modelParent.SendMessage("Init", curPetId + "/pet", SendMessageOptions.DontRequireReceiver);
                    modelParent.localScale = petModelScale;
                    break;
                case UDataType.Mount:
                    modelParent.SendMessage("Init", curMountId + "/Driver", SendMessageOptions.DontRequireReceiver);
                    modelParent.localScale = mountModelScale;
                    break;
                case UDataType.Equip:
                    // Equip and wing models use the role scale.
                    modelParent.SendMessage("Init", curEquipId + "/equipment", SendMessageOptions.DontRequireReceiver);
                    modelParent.localScale = roleModelScale;
                    break;
                case UDataType.Wing:
                    modelParent.SendMessage("Init", curWingId + "/Wing", SendMessageOptions.DontRequireReceiver);
                    modelParent.localScale = roleModelScale;
                    break;
            }
        }
        else
        {
            modelParent.SendMessage("Init", UGameDataManager.getVali(GameData.Role_Id) + "/role", SendMessageOptions.DontRequireReceiver);
            modelParent.localScale = roleModelScale;
        }
    }

    /// <summary>
    /// Returns for a null model. Otherwise it copies the parent's layer onto the model, attaches
    /// the model to the parent, and resets its local position, rotation and scale.
    /// </summary>
    protected void SetModelInfo(GameObject model, Transform parent)
    {
        if (model == null)
        {
            return;
        }
        HowinMonoUtil.SetLayer(model, parent.gameObject.layer);
        model.transform.parent = parent;
        model.transform.localPosition = Vector3.zero;
        model.transform.localEulerAngles = Vector3.zero;
        model.transform.localScale = Vector3.one;
    }
    #endregion

    /// <summary>
    /// Hides the result panel, saves the background-music flag, and ends the game through
    /// OnGameOver(0). OnRestartBtnClick makes the same calls, and only the log labels differ.
    /// </summary>
    public void OnMenuBtnClick()
    {
        UPanelBase<UIGameResult>.Instance.HidePanelSelf(true);
        UPlayerUtils.Save("IsNeedPlayBgm", 1);
        ModelLevelUIController.ModelLevelImpl.OnGameOver(0);
        USDKUtils.ULogSender.SendPageLog(false, "TaskFailUI", "MenuBtn", "失败返回主界面");
    }
    /// <summary>
    /// Makes the same calls as OnMenuBtnClick and logs the restart button instead.
    /// </summary>
    public void OnRestartBtnClick()
    {
        UPanelBase<UIGameResult>.Instance.HidePanelSelf(true);
        UPlayerUtils.Save("IsNeedPlayBgm", 1);
        ModelLevelUIController.ModelLevelImpl.OnGameOver(0);
        USDKUtils.ULogSender.SendPageLog(false, "TaskFailUI", "RestartBtn", "失败返回关卡选择界面");
    }

    public List<GameObject> starObjLst;
    private int starNum;
    private UDataLevelConfig levelData;

    /// <summary>
    /// Turns on the first starNum star objects and turns off the rest. For example, with 2 stars
    /// and 3 objects, indexes 0 and 1 are shown and index 2 is hidden. If starNum exceeds the
    /// count, every star is shown.
    /// </summary>
    public void RefeshStar()
    {
        starNum = UPlayerUtils.GetInt("KaiJiaCurStar", 0);
        levelData = DataManagerLevel.getDataByLevel(UGameDataManager.getVali(GameData.GameLevel_Id));
        for (int i = 0; i < starObjLst.Count; i++)
        {
            if (i >= starNum)
            {
                starObjLst[i].SetActive(false);

            }
            else
            {
                starObjLst[i].SetActive(true);
            }
        }
    }


}
