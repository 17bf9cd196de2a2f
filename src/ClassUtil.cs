/*
 * Enums for promotion kinds and slots, ad placement ids passed as ints to ad calls, and role sound
 * clips.
 */
using UnityEngine;
using UnityEngine.UI;

public enum PromotionType
{
    ICON,
    BANNER
}

public enum PromotionPos
{
    NONE,
    选人界面, 
    关卡选择顶部,
    关卡选择按钮,
    复活界面,
    结算界面,
}

public enum AdombADPosition
{
    结算界面=1,
    选人界面 = 2,
    粘性广告 = 3,
}

public enum BannerADPosition
{
    选人界面 = 99
}

public enum RoleAudioClip
{
    选人=1,
    死亡=2,
    复活=3,
    ResurrectedBtn = 复活,
}
