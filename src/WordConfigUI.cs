/// <summary>
/// Supplies fixed Chinese display text and sprite names as compile-time constants, grouped by
/// screen, plus one static award-text method; callers read them by name, with no shared state or
/// call order.
/// </summary>
public class WordConfigUI
    {
    public const string RESURRECTUI_UPGRADE_TIP = "人家需要更厉害的船啦！";
    public const string RESURRECTUI_RESURRECT_TIP = "动感超人，快救救我！";
    public const string FRAGMENT_NOT_ENOUGH = "碎片不足,请到游戏中获取!";
    /// <summary>
    /// These two values are sprite names for level target icons, not display text, so they must
    /// match the sprite names exactly.
    /// </summary>
    public const string GAMERUNUI_BINGGANHE_SPRITENAME = "level_targe_binggan";
    public const string GAMERUNUI_HANBAO_SPRITENAME = "level_targe_hanbao";

    public const string BLOOD_SPRITE_LIGHT = "blood_light";//血的亮的图片名
    public const string BLOOD_SPRITE_DARK = "blood_dark";//血的暗的

    #region RoleUI

    public const string ROLEUI_DONT_HAVE_TIPS = "尚未拥有此角色";

    #endregion

    #region SkinUI

    public const string SKIN_NOTICE_BUY = "您还未购买该装扮，是否立即购买?";
    public const string SKIN_NOTICE_BUY_ROLE = "您还未购买该人物，是否立即购买?";
    public const string NOTICE_UNLOCK_ROLE_BEFORE_SKIN = "当前角色未解锁，是否立刻拥有该人物和皮肤?";
    public const string CANCEL_DOWNLOAD_RIDER_MESSAGE = "坐骑还没有下载完成，是否确认取消下载?";
    /// <summary>
    /// The space between the two characters is part of the label, so any comparison or trimming of
    /// these strings must keep it.
    /// </summary>
    public const string PAY_BUTTON_MESSAGE = "拥 有";
    public const string SKIN_PAY_BUTTON_MESSAGE = "变 身";

    #endregion


    #region 活动UI文字

    public const string BTN_CONTENT_OWNER = "立即拥有";
    public const string BTN_CONTENT_BUY = "立即购买";
    public const string BTN_CONTENT_OWNER_2 = "解 锁";
    public const string BTN_CONTENT_BUY_2 = "购 买";
    public const string BTN_CONTETN_UNLOCK = "解 锁";

    #endregion
    
    /// <summary>
    /// 神秘生物
    /// </summary>
    public const string MYSTERY_CTEATURE = "神秘生物";

    #region 礼包

    /// <summary>
    /// Returns an empty string for any input, including null, because awardStr is never read.
    /// </summary>
    public static string GiveAward(string awardStr)
        {
        return "";
        }

    #endregion
    }
