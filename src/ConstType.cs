/*
 * Holds shared sprite names, text labels and coin and diamond price numbers as public static
 * fields. They are ordinary static fields, not const or readonly, so any code can reassign them at
 * runtime and every later reader sees the new value.
 */
using System;
using static GameHelper;
using UnityEngine;

public class ConstType
{
    public static string LIANG_STAR = "gq_liangxingxing";

    public static string AN_STAR = "gq_anxingxing";

    public static string HEI_STAR = "gq_heixingxing";

    public static String PERMANENT_PHYSICAL = "无限";

    public static String WIN_SPRTENAME = "guanqiajiesuan_18";

    public static String LOSE_SPRITENAME = "guanqiajiesuan_1";

    public static String VIP_LINGQU_NAME = "gq_viplingqutext";

    public static String VIP_YILINGQU_NAME = "gq_vipyilingqutext";

    public static String c_lose_spriteName = "allstar_end_";

    public static int physical_coin_price = 2500;

    public static int physical_coin_number = 10;

    public static int physical_diamond_price = 70;

    public ConstType()
    {
    }

  }
