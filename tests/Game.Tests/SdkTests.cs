/*
 * Exercises the game's server-facing code in-process after one boot: the remote switches from the
 * pack list, redeem codes, rank, logs, ads, rewards and the log check. Replies come from the
 * GameServer that TestSetup starts on a free loopback port, and the hosts file routes the game's
 * hosts there, so asynchronous answers are handled after an EngineHost.Frame. Two tests also run a
 * separate process with the network off.
 */
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class SdkTests
{
    /// <summary>
    /// xUnit builds a new instance for each test, so every test calls Boot, but only the first call
    /// loads the boot scene.
    /// </summary>
    public SdkTests() { TestSetup.Boot(); }

    /// <summary>
    /// Reads the Tips text under the panel manager, where the failure messages checked below are
    /// shown.
    /// </summary>
    static string Tips() => UPanelManager.Instance.transform.Find("Tips").GetComponent<Text>().text;

    [Fact]
    public void TheServersPacksListSetsTheRemoteSwitches()
    {
        // The second argument is the fallback for a key the reply lacks, as the 7 returned for
        // notSent shows.
        Assert.Equal(50, USDKUtils.UServerData.GetServerParamI("randomRole", 0));
        Assert.Equal(7, USDKUtils.UServerData.GetServerParamI("notSent", 7));
        Assert.True(USDKUtils.UServerData.isOpenChannelIcon);
        Assert.True(USDKUtils.UServerData.isNeedCurrencyConfirm);
        Assert.Equal(1, ServerDataControl.instance.SpecialTextType);
        Assert.Equal(1, PushControl.Instance.GetButtonPayConfigValue());

        var button = new GameObject("pay").AddComponent<PayButtonConfig>();
        button.m_labelButton = button.gameObject.AddComponent<Text>();
        // With role 101's max-level pay item, the label is the given text with a prefix; with no
        // item it becomes a different fixed label.
        button.init(DataManager.getPayItem(DataManagerRole.getDataByID(101), UDealPayReason.isMaxLevel), () => true, "一键满级", "");
        Assert.Equal("购买一键满级", button.m_labelButton.text);
        button.init(null, () => true, "购 买", "");
        Assert.Equal("领 取", button.m_labelButton.text);
    }

    [Fact]
    public void RedeemCodesGrantTheirItemsOnceAndUnknownCodesFail()
    {
        // codes are redeemed at the menu, where no run picks up coins meanwhile
        EngineHost.LoadScene(2);
        EngineHost.Wait(1);
        // Item id 2's count is checked before and after the code grants 100 of it.
        int coins = DataManager.getCount(2);
        var results = new List<bool>();
        UCommon.GetCDKeyData("WELCOME100", (ok, data) => results.Add(ok));
        // One frame is enough for the reply to be handled.
        EngineHost.Frame();
        Assert.Equal(coins + 100, DataManager.getCount(2));

        UCommon.GetCDKeyData("WELCOME100", (ok, data) => results.Add(ok));
        EngineHost.Frame();
        UCommon.GetCDKeyData("NO-SUCH-CODE", (ok, data) => results.Add(ok));
        EngineHost.Frame();
        // The same code a second time and an unknown code both report false, and the count stays
        // at the first +100.
        Assert.Equal(new[] { true, false, false }, results);
        Assert.Equal(coins + 100, DataManager.getCount(2));
        Assert.Equal("无效的操作！", Tips());

        UIInputCode.Show();
        // An empty field is refused with a tip.
        UIInputCode.instance.OnClickGet();
        Assert.Equal("请输入兑换码！", Tips());
        UIInputCode.instance.OnClose();
    }

    [Fact]
    public void RankKeepsTheHighScoreEncodedAndReadsTheServerList()
    {
        // 4321 becomes the high score, and the saved string does not hold the plain digits.
        URank.HandlePlayerScoreOnGameOver(4321);
        Assert.Equal(4321, URank.highestScore);
        string saved = PlayerPrefs.GetString("highestScore");
        Assert.DoesNotContain("4321", saved);
        Assert.Equal("4321", MD5Code.Decode(saved));
        Assert.Equal("0", MD5Code.Decode(saved.Substring(1)));

        URankData rank = null;
        URank.GetGameRank(data => rank = data);
        EngineHost.Frame();
        // Names come back in server order, with the player's own entry at rank 3.
        Assert.Equal(new[] { "Bob", "Alice", "PC", "Carol" }, rank.rankUsers.ConvertAll(u => u.nickName));
        Assert.Equal(3, rank.mSelf.rank);
        Assert.Equal("1天0时0分", rank.overTime);

        // with the server down the answer is empty, and the caller still hears of it
        TestSetup.WithServerDown(() =>
        {
            rank = null;
            URank.GetGameRank(data => rank = data);
            // Polls for up to 30 frames, stopping as soon as the callback has set rank.
            for (int i = 0; i < 30 && rank == null; i++) EngineHost.Frame();
            Assert.NotNull(rank);
            Assert.Null(rank.rankUsers);
        });
    }

    [Fact]
    public void LogsGoOutAndErrorsAreWrittenToTheLogFile()
    {
        var logs = new List<string>();
        Application.LogCallback onLog = (text, stack, type) => logs.Add(text);
        Application.logMessageReceived += onLog;
        // Each call here is expected to log one sendLog line with its values as JSON fields.
        USDKUtils.ULogSender.SendGameOverLog(true, 1, 120f, 3400f, 60, 25);
        USDKUtils.ULogSender.SendPageLog(true, "MainUI", "RoleUI", "");
        // Adding 500 of item 2 first lets the purchase of equip 4005 go through; its log must show
        // a consume count of 200 and item 4005.
        DataManager.addCount(2, 500);
        DataManager.dealPay(DataManagerEquip.getDataByID(4005), UDealPayReason.IsNotGet, ok => { }, PagesId.人物);
        Debug.LogError("an error for the log file");
        Application.logMessageReceived -= onLog;

        Assert.Contains(logs, l => l.StartsWith("sendLog : ") && l.Contains("\"setDeathScore\":3400"));
        Assert.Contains(logs, l => l.StartsWith("sendLog : ") && l.Contains("\"setPageTo\":\"RoleUI\""));
        Assert.Contains(logs, l => l.StartsWith("sendLog : ") && l.Contains("\"setConsumeDiamondNum\":200") && l.Contains("\"setConsumeItemId\":4005"));
        // Errors are written to log.txt under IMG/1001 in the persistent data path.
        string file = Path.Combine(Application.persistentDataPath, "IMG", "1001", "log.txt");
        Assert.Contains("an error for the log file", File.ReadAllText(file));
    }

    [Fact]
    public void AdsAnswerThroughTheEditorPathOrShowTheNoAdTip()
    {
        bool? shown = null;
        // shown is checked right after the call, so the callback must run before ShowGPAD returns.
        ADManager.ShowGPAD((int)ADData.AD_AddCoin, ok => shown = ok);
        Assert.True(shown);
        // The role-picker position shows the no-ad fail tip.
        ADManager.ShowGPAD((int)AdombADPosition.选人界面);
        Assert.Equal("Video Play Fail! Reason:NoAd", Tips());

        // With the network off, opening the picker shows the unreachable text.
        string offline = TestSetup.RunStart("tap MainUI.OnStartGameClick\nwait 1\nscreen\nquit\n", TestSetup.NewSaveDir(), network: false);
        Assert.Contains("text: Network is not reachable!", offline);
    }

    [Fact]
    public void WithoutNetworkNoRequestReachesTheServerAndTheGamePlaysOn()
    {
        // Offline, the code is refused without reaching the server and the run still reaches
        // Running. The pack-list handler's name never shows up in the output.
        string offline = TestSetup.RunStart("tap MainUI.OnInputCodeClick\ntype UIInputCode.m_fieldInputCode LEVELUP\ntap UIInputCode.OnClickGet\nscreen\n"
            + "tap MainUI.OnStartGameClick\nwait 1\ntap RoleUI.OnClickStartGameBtn\nwait 3\nscreen\nquit\n", TestSetup.NewSaveDir(), network: false);
        string[] screens = offline.Split("-- screen --");
        Assert.Contains("text: 无效的操作！", screens[1]);
        Assert.DoesNotContain("onGotPackageListData", offline);
        Assert.Contains("GameState: Running", screens[2]);
        // the code never reached the server, which grants it once
        bool? granted = null;
        UCommon.GetCDKeyData("LEVELUP", (ok, data) => granted = ok);
        EngineHost.Frame();
        Assert.True(granted);
    }

    [Fact]
    public void ServerRewardsReachTheGamesCallback()
    {
        int revives = DataManager.getCount(4);
        // After this reward reply, item 4's count is one lower than before.
        UAldenia.OnGotServerRewardData("{\"status\":1,\"data\":[\"6_4_1\"]}");
        Assert.Equal(revives - 1, DataManager.getCount(4));
    }

    [Fact]
    public void TheLogParameterCheckAsksTheServerAndKeepsItsList()
    {
        Assert.NotNull(UCheckLUG.instance);
        // The check saves a key made of a prefix joined to the device id.
        Assert.True(PlayerPrefs.HasKey("_l_s_k" + SystemInfo.deviceUniqueIdentifier));
    }
}
