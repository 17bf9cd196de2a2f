/*
 * Opening the panel by name enables it, and each enable reruns the refresh coroutine, so the list
 * is rebuilt every time the panel shows; back navigation is routed to OnClose, which hides it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Local ranking: the scores grow as DataManagerRank.RandomScore says, then each row, the player's
/// included, is listed in ranking order through a RankListItem copied from the template.
/// </summary>
public class RankUI : UPanelBase<RankUI> {
    public static string c_name = "RankUI";

    public RankListItem itemTemplate;
    public Transform listParent;
    public RankListItem playerItem;

    private List<RankListItem> items = new List<RankListItem>();

    public static void Show() {
        USingletonMono<UPanelManager>.Instance.OpenPanel(c_name, null);
    }

    public override void _OnEnable()
    {
        base._OnEnable();
        specialBackFunction = OnClose;
        // The template stays hidden so only its copies appear as rows.
        itemTemplate.gameObject.SetActive(false);
        StartCoroutine(Refresh());
    }

    IEnumerator Refresh()
    {
        yield return StartCoroutine(DataManagerRank.instance.RandomScore());
        // Rows from an earlier showing are destroyed first, so reopening does not stack
        // duplicates.
        foreach (RankListItem item in items)
        {
            Destroy(item.gameObject);
        }
        items.Clear();
        // Rankings count from 1 up to getCount inclusive, so a count of 3 gives three rows.
        for (int ranking = 1; ranking <= DataManagerRank.getCount(); ranking++)
        {
            RankListItem item = Instantiate(itemTemplate, listParent, false);
            item.gameObject.SetActive(true);
            item.Init(DataManagerRank.getDataByRanking(ranking));
            items.Add(item);
        }
        playerItem.Init(DataManagerRank.getDataByID(DataManagerRank.getIDStart()));
    }

    public void OnClose() {
        HidePanelSelf(true);
    }

}
