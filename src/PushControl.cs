using UnityEngine;

public class PushControl : MonoBehaviour
{
    /// <summary>
    /// 开启所有推送开关 当开启之后让推送直接显示
    /// 使状态为 有钱购买就购买  没钱的全部购买礼包
    /// </summary>
    public int openAllSwitch;

    /// <summary>
    /// 5 并且有钱 显示“购买5元礼包更优惠”
    /// 6 并且有钱 显示当前被推送的礼包
    /// </summary>
    public int buttonPayConfig;

    /// <summary>
    /// 4 显示免费上阵推送
    /// 5 并且有钱 显示四瓶药水推送
    /// 6 武器商店 DPS 7坐骑商店
    /// </summary>
    public int buttonBuyQuickUpgrade;
    /// <summary>
    /// 4 并且有钱 显示免费上阵翅膀
    /// 5 并且有钱 显示六瓶药水推送
    /// 6 武器商店HP 7坐骑商店
    /// </summary>
    public int buttonBuyWing;

    /// <summary>
    /// 6 并且有钱 显示武器10元带走推送
    /// 7 并且有钱 显示坐骑10元带走推送
    /// </summary>
    public int buttonRMBSmall;

    /// <summary>
    /// 显示引导哪张UI的按钮 
    /// 5 显示武器UI 6 显示坐骑UI  7 显示宠物推送按钮
    /// </summary>
    public int ShowBtUI;

    /// <summary>
    /// 3 购买全属性礼包推送
    /// </summary>
    public int PackageBigButton;

    /// <summary>
    /// 是否显示 通关后的战力购买礼包
    /// </summary>
    public int isShowEndBuy;

    /// <summary>
    /// 按钮上字体变小的值
    /// </summary>
    [HowinInspectorLabel("按钮字号减少值")]
    public int btnFontSize;

    private static PushControl instance;

    public static PushControl Instance
    {
        get
        {
            return instance;
        }
    }

    /// <summary>
    /// Instance stays null until Awake runs, and a later PushControl replaces the earlier one as
    /// Instance.
    /// </summary>
    void Awake()
    {
        instance = this;
        DontDestroyOnLoad(this);
        UAldenia.OnGotPackageListData += ReadServerData;
    }

    /// <summary>
    /// When the server's data arrives, each switch takes the server's value of its name; the
    /// inspector value stays where the server sends none.
    /// </summary>
    void ReadServerData()
    {
        openAllSwitch = USDKUtils.UServerData.GetServerParamI("openAllSwitch", openAllSwitch);
        buttonPayConfig = USDKUtils.UServerData.GetServerParamI("buttonPayConfig", buttonPayConfig);
        buttonBuyQuickUpgrade = USDKUtils.UServerData.GetServerParamI("buttonBuyQuickUpgrade", buttonBuyQuickUpgrade);
        buttonBuyWing = USDKUtils.UServerData.GetServerParamI("buttonBuyWing", buttonBuyWing);
        buttonRMBSmall = USDKUtils.UServerData.GetServerParamI("buttonRMBSmall", buttonRMBSmall);
        ShowBtUI = USDKUtils.UServerData.GetServerParamI("ShowBtUI", ShowBtUI);
        PackageBigButton = USDKUtils.UServerData.GetServerParamI("PackageBigButton", PackageBigButton);
        isShowEndBuy = USDKUtils.UServerData.GetServerParamI("isShowEndBuy", isShowEndBuy);
    }
    /// <summary>
    /// Returns the raw value, because only a value of exactly 1 triggers the overrides.
    /// </summary>
    public int GetAllSwitchValue()
    {
        return openAllSwitch;
    }

    /// <summary>
    /// 获取PayButton的状态
    /// </summary>
    public int GetButtonPayConfigValue()
    {
        // When openAllSwitch is 1, every getter ignores its own field and returns a fixed value
        // instead.
        if (openAllSwitch == 1)
        {
            return 1;
        }

        return buttonPayConfig;
    }


    /// <summary>
    /// 获取ButtonBuyQuickUpGrade的状态
    /// </summary>
    public int GetButtonBuyQuickUpGradeValue()
    {
        if (openAllSwitch == 1)
        {
            // With openAllSwitch on, the quick upgrade and wing prompts return 0 rather than 1.
            return 0;
        }
        return buttonBuyQuickUpgrade;
    }

    /// <summary>
    /// 获取ButtonBuyWing的状态
    /// </summary>
    public int GetButtonBuyWingValue()
    {
        if (openAllSwitch == 1)
        {
            return 0;
        }

        return buttonBuyWing;
    }

    /// <summary>
    /// 获取ButtonRMBSmall的状态
    /// </summary>
    public int GetbuttonRMBSmallValue()
    {
        if (openAllSwitch == 1)
        {
            return 1;
        }

        return buttonRMBSmall;
    }

    /// <summary>
    /// 获取ShowBtUI的状态
    /// </summary>
    public int GetShowBtUIValue()
    {

        if (openAllSwitch == 1)
        {
            // This override is 2, not the 1 used by the other getters.
            return 2;
        }

        return ShowBtUI;
    }

    /// <summary>
    /// 获取PackageBigButton的状态
    /// </summary>
    public int GetPackageBigButtonValue()
    {
        if (openAllSwitch == 1)
        {
            return 1;
        }

        return PackageBigButton;
    }

    /// <summary>
    /// 是否显示通关推送
    /// </summary>
    public int GetIsShowEndBuy()
    {
        if (openAllSwitch == 1)
        {
            return 1;
        }

        return isShowEndBuy;
    }
}
