/*
 * Holds remote-tunable switches whose inspector values act as defaults. Each property asks
 * USDKUtils.UServerData, or GameHelper for the big button, for a named parameter and falls back to
 * the matching field. With openServerData off, the properties return fixed local values instead.
 * When ButtonPayConfig.s_isGlobalOpen is on, several are forced to set values. One instance
 * survives scene loads and is reached through the static instance.
 */
using System;
using UnityEngine;

public class ServerDataControl : MonoBehaviour
{

	//【是否开启远控】
	public bool openServerData = true;

	//【主界面随机到未解锁人物的概率】
	[ServerDataDesc( "主界面随机到未解锁人物的概率(0-100)" )]
	public int randomRole = 50;

	[ServerDataDesc( "礼包推送TypePackage_TypePos_概率(0-100)_弹出次数" )]
	public string ShowGiftsbox;

	[ServerDataDesc( "代表第a,b关结束界面【礼包-下一关】交换按钮" )]
	public string UIGameResultButtonPush;

	[ServerDataDesc( "暂停、结束界面计费按钮控制【0代表关  1代表开】" )]
	public int PackageGameShow = 0;

	[ServerDataDesc( "代表第a,b关关卡详情推送人物(仅仅是在从游戏内返回大地图界面的时候)" )]
	public string ModelLevelShowRole = "4,6,8,12,15";
 
	[ServerDataDesc( "总开关【0不开  1开】" )]
	public int openAllSwitch = 0;

	[ServerDataDesc( "更改按钮购买字样 【0代表不变  1变领取  2变解锁】" )]
	public int buttonPayConfig = 0;

	[ServerDataDesc( "一键满级改为购买一键满级【0表示不改  1表示改】" )]
	public int buttonBuyQuickUpgrade = 1;

	[ServerDataDesc( "觉醒改为购买觉醒 【0表示不改  1表示改】" )]
	public int buttonBuyWing = 1;

	[ServerDataDesc( "按钮RMB字字体变小体控制【0代表不变  1代表变】" )]
	public int buttonRMBSmall = 0;

	[ServerDataDesc( "礼包界面按钮控制【0:最严格模式 1:修改按钮字为立即领取 2:修改按钮字,并隐藏价格】" )]
	public int ShowBtUI = 0;
   
	[ServerDataDesc( "按钮区域控制【0:关闭大按钮 1:开启大按钮】（五大礼包、翅膀界面、宠物界面、选人界面）" )]
    public int PackageBigButton = 0;

	/// <summary>
	/// Assigned in Awake, so it stays null until a ServerDataControl has woken, and the last one to
	/// wake replaces any earlier one.
	/// </summary>
	public static ServerDataControl instance;
	void Awake()
	{
		DontDestroyOnLoad(this);
		instance = this;
	}

	public bool IsRandomShowRole
	{
		get
		{
			// Random.Range over ints excludes 100 and gives 0..99, so randomRole 50 is a 50%
			// chance, 0 never passes and 100 always does.
			if ( openServerData )
			return UnityEngine.Random.Range(0, 100) < USDKUtils.UServerData.GetServerParamI("randomRole",randomRole);
			return false;
		}
	}

	public string ShowGiftsboxStr
	{
		get
		{
			if ( openServerData )
				return USDKUtils.UServerData.GetServerParamS("ShowGiftsbox",ShowGiftsbox);
			return null;
		}
	}

	public string UIGameResultButtonPushStr
	{
		get
		{
			if ( openServerData )
			return USDKUtils.UServerData.GetServerParamS("UIGameResultButtonPush",UIGameResultButtonPush);
			return null;
		}
	}

	public bool IsPackageGameShow
	{
		get
		{
			if ( openServerData )
			{
				// The global switch forces true before the remote value is read.
				if ( ButtonPayConfig.s_isGlobalOpen )
				{
					return true;
				}
				return (USDKUtils.UServerData.GetServerParamI("PackageGameShow",PackageGameShow) == 1);
			}
			return false;
		}
	}

	public string ModelLevelShowRoleStr
	{
		get
		{
			if ( openServerData )
			return USDKUtils.UServerData.GetServerParamS("ModelLevelShowRole",ModelLevelShowRole);
			return null;
		}
	}

	public bool OpenAllSwitch
	{
		get
		{
			if ( openServerData )
			return (USDKUtils.UServerData.GetServerParamI("openAllSwitch",openAllSwitch) == 1);
			return false;
		}
	}

	public int SpecialTextType
	{
		get
		{
			if ( openServerData )
			{
				if ( ButtonPayConfig.s_isGlobalOpen )
				{
					// The global switch forces mode 1, the claim wording.
					return 1;
				}
				return USDKUtils.UServerData.GetServerParamI("buttonPayConfig",buttonPayConfig);
			}
			return 0;
		}
	}
	public bool IsBuyQuickUpgrade
	{
		get
		{
			if ( openServerData )
			{
				if ( ButtonPayConfig.s_isGlobalOpen )
				{
					return false;
				}
				return (USDKUtils.UServerData.GetServerParamI("buttonBuyQuickUpgrade",buttonBuyQuickUpgrade) == 1);
			}
			// With remote data off, the two buy-prefix switches default to on, while the other
			// booleans default to off.
			return true;
		}
	}

	public bool IsBuyWing
	{
		get
		{
			if ( openServerData )
			{
				if ( ButtonPayConfig.s_isGlobalOpen )
				{
					return false;
				}
				return (USDKUtils.UServerData.GetServerParamI("buttonBuyWing",buttonBuyWing) == 1);
			}
			return true;
		}
	}

	public bool IsRMBSmall
	{
		get
		{
			if ( openServerData )
			{
				if ( ButtonPayConfig.s_isGlobalOpen )
				{
					return true;
				}
				return (USDKUtils.UServerData.GetServerParamI("buttonRMBSmall",buttonRMBSmall) == 1);
			}
			return false;
		}
	}

	public int ShowSpecialTextType
    {
        get
        {
			if ( openServerData )
			{
				if ( ButtonPayConfig.s_isGlobalOpen )
				{
					// The global switch forces mode 2, which the field description ties to changed
					// captions with hidden prices.
					return 2;
				}
				return USDKUtils.UServerData.GetServerParamI("ShowBtUI",ShowBtUI);
			}
			return 0;
        }
    }

    public bool IsBigButton
    {
        get
        {
            if (openServerData)
			{
                if ( ButtonPayConfig.s_isGlobalOpen )
                {
                    return true;
                }
				// Read through GameHelper.GetIntParamNet instead of UServerData, with
				// PackageBigButton as the default.
				return (GameHelper.GetIntParamNet("PackageBigButton",PackageBigButton) == 1);
			}
			return false;
        }
    }
}
