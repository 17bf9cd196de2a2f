/*
 * Tests the save-backed item data: ownership counts, levels and their caps, coin and money payment
 * through dealPay, and the upgrade tables for wings, mounts, pets, packages, speech and skills. It
 * also covers a run's attack total, the local ranking and the game values that notify listeners.
 * All tests share one persistent save, so a test that needs an item unowned or a set coin total
 * first zeroes that count or sets it with SetCoins. SegmentDataTests checks that segment data
 * round-trips through DataSerializer and that a decoded waypoint modifier still works on a track
 * chunk.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class DataTests
{
    /// <summary>
    /// xUnit builds a new instance for every test, so Boot runs before each one.
    /// </summary>
    public DataTests() { TestSetup.Boot(); }

    /// <summary>
    /// Sets item 2, which this file treats as the coin count, to an exact total by adding the
    /// difference: from 350 to 1234 it adds 884, and a smaller target adds a negative amount.
    /// </summary>
    static void SetCoins(int coins) => DataManager.addCount(2, coins - DataManager.getCount(2));

    [Fact]
    public void OwnershipCountsAndLevelsSurviveARestart()
    {
        UDataRole second = DataManagerRole.getDataByID(101);
        // an earlier run's offers may have bought the role or raised the first one
        DataManager.addCount(101, -DataManager.getCount(101));
        // The first role's level is read before the change because earlier runs may have raised
        // it, and the expected value below is built from it.
        int level = DataManager.getLevel(100);
        Assert.False(DataManager.isGet(second));
        Assert.True(DataManager.isGet(DataManagerRole.getDataByID(100)));

        DataManager.addCount(101, 1);
        // Two levels are added, but the assertion caps the result at 10, so a role already at 9
        // ends at 10, not 11.
        DataManager.addLevel(100, 2);
        SetCoins(1234);

        Assert.True(DataManager.isGet(second));
        Assert.Equal(Mathf.Min(level + 2, 10), DataManager.getLevel(DataManagerRole.getDataByID(100)));
        // a new start on the same save folder reads them back
        Assert.Contains("coins: 1234", TestSetup.RunStart("screen\nquit\n"));
    }

    [Fact]
    public void CoinPriceIsPaidFromTheSaveAndTooFewCoinsFailWithTheTip()
    {
        UDataMountConfig mount = DataManagerMount.getDataByID(8002);
        UDataMountConfig other = DataManagerMount.getDataByID(8003);
        // an earlier run's offer may have bought either
        DataManager.addCount(8002, -DataManager.getCount(8002));
        DataManager.addCount(8003, -DataManager.getCount(8003));
        // With 1000 coins, buying mount 8002 leaves 200, so its price is 800; the second purchase
        // then has only 200 to draw on.
        SetCoins(1000);
        bool? answer = null;
        // dealPay reports through its callback, and answer starts null, so a callback that never
        // runs also fails Assert.True.
        DataManager.dealPay(mount, UDealPayReason.IsNotGet, ok => answer = ok, PagesId.人物);
        Assert.True(answer);
        Assert.Equal(200, DataManager.getCount(2));
        Assert.True(DataManager.isGet(mount));

        // Mount 8003 costs more than the 200 left, so the pay fails, the coins stay at 200 and the
        // mount stays unowned.
        DataManager.dealPay(other, UDealPayReason.IsNotGet, ok => answer = ok, PagesId.人物);
        Assert.False(answer);
        Assert.Equal(200, DataManager.getCount(2));
        Assert.False(DataManager.isGet(other));
        // The failure shows its tip on a Tips Text under the panel manager, and that object must
        // also be active.
        Text tips = UPanelManager.Instance.transform.Find("Tips").GetComponent<Text>();
        Assert.Equal("金币不足", tips.text);
        Assert.True(tips.gameObject.activeInHierarchy);
    }

    [Fact]
    public void MoneyPriceAsksThePaymentServiceAndIsGrantedOnlyWhenPaid()
    {
        UDataRole third = DataManagerRole.getDataByID(102);
        var answers = new List<bool>();
        // Role 102 has a money price, so dealPay goes to the payment service; with no paid answer
        // it reports false after the short wait and the role is not granted.
        DataManager.dealPay(third, UDealPayReason.BuyRole, answers.Add, PagesId.人物);
        EngineHost.Wait(0.2f);
        Assert.Equal(new[] { false }, answers);
        Assert.False(DataManager.isGet(third));

        // a test alone may answer paid, the way the SDK calls back on success
        DataManager.dealPay(third, UDealPayReason.BuyRole, answers.Add, PagesId.人物);
        // Sending handleResult with "1" to the UAldenia object answers the pending pay as paid, so
        // true joins the earlier false in the list and the role becomes owned.
        GameObject.Find("UAldenia").SendMessage("handleResult", "1");
        Assert.Equal(new[] { false, true }, answers);
        Assert.True(DataManager.isGet(third));
        EngineHost.Wait(0.2f);
    }

    [Fact]
    public void LevelsStopAtTheTopAndUnknownItemsHaveNoPrice()
    {
        UDataEquip equip = DataManagerEquip.getDataByID(4002);
        // Adding 99 levels to equipment 4002 stops at its top level of 5, and isMaxLevel then
        // reports true.
        DataManager.addLevel(4002, 99);
        Assert.Equal(5, DataManager.getLevel(equip));
        Assert.True(DataManager.isMaxLevel(equip));

        Assert.Null(DataManagerRole.getDataByID(999));
        // Item 20 has no price for the IsNotGet reason, so getPayItem gives null and dealPay
        // answers false through its callback.
        Assert.Null(DataManager.getPayItem(DataManagerItem.getDataByID(20), UDealPayReason.IsNotGet));
        bool? answer = null;
        DataManager.dealPay(DataManagerItem.getDataByID(20), UDealPayReason.IsNotGet, ok => answer = ok, PagesId.人物);
        Assert.False(answer);
    }

    [Fact]
    public void WingAndMountUpgradesComputeFromTheTables()
    {
        UDataWingsConfig wing = DataManagerWing.getDataByID(9003);
        // Adding 10 attack to wing 9003 brings it to 20 and its attack level to 2, and the wing's
        // getRole resolves to the same role 102 instance.
        wing.addAttack(10);
        Assert.Equal(20, wing.getAttack());
        Assert.Equal(2, wing.getProperty(DataManagerWing.TypeProperty.AttackLevel));
        Assert.Same(DataManagerRole.getDataByID(102), wing.getRole());

        // feeding 250 with 100 per level: two levels up and 50 left over
        UDataMountConfig mount = DataManagerMount.getDataByID(8001);
        // Starting from level 1, the 250 makes two full steps to level 3, and the table gives 140
        // HP at level 3.
        mount.addProperty(DataManagerMount.TypeProperty.MountHPProgress, 250);
        Assert.Equal(3, mount.getProperty(DataManagerMount.TypeProperty.MountHPLevel));
        Assert.Equal(50, mount.getProperty(DataManagerMount.TypeProperty.MountHPProgress));
        Assert.Equal(140, mount.getHPByLevel(3));
        // at the top level the progress stays full
        mount.addProperty(DataManagerMount.TypeProperty.MountHPProgress, 1000);
        // The extra 1000 runs past the top level of 5, where progress is held at a full 100
        // instead of keeping the remainder.
        Assert.Equal(5, mount.getProperty(DataManagerMount.TypeProperty.MountHPLevel));
        Assert.Equal(100, mount.getProperty(DataManagerMount.TypeProperty.MountHPProgress));
    }

    [Fact]
    public void AOneKeyUpgradeOfAMountOrAWingRaisesTheStatsTheirTablesRead()
    {
        UDataMountConfig mount = DataManagerMount.getDataByID(8003);
        UDataWingsConfig wing = DataManagerWing.getDataByID(9001);
        int attack = wing.getAttack();
        // Item 1 is set to exactly 60 so both one-key upgrades can be paid from it, and each
        // callback asserts its own success.
        DataManager.addCount(1, 60 - DataManager.getCount(1));
        DataManager.dealPay(mount, UDealPayReason.isMaxLevel, ok => Assert.True(ok), PagesId.失败界面);
        DataManager.dealPay(wing, UDealPayReason.isMaxLevel, ok => Assert.True(ok), PagesId.失败界面);
        // The mount ends at level 5 and IsMaxLevelMountAll reports true.
        Assert.Equal(5, mount.getProperty(DataManagerMount.TypeProperty.MountHPLevel));
        Assert.True(mount.IsMaxLevelMountAll());
        // from level 1 to its top, 5: four steps of the wing's attack
        Assert.Equal(attack + 4 * wing.attackInc, wing.getAttack());
    }

    [Fact]
    public void PetChainsPackagesSpeechAndSkillsReadTheTables()
    {
        UDataPetConfig first = DataManagerPetConfig.getDataByID(54);
        // Pet 54 is its own current form until pet 55 is owned; after that, getPetCurrent moves to
        // 55, which is also its second evolution, and getPetPre of 54 gives 52.
        Assert.Same(first, first.getPetCurrent());
        DataManager.addCount(55, 1);
        Assert.Same(DataManagerPetConfig.getDataByID(55), first.getPetCurrent());
        Assert.Same(DataManagerPetConfig.getDataByID(55), first.getPetByEvolution(2));
        Assert.Same(DataManagerPetConfig.getDataByID(52), first.getPetPre());

        // the first package counts as bought once both of its items are owned
        UDataPackageConfig package = DataManagerPackage.getDataByID(120);
        Assert.Equal(2, package.getListItem().Count);
        // an offer bought at the end of an earlier run may own the equipment already
        DataManager.addCount(4001, -DataManager.getCount(4001));
        // With 4001 zeroed the package is not owned, and owning one 4001 completes it, so the
        // package's other item must already be owned in this save.
        Assert.False(DataManagerPackage.isGetPackage(package));
        DataManager.addCount(4001, 1);
        Assert.True(DataManagerPackage.isGetPackage(package));

        // Speech 500 parses into two lines, each carrying an icon, content, position and role
        // name.
        SpeakContentAttribute[] lines = DataManagerSpeak.getDataByID(500).GetSpeakContents();
        Assert.Equal(2, lines.Length);
        Assert.Equal("icon0", lines[0].iconName);
        Assert.Equal("你好", lines[0].content);
        Assert.Equal(2, lines[1].posId);
        Assert.Equal("101", lines[1].roleName);

        UDataSkill skill = DataManagerSkill.getDataByID(300);
        // Skill 300's tables give a cool-down of 9 at level 2 and 3 uses at level 3.
        Assert.Equal(9f, skill.GetCDTimeByLevel(2));
        Assert.Equal(3, skill.GetSkillCountByLevel(3));
    }

    [Fact]
    public void ARunsAttackAddsItsRoleEquipmentWingAndMount()
    {
        // Equipment 4003 is zeroed so the first run starts with no equipment.
        DataManager.addCount(4003, -DataManager.getCount(4003));
        TestSetup.StartRun(role: 101);
        // role 60 at level 1, its wing 10, no equipment or mount yet
        Assert.Equal(70, BRAREDORInterface.instance.GetPlayerMaxAttack());
        DataManager.addCount(4003, 1);
        TestSetup.StartRun(role: 101, mount: 8002);
        // Owning 4003 and starting with mount 8002 add 20 and 30, for 120 in all.
        Assert.Equal(70 + 20 + 30, BRAREDORInterface.instance.GetPlayerMaxAttack());
        // getEquipNext of 4003 gives the 4004 instance from the same table.
        Assert.Same(DataManagerEquip.getDataByID(4004), DataManagerEquip.getEquipNext(DataManagerEquip.getDataByID(4003)));
    }

    [Fact]
    public void LocalRankingChecksNamesAndSortsByScore()
    {
        // A name with spaces is rejected and so is Alice; Runner1 is accepted and marks the player
        // as named.
        Assert.False(DataManagerRank.setNameByID(1000, "no spaces"));
        Assert.False(DataManagerRank.setNameByID(1000, "Alice"));
        Assert.True(DataManagerRank.setNameByID(1000, "Runner1"));
        Assert.True(DataManagerRank.PlayerIsNamed());

        // A new score of 300000 returns 1, while a lower one returns -1 and the stored score
        // stays.
        Assert.Equal(1, DataManagerRank.setScoreByID(1000, 300000));
        // a lower score is not saved
        Assert.Equal(-1, DataManagerRank.setScoreByID(1000, 10));
        // Rankings run from 1 to getCount, so the loop compares each adjacent pair and checks that
        // scores never rise going down the list.
        for (int ranking = 1; ranking < DataManagerRank.getCount(); ranking++)
            Assert.True(DataManagerRank.getDataByRanking(ranking).score >= DataManagerRank.getDataByRanking(ranking + 1).score);
    }

    [Fact]
    public void GameDataValuesNotifyTheirListenersAndResetAtTheStart()
    {
        var events = new List<string>();
        // The listener records old>new for each change it hears.
        System.EventHandler<UGameEvent> listener = (sender, e) => events.Add(e.oldValue + ">" + e.newValue);
        UGameDataManager.setVal(GameData.Tmp_Data2, 1);
        UGameDataManager.addListener(GameData.Tmp_Data2, listener);
        // Adding 2 to 1 fires once as 1>3; setting 3 again gives no event, and the change to 4
        // comes after removal, so one entry is left.
        UGameDataManager.addVal(GameData.Tmp_Data2, 2);
        UGameDataManager.setVal(GameData.Tmp_Data2, 3);
        UGameDataManager.removeListener(GameData.Tmp_Data2, listener);
        UGameDataManager.setVal(GameData.Tmp_Data2, 4);
        Assert.Equal(new[] { "1>3" }, events);

        UGameDataManager.setVal(GameData.PickUp_Id, 7);
        // OnStartGame zeroes PickUp_Id but leaves Tmp_Data2 at 4.
        UGameDataManager.OnStartGame();
        Assert.Equal(0, UGameDataManager.getVali(GameData.PickUp_Id));
        Assert.Equal(4, UGameDataManager.getVali(GameData.Tmp_Data2));
    }
}

public class SegmentDataTests
{
    [Fact]
    public void SegmentDataGoesToBytesAndBackByKey()
    {
        // Plain fields, a Vector3 and a nested array round-trip, and the unset
        // bossAngryAttackRandom comes back null, not empty.
        var boss = new BossControlData { bossId = 7, HP = 250, localPos = new Vector3(1, 2, 3), localRot = Quaternion.Euler(0, 90, 0) };
        boss.bossAttackRandom = new[] { new BossAttackRandomData { attackId = 2, rate = 0.25f } };
        byte[] bytes = DataSerializer.Serialize(boss, DefaultDataSerializableFactory<BossControlData>.Instance);
        var copy = (BossControlData)DataSerializer.Deserialize(bytes, DefaultDataSerializableFactory<BossControlData>.Instance);
        Assert.Equal(7, copy.bossId);
        Assert.Equal(250, copy.HP);
        Assert.Equal(new Vector3(1, 2, 3), copy.localPos);
        Assert.Equal(2, copy.bossAttackRandom[0].attackId);
        Assert.Null(copy.bossAngryAttackRandom);

        // the factory's type number picks the class back
        var lighting = new WaypointModifierCaveLighting { lightsDistance = 4 };
        // The bytes written through WaypointModifierFactory carry the type number, so Deserialize
        // returns a WaypointModifierCaveLighting with its distance intact.
        IDataSerializable read = DataSerializer.Deserialize(DataSerializer.Serialize(lighting, WaypointModifierFactory.Instance), WaypointModifierFactory.Instance);
        Assert.Equal(4f, Assert.IsType<WaypointModifierCaveLighting>(read).lightsDistance);

        // a light once the distance, counted one gap ahead, passes 4 beyond the last light
        var chunk = new GameObject("chunk").AddComponent<TrackChunk>();
        chunk.interpolatedWaypoints = new TrackWaypoint[5];
        // Five waypoints sit at distances 0, 2, 4, 6 and 8.
        for (int i = 0; i < 5; i++) chunk.interpolatedWaypoints[i] = new TrackWaypoint { trackDistanceAbsolute = 2 * i };
        ((WaypointModifier)read).Modify(chunk);
        Color32 lit = Color.white, dark = Color.gray;
        // Only waypoints 0 and 3, at distances 0 and 6, come out white and the rest gray, compared
        // on the green channel.
        Assert.Equal(new[] { lit.g, dark.g, dark.g, lit.g, dark.g }, System.Array.ConvertAll(chunk.interpolatedWaypoints, w => w.trackColor.g));
    }
}
