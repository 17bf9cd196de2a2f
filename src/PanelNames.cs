/*
 * Gathers UI panel name strings so callers refer to panels through these fields. Most are const
 * and are compiled into callers, while Name and RetreatPanel are static fields that can be
 * reassigned at runtime.
 */
using UnityEngine;

public class PanelNames
{
    /// <summary>
    /// Static rather than const, so this value can change at runtime.
    /// </summary>
    public static string Name = "BearPetAtlasPanel"; // 一级地图
    public static string RetreatPanel = "GameRetreatPanel"; //  副本的棒子界面

    // 大厅里面
    public const string MainPanel = "MainPanel";
    public const string ShopPanel = "ShopPanel";

    public const string UpgradeMaxPanel = "UpgradeMaxPanel"; //商店升级满级提示弹窗

    /// <summary>
    /// The value carries a Panel suffix that the field name lacks.
    /// </summary>
    public const string UnlockRole = "UnlockRolePanel"; //解锁新角色界面

    public const string LoadGameScene = "LoadGameScenePanel";


    public const string ChargePanel = "ChargePanel"; //充值面板
    public const string ExitGame = "ExitGamePanel"; //退出游戏面板
    public const string TutorialPanel = "TutorialPanel"; //新手引导面板
    public const string UseGamePropsPanel = "UseGamePropsPanel"; //游戏中使用道具
    public const string NoNetworkAlertView = "NoNetworkAlertView"; //没网提示
    public const string ExchangePanel = "ExchangePanel"; //兑换界面
    public const string ActivityPanel = "ActivityPanel"; //限时活动
    public const string LotteryPanel = "LotteryPanel"; //转盘奖励

    public const string PopAdPanel = "PopAdPanel"; //弹出广告界面
    public const string GifPanel = "GifPanel"; //gif
    public const string SkipCGPanel = "SkipCGPanel"; //跳过cg界面
    public const string UpdateNicknamePanel = "UpdateNicknamePanel"; //设置昵称界面
    /// <summary>
    /// Field names here also drop the Panel suffix that their values carry.
    /// </summary>
    public const string BuyDiamondTipOnResurrection6 = "BuyDiamondTipOnResurrection6Panel"; //小熊不足无法复活，购买提示窗口6
    public const string BuyDiamondTipOnResurrection12 = "BuyDiamondTipOnResurrection12Panel"; //小熊不足无法复活，购买提示窗口12
    public const string ToyExchangePanel = "ToyExchangePanel"; //玩具兑换界面

    //坐骑
    public const string RideChoosePanel = "RideChoosePanel";
    public const string PetChoosePanel = "PetChoosePanel";

    //角色
    public const string RoleChoosePanel = "RolesPanel";

    public const string LoadingAllPetAssetPanel = "LoadingAllPetAssetPanel";

    /// <summary>
    /// Resolves to BearTaskPanel, not TaskPanel.
    /// </summary>
    public const string TaskPanel = "BearTaskPanel";
}
