/*
 * Plain data holders that URank fills from the ranking reply: the board's remaining time, player
 * count, image URL and entries, plus one user entry whose defaults show until the server fills
 * them.
 */
using System.Collections.Generic;

public class URankData {
    public string overTime;
    public string userCount;
    public string imageUrl;
    public URankUser mSelf;
    public List<URankUser> rankUsers;//排行榜用户数据
}

public class URankUser {
    public string nickName = "--";
    public string userId = "";
    public string score = "0";
    public int rank = 0;
    public bool mySelf = false;//是否是玩家自己

    public void LogShow() {
        HowinLog.Log("nickName:" + nickName + " userId:" + userId + " rank:" + rank + " score:" + score);
    }
}
