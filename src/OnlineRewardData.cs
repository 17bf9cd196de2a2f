/*
 * Holds one online-reward entry. anaylseData parses both reward strings into lists of alternative
 * item lists. getRewards and getDoubleRewards each return one of those alternatives at random, so
 * anaylseData must run before either of them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class OnlineRewardData
{
    public int index;
    public int time;
    public string rewards;
    public string doubleRewards;
    public int payDoubleID;

    [NonSerialized]
    List<List<Item>> onlineRewards;
    [NonSerialized]
    List<List<Item>> onlineDoubleRewards;

    public void anaylseData()
    {
        onlineRewards = explainString(rewards);
        onlineDoubleRewards = explainString(doubleRewards);
    }

    public List<Item> getRewards()
    {
        // Random.Range with int bounds excludes the upper bound, so any index from 0 to Count-1
        // can be picked.
        return onlineRewards[UnityEngine.Random.Range(0, onlineRewards.Count)];
    }

    public List<Item> getDoubleRewards()
    {
        return onlineDoubleRewards[UnityEngine.Random.Range(0, onlineDoubleRewards.Count)];
    }

    private List<List<Item>> explainString(string rewards)
    {
        List<List<Item>> res = new List<List<Item>>();
        // '#' separates alternatives, ',' separates items and '_' separates id from count, so
        // "1_5,2_3#4_1" gives [[1x5, 2x3], [4x1]]. An item without a '_' part or with a
        // non-numeric part makes this throw.
        string[] lst = rewards.Split('#');
        List<Item> curList;
        foreach (string str in lst)
        {
            curList = new List<Item>();
            string[] lst2 = str.Split(',');
            foreach (string str2 in lst2)
            {
                int id = int.Parse(str2.Split('_')[0]);
                int count = int.Parse(str2.Split('_')[1]);
                curList.Add(new Item { itemId = id, Count = count });
            }
            res.Add(curList);
        }
        return res;
    }
}
