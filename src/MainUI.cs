/*
 * Main menu panel: on wake it sets the sound icon from the music flag and starts menu music, and
 * its buttons toggle settings, open help, about, code, service, activity and rank panels, or start
 * play. Starting play hides the panel and runs the role animation, which then opens RoleUI. While
 * the panel is enabled, the back key exits the game through OnClose. The rank button first asks
 * for a player name, stored on rank entry 1000, before showing ranks.
 */
using DG.Tweening;
using static GMGSDK;
using UnityEngine;
using UnityEngine.UI;
using static USDKUtils;
using HowinPlugins;
using System.Collections;

public class MainUI : UPanelBase<MainUI>
{
    public static string c_name = "MainUI";

    public GameObject SetUpGridObj;
    public GameObject MoreGameBtnObj;
    public Image soundImg;

    public GameObject NameTip;
    public InputField name;
    public Image icon;

    public override void _Awake()
    {
        base._Awake();
        SoundInit();
        MusicManager.instance.PlayMenuBGM();
    }

    public static void Show(bool active = true)
    {
        // The panel is always opened active; a false request hides it afterward through
        // HidePanelSelf(false).
        USingletonMono<UPanelManager>.Instance.OpenPanel(c_name, active: true);

        if (!active)
        {
            UPanelBase<MainUI>.Instance.HidePanelSelf(false);
        }
    }

    public override void _OnEnable()
    {
        base._OnEnable();
        specialBackFunction = OnClose;
    }

    public override void _OnDisable()
    {
        base._OnDisable();
        // Reset to a no-op on disable so the exit handler acts only while this panel is enabled.
        specialBackFunction = () => { };
    }

    void SoundInit()
    {
        ImageUtil.SetSprite(soundImg, MusicManager.instance.isMusic ? "UI_fm_syk" : "UI_fm_syg");
    }

    #region Event
    public void OnSetClick()
    {
        SetUpGridObj.SetActive(!SetUpGridObj.activeSelf);
    }
    public void OnSetMusicClick()
    {
        MusicManager.instance.Toogle();
        SoundInit();
    }
    public void OnSetHelpClick()
    {
        HelpUI.Show();
    }
    public void OnSetAboutClick()
    {
        AboutUI.Show();
    }
    public void OnSetMoreGameClick()
    {
        if (UCommon.HaveMoreGame)
            UCommon.StartMoreGame();
    }
    [HowinInspectorLabel("是否联网")]
    public bool isNeedBreakNet = false;

    public void OnInputCodeClick()
    {
        UIInputCode.Show();
    }

    public void OnKeFuClick()
    {
        UCommon.OpenKefu();
    }
    public void OnActivityClick()
    {
        if (!UCommon.ShowActivityPage(false))
            USingletonMono<UPanelManager>.Instance.ShowTips("数据异常，请检查网络是否正常！");
    }
    public void OnVipClick()
    {
    }
    public void OnStartGameClick()
    {
        HidePanelSelf(true);
        MusicManager.instance.PlayMenuBGM();

        // RoleUI opens from the animation's completion callback, not right after hiding this
        // panel.
        BRAREDORInterface.instance.mInf.ShowRoleAnim(false, () => RoleUI.Show());
    }
    #endregion


    #region 逻辑处理
    public void OnClose()
    {
        ExitGameUI.Show(false);
        USDKManager.Instance.sdkInstance.ExitGame();
    }

    public void OnClickToRank()
    {
        if (!DataManagerRank.PlayerIsNamed())
        {
            NameTip.SetActive(true);
            ImageUtil.SetSprite(icon, DataManagerRank.getDataByID(1000).icon);
            name.text = null;
        }
        else
            RankUI.Show();
    }

    public void OnClickNameConfirmBtn()
    {
        // If the name is rejected, the prompt stays open and a format error tip shows.
        if (DataManagerRank.setNameByID(1000, name.text))
        {
            NameTip.SetActive(false);
        }
        else
        {
            USingletonMono<UPanelManager>.Instance.ShowTips(ULanguageManager.GetString("Format_Error"));
        }
    }

    public void StartInitOperator()
    {
         StartCoroutine(InitOperator());


    }
    IEnumerator InitOperator()
    {
        // Waits 3 seconds, then initialises the operator only if online; offline runs skip it with
        // no retry.
        yield return new WaitForSeconds(3);
        if (UCommon.IsHaveInternet)
            UCommon.InitOperator();
        
    }

    #endregion
}
