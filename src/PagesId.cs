/// <summary>
/// Holds one integer ID per page as public static fields that are not readonly, so any code can
/// reassign them at run time.
/// </summary>
public class PagesId
{
    public static int 人物 = 2;
    public static int 宠物 = 3;
    public static int 坐骑 = 4;
    public static int 武器 = 6;
    public static int 翅膀 = 5;
    public static int 备战 = 11;
    public static int 商店 = 9;
    public static int 人物二次确认 = 10;
    public static int 建造详情 = 14;
    public static int 关卡选择 = 1;
    public static int 关卡详情 = 13;
    public static int 人物礼包 = 31;
    public static int 宠物礼包 = 30;
    public static int 坐骑礼包 = 33;
    public static int 超级觉醒礼包 = 34;
    public static int 最强铠甲 = 32;
    /// <summary>
    /// Shares the value 1 with 关卡选择, 暂停界面 and 运行界面, so comparing IDs cannot tell these four pages
    /// apart.
    /// </summary>
    public static int 胜利界面 = 1;
    public static int 失败界面 = 17;
    public static int 暂停界面 = 1;
    public static int 运行界面 = 1;
    public static int 死亡复活界面 = 18;
    public static int 坐骑食物界面 = 7;
    public static int 武器推送界面 = 16;
    public static int 宠物推送界面 = 15;
    public static int 坐骑推送界面 = 19;
}
