using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The level map of one page of the world map: a node for each of its levels, with the level's
/// number, its saved stars and whether it is open yet. Choosing an open level starts its run; back
/// closes the map for the menu.
/// </summary>
public class LevelMapUI : UPanelBase<LevelMapUI>
{
    public const string c_name = "LevelMapUI";
    public GameObject levelItemPrefab;
    public Transform levelParent;
    internal List<LevelSymbolItem> items = new List<LevelSymbolItem>();

    public static void Show(MapInfo map, bool isPushPackage)
    {
        USingletonMono<UPanelManager>.Instance.OpenPanel(c_name);
        Instance.ShowLevels(map);
    }

    public override void _OnEnable()
    {
        base._OnEnable();
        specialBackFunction = () =>
        {
            HidePanelSelf(false);
            MainUI.Show();
        };
    }

    public static void Hide()
    {
        if (Instance != null)
            Instance.HidePanelSelf(false);
    }

    /// <summary>The map's levels run from its first level to the next map's first, or to the last level.</summary>
    private void ShowLevels(MapInfo map)
    {
        foreach (LevelSymbolItem item in items)
            Destroy(item.gameObject);
        items.Clear();
        List<MapInfo> maps = UIMapManager.instance.maps;
        int end = map.getIndex() + 1 < maps.Count ? maps[map.getIndex() + 1].fromLevel : int.MaxValue;
        for (int level = map.fromLevel; level < end; level++)
        {
            UDataLevelConfig data = DataManagerLevel.getDataByLevel(level);
            if (data == null)
                break;
            LevelSymbolItem item = Instantiate(levelItemPrefab, levelParent).GetComponent<LevelSymbolItem>();
            item.bindMessage(new ModelLevelSimpleMessage(new ModelLevelMessage(data), UPlayerUtils.GetInt(data.id + "LevelStar", 0)));
            items.Add(item);
        }
    }

    /// <summary>
    /// An open level's run starts from the start road, the menu put away; as from the role picker,
    /// only with a role that is owned, else the tip says to buy it.
    /// </summary>
    public void OnClickLevel(int level)
    {
        if (level > ModelLevelCompleteManager.instance.NextChallengeLevel())
            return;
        if (DataManager.getDataCurrent(UDataType.Role) < 0)
        {
            USingletonMono<UPanelManager>.Instance.ShowTips(ULanguageManager.GetString("TipText2"));
            return;
        }
        UGameDataManager.setVal(GameData.GameLevel_Id, level);
        HidePanelSelf(false);
        if (UPanelBase<MainUI>.Instance != null)
            UPanelBase<MainUI>.Instance.HidePanelSelf(false);
        BRAREDORInterface.instance.OnClickStartGame();
    }
}
