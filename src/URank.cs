/*
 * Tracks the player's daily best score and distance and fetches the online ranking. Read runs from
 * Initialize: it resets the stored daily bests when the saved day differs from today, then loads
 * them into highestScore and highestDistance. Daily values are stored encoded with MD5Code, while
 * all-time bests are kept as plain floats under _keep keys. At game over, a score at least as high
 * as the daily best is saved and submitted. GetGameRank stores the callback and parses the server
 * reply into a URankData.
 */
using UnityEngine;
using System.Collections.Generic;
using MiniJSON;
using System;

internal static class URank {

    internal static int highestScore = 0;
    internal static int highestDistance = 0;
    private static URankData mData;
    private static Action<URankData> OnGotRankDataCB;

    //当天的日期，如20261218
    private static int Today {
        get {
            // The invariant culture keeps the digits fixed whatever the device locale.
            return int.Parse(DateTime.Now.ToString("yyyyMMdd", System.Globalization.CultureInfo.InvariantCulture));
        }
    }

    internal static void Initialize() {
        Read();
    }

    private static void Read() {
        //每天排行榜最高分 每天0点重置分数
        if (UPlayerUtils.GetInt("highestScoreDay", -1) != Today) {
            UPlayerUtils.Save("highestScoreDay", Today);
            UPlayerUtils.Save("highestScore", MD5Code.Encode("0"));
            UPlayerUtils.Save("highestDistance", MD5Code.Encode("0"));
        }
        highestScore = int.Parse(MD5Code.Decode(UPlayerUtils.GetString("highestScore", MD5Code.Encode("0"))));
        highestDistance = int.Parse(MD5Code.Decode(UPlayerUtils.GetString("highestDistance", MD5Code.Encode("0"))));
    }
    /// <summary>
    /// Compares with the stored daily best rather than the highestScore field. MaxScore is raised
    /// on its own, so a score of 80 under a daily best of 100 still sets MaxScore if it was below
    /// 80.
    /// </summary>
    private static bool SaveScore(int score) {
        int s = int.Parse(MD5Code.Decode(UPlayerUtils.GetString("highestScore", MD5Code.Encode("0"))));

        HowinLog.Log("SaveScore: highestScore:" + s + " new Score:" + score);
        if (score > MaxScore) {
            MaxScore = score;
        }
        if (score > s) {
            HowinLog.Log("New Record: " + score);
            //每天排行榜最高分
            UPlayerUtils.Save("highestScoreDay", Today);
            UPlayerUtils.Save("highestScore", MD5Code.Encode(score.ToString()));
            highestScore = score;
            return true;
        }
        return false;
    }

    internal static float MaxScore {
        get {
            return UPlayerUtils.GetFloat("highestScore_keep", 0f);
        }
        set {
            UPlayerUtils.Save("highestScore_keep", value);
        }
    }

    internal static float MaxDistance {
        get {
            return UPlayerUtils.GetFloat("highestDistance_keep", 0f);
        }
        set {
            UPlayerUtils.Save("highestDistance_keep", value);
        }
    }

    /// <summary>
    /// Works like SaveScore, but does not write highestScoreDay.
    /// </summary>
    internal static bool SaveDistance(int dis) {
        int s = int.Parse(MD5Code.Decode(UPlayerUtils.GetString("highestDistance", MD5Code.Encode("0"))));

        HowinLog.Log("SaveDistance: highestDistance:" + s + " new Distance:" + dis);
        if (dis > MaxDistance) {
            MaxDistance = dis;
        }
        if (dis > s) {
            HowinLog.Log("New Record: " + dis);
            UPlayerUtils.Save("highestDistance", MD5Code.Encode(dis.ToString()));
            highestDistance = dis;
            return true;
        }
        return false;
    }

    internal static void HandlePlayerScoreOnGameOver(int score) {
        // Equal scores also pass, so the score is submitted again even when SaveScore records
        // nothing new.
        if (highestScore <= score) {
            HowinLog.Log("uploadScore:highestScore:" + highestScore + " score:" + score);
            SaveScore(score);
            UAldenia.Instance.submitRankScore(score);
        }
    }

    /// <summary>
    /// Each call starts a fresh URankData and replaces the stored callback, so only the latest
    /// caller is answered.
    /// </summary>
    internal static void GetGameRank(Action<URankData> callBack) {
        mData = new URankData();
        OnGotRankDataCB = callBack;
        UAldenia.Instance.GetGameRank(OnGotRankData);
    }

    private static void OnGotRankData(string data) {
        HowinLog.Log("data:" + data);
        // An empty reply still answers the caller with the empty data object.
        if (string.IsNullOrEmpty(data)) {
            if (OnGotRankDataCB != null) {
                OnGotRankDataCB(mData);
            }
            return;
        }
        Dictionary<string, object> dict = Json.Deserialize(data) as Dictionary<string, object>;
        // A status other than 1 skips parsing and returns the empty object.
        if (dict["status"].ToString() == "1") {
            dict = dict["data"] as Dictionary<string, object>;
            mData.overTime = dict["time"] + "";

            int time = 0;
            // The time is read as remaining seconds and formatted; a non-numeric time becomes an
            // empty string.
            if (int.TryParse(mData.overTime, out time)) {
                mData.overTime = GetTimeFormatStr(time);
            }
            else {
                mData.overTime = "";
            }
            try {
                mData.userCount = dict["count"] + "";
            }
            catch {
                mData.userCount = "100000+";
            }
            mData.imageUrl = dict["images"].ToString();
            Dictionary<string, object> rankInfo = dict["myrank"] as Dictionary<string, object>;
            List<object> rankInfos = dict["rank"] as List<object>;
            mData.mSelf = new URankUser();
            if (rankInfo != null) {
                mData.mSelf.mySelf = true;
                mData.mSelf.nickName = "我";
                mData.mSelf.score = rankInfo["score"] + "";
                mData.mSelf.rank = int.Parse(rankInfo["rank"] + "");
            }
            else {
                // If the server has no entry for the player, the current daily best is submitted
                // again.
                HandlePlayerScoreOnGameOver(highestScore);
            }

            if (rankInfos.Count > 0) {
                mData.rankUsers = new List<URankUser>();
                // A bad entry ends the loop, and the users parsed before it are kept.
                try {
                    URankUser rankUser;
                    Dictionary<string, object> itemJson =null;
                    for (int i = 0; i < rankInfos.Count; i++) {
                        itemJson = rankInfos[i] as Dictionary<string, object>;
                        rankUser = new URankUser();
                        rankUser.userId = itemJson["uid"] + "";
                        rankUser.nickName = itemJson["nickname"] + "";
                        rankUser.score = itemJson["score"] + "";
                        rankUser.rank = int.Parse(itemJson["rank"] + "");
                        mData.rankUsers.Add(rankUser);
                    }
                }
                catch {
                    Debug.Log("allRankJson error.");
                }
            }
        }
        if (OnGotRankDataCB != null) {
            OnGotRankDataCB(mData);
        }
    }

    private static string GetTimeFormatStr(int time) {
        // Example: 90061 seconds gives 1天1时1分, and anything under a minute gives an empty string.
        int day = time / (60 * 60 * 24);
        int hour = (time - (day * 60 * 60 * 24)) / (60 * 60);
        int min = (time % (60 * 60)) / 60;
        string str = "";
        if (day > 0 || hour > 0 || min > 0) {
            str = day + "天" + hour + "时" + min + "分";
        }
        return str;
    }

}
