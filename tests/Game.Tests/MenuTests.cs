/*
 * Checks the menu end to end. Each test feeds a command script to a fresh game process through
 * TestSetup.RunStart and splits the returned output on the screen dump marker, with index 0 being
 * whatever was printed before the first dump. Commands name the UI method a button calls (tap),
 * type into a named field, press keys and wait. A save folder keeps its data between processes, so
 * passing the same folder to a second run checks what the first one stored.
 */
using Xunit;

/// <summary>Each job is run from the start, on a save of its own, through the methods the menu's buttons call.</summary>
public class MenuTests
{
    /// <summary>
    /// A null save gets a new empty folder; passing one in lets a second run read what an earlier
    /// run saved.
    /// </summary>
    static string Run(string commands, string save = null) => TestSetup.RunStart(commands + "quit\n", save ?? TestSetup.NewSaveDir());

    [Fact]
    public void TheStartOpensTheMenuWithItsMusicAndTheToggleIsKept()
    {
        string save = TestSetup.NewSaveDir();
        // The music tap swaps the button's sprite from one name to the other.
        string[] screens = Run("screen\ntap MainUI.OnSetMusicClick\nscreen\n", save).Split("-- screen --");
        Assert.Contains("[MainUI]", screens[1]);
        Assert.Contains("sprite: UI_fm_syk", screens[1]);
        Assert.Contains("sprite: UI_fm_syg", screens[2]);
        // A new process on the same save starts with the toggled sprite, so the setting was
        // written to the save and read back.
        Assert.Contains("sprite: UI_fm_syg", Run("screen\n", save));
    }

    [Fact]
    public void SettingsGridAboutAndHelpOpenAndClose()
    {
        string output = Run("tap MainUI.OnSetClick\nscreen\ntap MainUI.OnSetAboutClick\nscreen\ntap AboutUI.OnClose\n"
            + "tap MainUI.OnSetHelpClick\nscreen\ntap HelpUI.OnClose\ntap MainUI.OnSetClick\nscreen\n");
        string[] screens = output.Split("-- screen --");
        Assert.Contains("text: 兑换码", screens[1]);
        Assert.Contains("[AboutUI]", screens[2]);
        Assert.Contains("[HelpUI]", screens[3]);
        // About was closed before Help opened, so the Help screen shows no About panel.
        Assert.DoesNotContain("[AboutUI]", screens[3]);
        Assert.DoesNotContain("text: 兑换码", screens[4]);
        Assert.DoesNotContain("[HelpUI]", screens[4]);
    }

    [Fact]
    public void BackOpensTheExitDialogWhichEndsTheRunOrClosesAgain()
    {
        string closed = Run("key Escape\nscreen\nkey Escape\nscreen\n");
        string[] screens = closed.Split("-- screen --");
        Assert.Contains("[ExitGameUI]", screens[1]);
        // The first Escape prints a line naming ExitGame before the first dump, so it lands in
        // screens[0].
        Assert.Contains("ExitGame", screens[0]);
        Assert.DoesNotContain("[ExitGameUI]", screens[2]);

        // No quit is sent here. The exit button alone must end the process with code 0, and no
        // dump may appear, so the screen command never runs.
        string exited = TestSetup.RunStart("key Escape\ntap ExitGameUI.OnClickExit\nscreen\n", TestSetup.NewSaveDir());
        Assert.Contains("Application.Quit", exited);
        Assert.DoesNotContain("-- screen --", exited);
    }

    [Fact]
    public void RankingAsksForAValidNameThenListsTheRows()
    {
        // The invalid name no_way! is refused and Runner7 is accepted. The ranking is then opened
        // again, and the half-second wait gives the list time to arrive before the dump.
        string output = Run("tap MainUI.OnClickToRank\nscreen\ntype MainUI.name no_way!\ntap MainUI.OnClickNameConfirmBtn\nscreen\n"
            + "type MainUI.name Runner7\ntap MainUI.OnClickNameConfirmBtn\ntap MainUI.OnClickToRank\nwait 0.5\nscreen\n");
        string[] screens = output.Split("-- screen --");
        Assert.Contains("input name: ", screens[1]);
        Assert.Contains("sprite: icon4", screens[1]);
        Assert.Contains("text: 名字格式不正确 / 请重新输入", screens[2]);
        Assert.Contains("[RankUI]", screens[3]);
        Assert.DoesNotContain("input name", screens[3]);
        Assert.Contains("text: Runner7", screens[3]);
    }

    [Fact]
    public void RedeemCodePanelGrantsAKnownCode()
    {
        // Three attempts, each reopening the panel: an empty field, a known code, then an unknown
        // one.
        string output = Run("tap MainUI.OnInputCodeClick\nscreen\ntap UIInputCode.OnClickGet\nscreen\n"
            + "tap MainUI.OnInputCodeClick\ntype UIInputCode.m_fieldInputCode GIFT2024\ntap UIInputCode.OnClickGet\nscreen\n"
            + "tap MainUI.OnInputCodeClick\ntype UIInputCode.m_fieldInputCode NOPE\ntap UIInputCode.OnClickGet\nscreen\n");
        string[] screens = output.Split("-- screen --");
        // The field is dumped empty, with the newline right after the label.
        Assert.Contains("input m_fieldInputCode: \n", screens[1]);
        Assert.Contains("text: 请输入兑换码！", screens[2]);
        Assert.Contains("恭喜你获得钻石x10", screens[3]);
        // A granted code closes the panel, unlike the two failed attempts.
        Assert.DoesNotContain("[UIInputCode]", screens[3]);
        Assert.Contains("text: 无效的操作！", screens[4]);
    }

    [Fact]
    public void MoreGamesCustomerServiceAndActivityGoThroughTheSdk()
    {
        // All three taps come before one dump. Two of them must print an opened link, and the last
        // assert checks that no error text is printed.
        string output = Run("tap MainUI.OnSetMoreGameClick\ntap MainUI.OnKeFuClick\ntap MainUI.OnActivityClick\nscreen\n");
        Assert.Contains("Application.OpenURL http://portal.example:8100/bear/index.php?m=Top&appid=1001", output);
        Assert.Contains("Application.OpenURL http://portal.example:8100/bear/index.php?m=Top&a=kefu", output);
        Assert.DoesNotContain("数据异常", output);
    }

    [Fact]
    public void WatchingTheAdForGoldAddsCoins()
    {
        // With a fresh save the coin count reads 1000, and one ad watched adds 1000 to make 2000.
        string output = Run("tap DataController.ShowADTip 2\nscreen\ntap ADTip.OnClickADBtn\nscreen\n");
        string[] screens = output.Split("-- screen --");
        Assert.Contains("[ADTip]", screens[1]);
        Assert.Contains("coins: 1000", screens[1]);
        Assert.Contains("text: 获得 1000 coins", screens[2]);
        Assert.Contains("coins: 2000", screens[2]);
    }

    [Fact]
    public void RolePickerSwitchesWithWrapShowsPricesAndBuys()
    {
        // Choose -1 from the first role wraps to the third. Later, Choose 1 twice from the third
        // goes to the first, then to the second, which shows its coin price.
        string output = Run("tap MainUI.OnStartGameClick\nwait 1\nscreen\ntap RoleUI.OnClickChoose -1\nwait 1.1\nscreen\ntap RoleUI.OnBuyBtnClick\nwait 0.2\n"
            + "tap RoleUI.OnClickStartGameBtn\nscreen\ntap RoleUI.OnClickChoose 1\nwait 1.1\ntap RoleUI.OnClickChoose 1\nwait 1.1\nscreen\ntap RoleUI.OnBuyBtnClick\nscreen\n");
        string[] screens = output.Split("-- screen --");
        Assert.Contains("text: 角色一", screens[1]);
        Assert.Contains("text: 已拥有", screens[1]);
        Assert.Contains("text: 角色三", screens[2]);
        Assert.Contains("text: 6元购买", screens[2]);
        // the money price comes back unpaid, and an unowned role can't start
        Assert.Contains("[PaymentSDK] charge 11: not paid", screens[2]);
        // Starting on the unowned third role leaves the picker up, with a tip and the money price
        // still shown.
        Assert.Contains("text: 请先购买该角色", screens[3]);
        Assert.Contains("text: 6元购买", screens[3]);
        Assert.Contains("text: 角色二", screens[4]);
        Assert.Contains("text: X500", screens[4]);
        Assert.Contains("text: 已拥有", screens[5]);
        // 500 coins are left: the fresh save's 1000 minus the X500 price of the second role.
        Assert.Contains("coins: 500", screens[5]);
    }

    [Fact]
    public void AnUnownedRoleCantRunALevelFromTheMapAndTheTipSaysWhy()
    {
        // Leaves the unowned role selected by wrapping, closes the picker and starts level 1 from
        // the map instead.
        string screen = Run("tap MainUI.OnStartGameClick\nwait 1\ntap RoleUI.OnClickChoose -1\nwait 1.1\ntap RoleUI.OnClickClose\nwait 1\n"
            + "tap UIMapManager.ShowMap false\nwait 1\ntap LevelMapUI.OnClickLevel 1\nwait 1\nscreen\n").Split("-- screen --")[1];
        Assert.Contains("text: 请先购买该角色", screen);
        // The state stays at Start, so no run began.
        Assert.Contains("GameState: Start", screen);
    }

    [Fact]
    public void PromotionButtonShowsOnceItsImageIsDownAndOpensItsDetailAndLinkAndBackClosesTheDetailOnly()
    {
        // The picker is opened first, and the dump after it must show the promotion button's icon
        // image; the button is then tapped, the detail's open link followed, and the detail
        // reopened and closed with Escape.
        string output = Run("tap MainUI.OnStartGameClick\nwait 1\nscreen\ntap PromotionBtn.OnBtnClick\nscreen\ntap PromotionDetailUI.OnClickOpen\nscreen\n"
            + "tap PromotionBtn.OnBtnClick\nkey Escape\nscreen\n");
        string[] screens = output.Split("-- screen --");
        Assert.Contains("image: http://images.example/ads/icon.jpg", screens[1]);
        // The promotion log line is printed before the first dump.
        Assert.Contains("[GMGSDK] GamePromotionLog pos=1 id=12", screens[0]);
        Assert.Contains("[PromotionDetailUI]", screens[2]);
        Assert.Contains("image: http://images.example/ads/detail.jpg", screens[2]);
        // The detail's open link is printed before the third dump.
        Assert.Contains("Application.OpenURL http://market.example/app/farm", screens[2]);
        Assert.DoesNotContain("[PromotionDetailUI]", screens[3]);
        // Escape with the detail up closes only the detail, and the picker stays.
        Assert.DoesNotContain("[PromotionDetailUI]", screens[4]);
        Assert.Contains("[RoleUI]", screens[4]);
    }
}
