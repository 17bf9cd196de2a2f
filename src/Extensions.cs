/*
 * Unity helpers that clear and fill UI parent transforms, config records that split '#'-separated
 * entries of '_'-separated fields into parallel lists, and an abstract adapter that a list view
 * queries for counts, items and objects. Assign the record strings before calling init, because
 * init is the only step that turns them into lists.
 */
using UnityEngine;
using System.Collections.Generic;

public static class Extensions
{
    /// <summary>
    /// Destroy is deferred to the end of the frame, so childCount stays fixed during the loop and
    /// every index is visited, but the children still exist until the frame ends.
    /// </summary>
    public static void DeleteAllChild(this Transform t)
    {
        for (int i = 0; i < t.childCount; i++)
        {
            GameObject.Destroy(t.GetChild(i).gameObject);
        }
    }

    public static void RefreshUIGrid(this Transform t)
    {
    }

    /// <summary>
    /// Throws on null or non-numeric text: "12" gives 12, but "12a" throws a FormatException.
    /// </summary>
    public static int ToInt(this string s)
    {
        return int.Parse(s);
    }

    /// <summary>
    /// Creates one prefab instance per list entry under t, without reading the entries' contents.
    /// When isZero is true the scale is zero, so the new objects start with no visible size.
    /// </summary>
    public static void AddItemToGrid(this Transform t, GameObject prefab, List<Item> items,bool isZero)
    {
        GameObject tempObj;
        foreach (Item item in items)
        {
            tempObj = GameObject.Instantiate(prefab, Vector3.zero, Quaternion.identity);
            // Setting parent this way keeps the world position, which is why localPosition is
            // reset to zero afterwards.
            tempObj.transform.parent = t;
            tempObj.transform.localScale = isZero ? Vector3.zero : Vector3.one;
            tempObj.transform.localPosition = Vector3.zero;
        }
    }

    public static void AddItemToGrid(this Transform t, GameObject prefab, List<string> items)
    {
        GameObject tempObj;
        foreach (string item in items)
        {
            tempObj = GameObject.Instantiate(prefab, Vector3.zero, Quaternion.identity);
            // Find returns null when the prefab has no child named Number, and this line then
            // throws.
            tempObj.transform.Find("Number").gameObject.SetActive(false);
            tempObj.transform.parent = t;
            tempObj.transform.localScale = Vector3.one;
        }
    }
}

public class PrivilegeItem
{
    public int ID;
    public string infostring = "";
    public List<int> m_itemSpecies = new List<int>();
    public List<int> m_itemNumbers = new List<int>();
    /// <summary>
    /// 免费状态
    /// </summary>
    public List<float> m_itemProbabilityForFree = new List<float>();
    /// <summary>
    /// 钻石状态
    /// </summary>
    public List<float> m_itemProbabilityForDiamond = new List<float>();
    /// <summary>
    /// 金币状态
    /// </summary>
    public List<float> m_itemProbabilityForCoin = new List<float>();
    /// <summary>
    /// For "1_5_60_50_40#2_3_40_50_60" this gives species [1,2], numbers [5,3], free [60,40], coin
    /// [50,50] and diamond [40,60]. The lists are appended to and never cleared, so a second call
    /// duplicates every entry.
    /// </summary>
    public void init()
    {
        if (!string.IsNullOrEmpty(infostring))
        {
            foreach (string childstr in infostring.Split('#'))
            {
                // An entry with fewer than three fields throws IndexOutOfRangeException. Fields
                // that fail to parse are skipped, which can leave the parallel lists with
                // different lengths.
                string[] strs = childstr.Split('_');
                int tempInt;
                float tempFloat;
                if (int.TryParse(strs[0], out tempInt))
                {
                    m_itemSpecies.Add(tempInt);
                }
                if (int.TryParse(strs[1], out tempInt))
                {
                    m_itemNumbers.Add(tempInt);
                }
                if (float.TryParse(strs[2], out tempFloat))
                {
                    m_itemProbabilityForFree.Add(tempFloat);
                }
                if (strs.Length > 3 && float.TryParse(strs[3], out tempFloat))
                {
                    m_itemProbabilityForCoin.Add(tempFloat);
                }
                if (strs.Length > 4 && float.TryParse(strs[4], out tempFloat))
                {
                    m_itemProbabilityForDiamond.Add(tempFloat);
                }
            }
            {
                // Each mode's percentages must total exactly 100, otherwise only an error is
                // logged; free 60+40 passes. A mode with no entries sums to 0 and is reported as
                // well.
                float tempfloat = 0;
                int listCount = m_itemProbabilityForFree.Count;
                for (int i = 0; i < listCount; i++)
                {
                    tempfloat += m_itemProbabilityForFree[i];
                }
                if (tempfloat != 100)
                {
                    HowinLog.Error("ID==" + ID + "_免费奖励物品概率和为 == " + tempfloat + "——————请修正");
                }
                tempfloat = 0;
                listCount = m_itemProbabilityForCoin.Count;
                for (int i = 0; i < listCount; i++)
                {
                    tempfloat += m_itemProbabilityForCoin[i];
                }
                if (tempfloat != 100)
                {
                    HowinLog.Error("ID==" + ID + "_金币奖励物品概率和为 == " + tempfloat + "——————请修正");
                }
                tempfloat = 0;
                listCount = m_itemProbabilityForDiamond.Count;
                for (int i = 0; i < listCount; i++)
                {
                    tempfloat += m_itemProbabilityForDiamond[i];
                }
                if (tempfloat != 100)
                {
                    HowinLog.Error("ID==" + ID + "_钻石奖励物品概率和为 == " + tempfloat + "——————请修正");
                }
            }
        }
    }
}

public class TaskCardsItem
{
    public int ID = 1;
    public string taskStrs = "";
    public string rewardStrs = "";
    public List<string> m_taskInfoList;
    public List<int> m_taskItemIDList;
    public List<int> m_taskNumberList;
    public List<int> m_rewardItemIDList;
    public List<int> m_rewardNumberList;
    /// <summary>
    /// Every list is recreated first, so repeated calls replace the results rather than add to
    /// them.
    /// </summary>
    public void init()
    {
        m_taskInfoList = new List<string>();
        m_taskItemIDList = new List<int>();
        m_taskNumberList = new List<int>();
        if (!string.IsNullOrEmpty(taskStrs))
        {
            foreach (string str in taskStrs.Split('#'))
            {
                // Task entries read info_itemID_count. For "kill_3_10", info is "kill", the ID is
                // 3 and the count is 10. The info text is stored even when empty, and fewer than
                // three fields throws.
                string[] strs = str.Split('_');
                m_taskInfoList.Add(strs[0]);
                int tempInt;
                if (int.TryParse(strs[1], out tempInt))
                {
                    m_taskItemIDList.Add(tempInt);
                }
                if (int.TryParse(strs[2], out tempInt))
                {
                    m_taskNumberList.Add(tempInt);
                }
            }
        }
        m_rewardItemIDList = new List<int>();
        m_rewardNumberList = new List<int>();
        if (!string.IsNullOrEmpty(rewardStrs))
        {
            foreach (string str in rewardStrs.Split('#'))
            {
                // Reward entries read itemID_count: "101_2#102_5" gives IDs [101,102] and counts
                // [2,5].
                string[] strs = str.Split('_');
                int tempInt;
                if (int.TryParse(strs[0], out tempInt))
                {
                    m_rewardItemIDList.Add(tempInt);
                }
                if (int.TryParse(strs[1], out tempInt))
                {
                    m_rewardNumberList.Add(tempInt);
                }
            }
        }
    }
}
public class TaskCardsData
{
    public int itemID;
    public int itemNumber;
}
/// <summary>
/// A data source for a list view: subclasses report the count, the item and the GameObject for each
/// index, and fill obj in OnItem.
/// </summary>
public abstract class ListAdapter
{
    public bool isDirty = false;
    public abstract void OnItem(int index, int viewIndex, GameObject obj);
    public abstract int getCount();
    public abstract object getItem(int index);
    public abstract GameObject getGameObejct(int index);
    /// <summary>
    /// Only sets isDirty to true; this class never resets it.
    /// </summary>
    public void OnNotify()
    {
        isDirty = true;
    }
    /// <summary>
    /// Returns true by default; subclasses can override it to return false until they are ready.
    /// </summary>
    public virtual bool isInitFinish() { return true; }
}
