/*
 * Role selection panel. Each enable binds the back key to close, loads the current role from
 * RoleManager, builds the icon grid once, shows the role's name and its buy or owned button, and
 * starts up to three banner attempts that move the top bar down by downDistance when a banner
 * shows. Left or right steps, from buttons or a drag start, move the role id with wrap-around,
 * lock input and call SwitchRole, whose callback unlocks it. Buying goes through
 * DataManager.dealPay, and starting play works only for an owned role.
 */
using DG.Tweening;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using static GMGSDK;

public class RoleUI : UPanelBase<RoleUI>, IDragHandler, IBeginDragHandler, IEndDragHandler
{
    public static string c_name = "RoleUI";

    public Text coinText;

    public GameObject buyBtnObj;
    public GameObject AlreadyGetBtnObj;
    public PayButtonConfig buyButtonPayConfig;

    public GameObject top;
    public Text nameText;

    public UDataRole curRoleData;

    public GameObject selectRoleIconObj;

    public List<RoleIconItem> roleInfoLst;

    public Transform roleIconParent;

    public float downDistance = 100;
    public bool is_CanClick = true;

    public Vector3 topPos;

    public PromotionBtn proBtn;

    public override void _Awake()
    {
        base._Awake();
        // Baseline position taken once; every banner shift is measured from it, so repeated shows
        // never stack offsets.
        topPos = top.transform.localPosition;
        ADManager.ShowGPAD((int)AdombADPosition.选人界面);
    }

    private void ShowBannerCallBack(bool result)
    {
        UnityEngine.Debug.LogError("Banner Result :" + result);

        if (result)
        {
            UnityEngine.Debug.LogError("ShowBannerAD success");
            hasBanner = true;
            // For example, with topPos y of 0 and downDistance 100, the top bar moves to y -100.
            top.transform.localPosition = topPos - new Vector3(0, downDistance);
        }
        else
        {
            UnityEngine.Debug.LogError("ShowBannerAD fail");
            hasBanner = false;
            top.transform.localPosition = topPos;
        }

    }

    public override void _OnDisable()
    {
        base._OnDisable();
        // The banner is hidden whenever the panel is disabled, in addition to being destroyed on
        // game start.
        GMGSDK.HideBanner();

    }

    /// <summary>
    /// -1 means not loaded: the first read copies RoleManager's id, and the setter writes through
    /// so both stay equal.
    /// </summary>
    private int _curRoleID = -1;
    public int curRoleId
    {
        get
        {
            if (_curRoleID == -1)
                _curRoleID = RoleManager.instance.cur_RoleId;

            return _curRoleID;
        }
        set
        {
            _curRoleID = value;
            RoleManager.instance.cur_RoleId = value;
        }
    }

    private bool _hasBanner=false;
    public bool hasBanner
    {
        get
        {
            return _hasBanner;
        }
        set
        {
            _hasBanner = value;
        }
    }
    public override void _OnEnable()
    {
        base._OnEnable();
        proBtn.Init();
        StartCoroutine(BannerTest());

        RefreshCoin();

        specialBackFunction = OnClickClose;

        curRoleId = RoleManager.instance.cur_RoleId;

        curRoleData = DataManagerRole.getDataByID(curRoleId);

        InitRoleIconGrid();

        RefeshShowRole(curRoleData);
    }

    public IEnumerator BannerTest()
    {
        // Up to three tries: if no banner shows, it requests one and waits 3 seconds before
        // checking again; once one is showing, it resumes it, shifts the top bar and stops. After
        // the third request it ends without a further check.
        int tryTimes = 3;
        System.Action<bool> callback = null;
        while(tryTimes>0)
        {
            hasBanner = GMGSDK.HasBannerShow();
            UnityEngine.Debug.LogError("HasBanner :" + hasBanner);
            if (!hasBanner)
            {
                if (callback == null)
                    callback = ShowBannerCallBack;
                GMGSDK.ShowBanner((int)BannerADPosition.选人界面, callback);
                yield return new WaitForSeconds(3);
            }
            else
            {
                GMGSDK.ResumeBanner();
                top.transform.localPosition = topPos - new Vector3(0, downDistance);
                break;
            }
            tryTimes--;
        }
        
    }

    public void RefreshCoin()
    {
        coinText.text = DataManager.getCount(DataManagerItem.getDataByID((int)EItemID.Coin)).ToString();
    }

    public static void Show(bool active = true)
    {
        USingletonMono<UPanelManager>.Instance.OpenPanel(c_name, active: true);

        if (!active)
        {
            UPanelBase<RoleUI>.Instance.HidePanelSelf(false);
        }
    }

    public void RefreshToggles()
    {
        if (roleInfoLst.Count == 0)
            return;

        for (int i = 0; i < roleInfoLst.Count; i++)
        {
            roleInfoLst[i].RefeshImg();
        }
    }

    #region Init
    public List<UDataRole> roleList = null;
    public bool togglesIsLoaded = false;
    private void InitRoleIconGrid()
    {
        // The grid is built only on the first enable; later enables reuse the existing icons and
        // just refresh them.
        if (togglesIsLoaded)
            return;

        togglesIsLoaded = true;

        roleList = UDataManager.Find<UDataRole>();
        int count = roleList.Count;
        for (int i = 0; i < count; i++)
        {
            var obj = GameObject.Instantiate(selectRoleIconObj);
            var script = obj.GetComponent<RoleIconItem>();
            roleInfoLst.Add(script);
            script.Init(roleList[i].id);
            // worldPositionStays false keeps the prefab's local layout under the grid parent.
            obj.transform.SetParent(roleIconParent, false);
        }
    }
    #endregion

    public void RefeshShowRole(UDataRole roleData)
    {
        curRoleId = roleData.id;

        curRoleData = roleData;

        // Role ids start at Role1 (100), so role 103 uses the key "RoleName3".
        nameText.text = ULanguageManager.GetString("RoleName" + (curRoleId - (int)ItemIDCustom.Role1).ToString());

        RefreshToggles();

        RefreshUnlockBtn();
    }

    public void RefreshUnlockBtn()
    {
        // While a role switch is running, both buttons are hidden; OnClickChoose calls this again
        // from the switch callback once input is unlocked.
        if (!is_CanClick)
        {
            buyBtnObj.SetActive(false);
            AlreadyGetBtnObj.SetActive(false);
        }
        else
        {
            // The selection voice plays on every refresh made while input is unlocked, including
            // after a purchase.
            MusicManager.instance.PlayRoleAudioUI(RoleAudioClip.选人);
            if (DataManager.isGet(curRoleData))
            {
                buyBtnObj.SetActive(false);
                AlreadyGetBtnObj.SetActive(true);
            }
            else
            {
                buyBtnObj.SetActive(true);
                AlreadyGetBtnObj.SetActive(false);
            }
            // The predicate re-checks ownership each time it is evaluated, rather than capturing
            // the current state.
            buyButtonPayConfig.init(DataManager.getPayItem(curRoleData, UDealPayReason.BuyRole), () => !DataManager.isGet(curRoleData));
        }
    }


    #region Event
    public void OnClickChoose(int index)
    {
        if (is_CanClick)
            is_CanClick = false;
        else return;
        if (Mathf.Abs(index) != 1)
            return;
        {

            curRoleId += index;
            // Ids wrap within Role1 to Role1 + Count - 1; with 3 roles, 99 becomes 102 and 103
            // becomes 100.
            if (curRoleId < (int)ItemIDCustom.Role1)
            {
                curRoleId = (int)ItemIDCustom.Role1 + RoleManager.instance.Count - 1;
            }
            if (curRoleId > (int)ItemIDCustom.Role1 + RoleManager.instance.Count - 1)
            {
                curRoleId = (int)ItemIDCustom.Role1;
            }


            // The name and toggles update at once while is_CanClick is still false, so the buttons
            // stay hidden until the switch finishes.
            RefeshShowRole(DataManagerRole.getDataByID(curRoleId));
            BRAREDORInterface.instance.SwitchRole(curRoleId, () =>
            {
                is_CanClick = true;
                RefreshUnlockBtn();
            });
        }

    }

    public void OnBuyBtnClick()
    {

        DataManager.dealPay(curRoleData, UDealPayReason.BuyRole, (bool isConfirm) =>
        {
            // Only a confirmed payment refreshes the role, coin count and buttons; a cancelled one
            // changes nothing here.
            if (isConfirm)
            {
                USingletonMono<UPanelManager>.Instance.ShowTips(ULanguageManager.GetString("TipText1") + " " + ULanguageManager.GetString("RoleName" + (curRoleId - (int)ItemIDCustom.Role1).ToString()));
                RefeshShowRole(curRoleData);
                RefreshCoin();
                MusicManager.instance.PlayUpgradeMenu();

            }
        }, PagesId.人物);
    }

    public void OnClickClose()
    {
        HidePanelSelf(true);
        // Plays the animation in reverse back to the menu, and MainUI opens from its completion
        // callback.
        BRAREDORInterface.instance.mInf.ShowRoleAnim(true, () => MainUI.Show());
    }
    public void OnClickPropBtn()
    {
        PropUI.Show();
    }
    public void OnClickStartGameBtn()
    {
        if (!is_CanClick)
            return;

        if (DataManager.isGet(curRoleData))
        {
            //游戏开始数据打点
            GMGSDK.SendStartGameLog();

            // Back is disabled before hiding so it cannot close the panel while the game starts;
            // the banner is destroyed only when one was recorded as showing.
            specialBackFunction = () => { };
            DataController.instance.SaveGameData(isNeedUpdate: false);
            HidePanelSelf(true);

            if (hasBanner)
                ADManager.DestroyBannerAD();

            BRAREDORInterface.instance.OnClickStartGame();
        }
        else
        {
            USingletonMono<UPanelManager>.Instance.ShowTips(ULanguageManager.GetString("TipText2"));
        }
    }
    #endregion

    #region 滑动选人
    public Vector2 dragVec;
    public void OnDrag(PointerEventData eventData)
    {
    }

    public void OnBeginDrag(PointerEventData eventData)
    {
        // One step per drag, chosen from the first movement: negative x steps back, and zero or
        // positive x steps forward; further drag movement is ignored.
        if (eventData.delta.x < 0)
        {
            OnClickChoose(-1);
        }
        else
        {
            OnClickChoose(1);
        }
    }

    public void OnEndDrag(PointerEventData eventData)
    {

    }

    #endregion
}
