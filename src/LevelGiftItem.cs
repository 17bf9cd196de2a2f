/*
 * Holds serializable level-gift settings: level, sprite name, display name, counts and reward
 * item.
 */
using System;

[Serializable]
public class LevelGiftItem
{
    public int level = 1;
    public string spriteName = "";
    public int size;
    public string showName;
    public int count = 10;
    public int rewardItemId = 1;
    public int rewardCount = 1;
}
