//同步数据索引
public class DynamicData
{
    /// <summary>
    /// All four are static, so they start at zero and keep their values until code assigns them
    /// again. They are shared by every user of DynamicData.
    /// </summary>
    public static float RunScore = 0f;
    public static float RunDistance = 0f;
    public static float RunTime = 0f;
    public static float UsePropTime = 0f;

}

//游戏数据
public class GameData
{
    //初始化 静态数据存储
    public static void Initialize()
    {
    }

    public static void ResetInGame()
    {
    }

    //静态索引遍历
    public static int PickUp_Id = 2;
    /// <summary>
    /// Like PickUp_Id above, these are public static fields, not const or readonly, so any code can
    /// change their values at run time.
    /// </summary>
    public static int Role_Id = 4;
    public static int Weapon_Id = 5;
    public static int Pet_Id = 6;
    public static int PetSkin_Index = 7;
    public static int Driver_Id = 8;
    public static int Kill_NPC = 20;
    public static int GameLevel_Id = 21;
    public static int Tmp_Data2 = 30;
    public static int Collect_Item = 1001; //收集道具总数
    public static int Resurrect_Count = 1002;
}
