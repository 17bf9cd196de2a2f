/*
 * Drives one pay button. The caller supplies price data, a predicate and two captions, and Refresh
 * picks the cost to show: coin, diamond, money or a free caption. It then fills the icon, price
 * and caption widgets. The caption goes through remote switches read from PushControl that swap or
 * prefix its purchase wording, and another switch shrinks the money label. Coin and diamond item
 * data are looked up once and shared by all buttons.
 */
using UnityEngine;
using UnityEngine.UI;

public class PayButtonConfig : MonoBehaviour
{
	private const string c_stringMoney = null;

    [HowinInspectorLabel("按钮上显示文本")]
	public Text m_labelButton;

    [HowinInspectorLabel("人民币Obj")]
	public GameObject m_objectRMB;
    [HowinInspectorLabel("人民币图片")]
	public Image m_spriteRMB;
    [HowinInspectorLabel("人民币价格显示文本")]
	public Text m_labelRMB;

    [HowinInspectorLabel("金币钻石Obj")]
	public GameObject m_objectPay;
    [HowinInspectorLabel("金币钻石图片")]
	public Image m_spritePay;
    [HowinInspectorLabel("金币钻石数量显示文本")]
	public Text m_labelPay;

	public GameObject m_objectNumber;
	public Text m_labelNumber;

    [HowinInspectorLabel("碎片显示Obj")]
	public GameObject m_objectFragment;
    [HowinInspectorLabel("碎片图片")]
	public Image m_spriteFragment;
    [HowinInspectorLabel("碎片数量显示文本")]
	public Text m_labelFragment;

	public string m_stringFreeUnlock = "免费解锁";
	public string m_stringFreeReborn = "免费进化";
	public string m_stringFreeQuickReborn = "免费一键进化";
	public string m_stringFreeUpgrade = "免费升级";
	public string m_stringFreeQuickUpgrade = "免费一键升级";
	public string m_stringReborn = "复活";

	/// <summary>
	/// Guards a one-time capture of the money label's designed sizes, so the shrink in RefreshPay
	/// always subtracts from those sizes rather than compounding on each refresh.
	/// </summary>
	private bool m_isFirstTime = true;
	private int m_IFontRMB = 0;
	private int m_IFontRMBMax = 0;

	private CallBack_Bool_V m_callback;
	private UPayItem m_payConfig;
	private string m_stringPrice;
	private string m_stringPriceNot;
	private int m_Level;
	private TypeButtonPay m_type;
	private static UDataItem _itemCoin;
	private static UDataItem _itemDiamond;
	/// <summary>
	/// Cached statically across all buttons; a null lookup result is not stored, so it is tried
	/// again on the next access.
	/// </summary>
	private static UDataItem s_itemCoin
	{
		get
		{
			if ( _itemCoin == null )
			{
				_itemCoin = DataManagerItem.getDataByID((int)EItemID.Coin);
			}
			return _itemCoin;
		}
	}
	private static UDataItem s_itemDiamond
	{
		get
		{
			if ( _itemDiamond == null )
			{
				_itemDiamond = DataManagerItem.getDataByID((int)EItemID.Diamond);
			}
			return _itemDiamond;
		}
	}

    /// <summary>
    /// Reads ServerDataControl.OpenAllSwitch, which is false whenever remote data is turned off
    /// there.
    /// </summary>
    public static bool s_isGlobalOpen
    {
        get
        {
            return ServerDataControl.instance.OpenAllSwitch;
        }
    }
    // 1:ui上说领取
    public static int s_typeShowSpecialText
    {
        get
        {
			return PushControl.Instance.GetButtonPayConfigValue();
        }
    }
    // 1:开始变小
	public static bool s_isRMBSmall
    {
        get
        {
			return (PushControl.Instance.GetbuttonRMBSmallValue() == 1);
        }
    }
    // 1:开启购买
    public static bool s_isCardCUBuy
    {
        get
        {
            if (s_isGlobalOpen)
            {
                return false;
            }
            return GameHelper.GetIntParamNet("buttonBuyCU", 1) == 1;
        }
    }

	public static bool s_isBuyQuickUpgrade
    {
        get
        {
			return (PushControl.Instance.GetButtonBuyQuickUpGradeValue() == 1);
        }
    }
    public static bool s_isBuyWing
    {
        get
        {
			return (PushControl.Instance.GetButtonBuyWingValue() == 1);
        }
    }

	/// <summary>
	/// Must run before Refresh does anything, because Refresh returns early while no predicate is
	/// set. The first call also records the money label sizes.
	/// </summary>
	public void init(UPayItem payItem, CallBack_Bool_V callbackPrice, string stringPrice = "购买", string stringPriceNot = "", TypeButtonPay type = TypeButtonPay.None, int Level = 0)
	{
		m_payConfig = payItem;
		m_callback = callbackPrice;
		m_stringPrice = stringPrice;
		m_stringPriceNot = stringPriceNot;
		m_Level = Level;
		m_type = type;
		if ( m_isFirstTime )
		{
			m_isFirstTime = false;
			if ( m_labelRMB != null )
			{
				m_IFontRMB = m_labelRMB.fontSize;
				m_IFontRMBMax = m_labelRMB.resizeTextMaxSize;
			}
		}
		Refresh();
	}

	public void Refresh()
	{
		if (m_callback == null) return;
		// The predicate chooses between the priced path and the stringPriceNot caption; an empty
		// caption hides the whole button in RefreshPay.
		if ( m_callback() )
		{
			if ( m_payConfig == null )
			{
				RefreshPay("","",m_stringPrice,"","");
			}
			else if ( m_payConfig.priceInCoin > 0 )
			{
				RefreshPay(s_itemCoin.icon, "X" + m_payConfig.priceInCoin, m_stringPrice,"");
			}
			else if ( m_payConfig.priceInDiamond > 0 )
			{
				RefreshPay(s_itemDiamond.icon, "X" + m_payConfig.priceInDiamond, m_stringPrice,"");
			}
			else if ( m_payConfig.priceInRMB > 0 )
			{
				// A money price shows in the money label as the amount plus the yuan sign, e.g. 6
				// becomes "6元". payKind and price stay empty, so the coin/diamond group is hidden.
				RefreshPay("", "", m_stringPrice, null, m_payConfig.priceInRMB + "元");
			}
			else
			{
				// When every price is zero, the type picks a free caption; any other type falls
				// back to the coin icon with "X0" and the normal caption.
				switch ( m_type )
				{
					case TypeButtonPay.Unlock:
						RefreshPay("","",m_stringFreeUnlock,"","");
						break;
					case TypeButtonPay.Upgrade:
						RefreshPay("","",m_stringFreeUpgrade,"","");
						break;
				case TypeButtonPay.Reborn:
					RefreshPay("", "", m_stringFreeReborn, "", "");
					break;
				case TypeButtonPay.QuickReborn:
					RefreshPay("", "", m_stringFreeQuickReborn, "", "");
					break;
				case TypeButtonPay.QuickUpgrade:
					RefreshPay("", "", m_stringFreeQuickUpgrade, "", "");
					break;
					default:
						RefreshPay(s_itemCoin.icon, "X0", m_stringPrice,"");
						break;
				}
			}
		}
		else
		{
			this.RefreshPay("","", m_stringPriceNot, "", "");
		}
	}
		
	private void RefreshPay(string payKind, string price, string button, string rmbSprite = "", string rmbPrice = "")
	{
		// A null or empty caption hides the button and leaves all other widgets as they were.
		if ( string.IsNullOrEmpty(button) )
		{
			gameObject.SetActive(false);
		}
		else
		{
			gameObject.SetActive(true);
			if ( m_objectRMB != null )
			{
				// The money group is visible only when a money price was passed, but its label is
				// still set below; with no price it reads just "购买".
				m_objectRMB.SetActive(!string.IsNullOrEmpty(rmbPrice));
			}
			if ( m_spriteRMB != null )
			{
				GameHelper.SetSpriteCustom(m_spriteRMB, rmbSprite);
			}
			if ( m_labelRMB != null )
			{
				m_labelRMB.text = rmbPrice + "购买";
				if ( s_isRMBSmall )
				{
					// Shrinks both sizes by 16 from the values captured at first init. fontSize
					// never drops below 1 and the max auto-size never drops below the label's
					// minimum, so sizes of 40 and 50 become 24 and 34.
					m_labelRMB.fontSize = Mathf.Max(1, m_IFontRMB - 16);
					m_labelRMB.resizeTextMaxSize = Mathf.Max(m_labelRMB.resizeTextMinSize, m_IFontRMBMax - 16);
				}
				else
				{
					m_labelRMB.resizeTextMaxSize = m_IFontRMBMax;
					m_labelRMB.fontSize = m_IFontRMB;
				}
			}
			if ( m_objectPay != null )
			{
				// The group shows if either an icon name or a count is given; the icon Image is
				// disabled on its own when no icon name is passed.
				m_objectPay.SetActive(!string.IsNullOrEmpty(payKind) || !string.IsNullOrEmpty(price));
			}
			if ( m_spritePay != null )
			{
				m_spritePay.enabled = !string.IsNullOrEmpty(payKind);
				GameHelper.SetSpriteCustom(m_spritePay, payKind);
			}
			if ( m_labelPay != null )
				m_labelPay.text = price;
			if ( m_labelButton != null )
			{
				switchButtonText(m_labelButton, button);
			}
		}
	}

	/// <summary>
	/// Rewrites the caption per remote settings: mode 1 swaps 购/买 for 领/取 and mode 2 for 解/锁. A
	/// swap happens only when both characters appear somewhere in the text.
	/// </summary>
	private void switchButtonText(Text txt, string stringText)
	{
		if ( string.IsNullOrEmpty(stringText) )
		{
			txt.text = stringText;
			return;
		}
		string d_str;
		switch ( s_typeShowSpecialText )
		{
			case 1:
				if ( stringText.Contains("购") && stringText.Contains("买"))
				{
					d_str = stringText.Replace("购","领");
					d_str = d_str.Replace("买","取");
					txt.text = d_str;
				}
				else
				{
					txt.text = stringText;
				}
				break;
			case 2:
				if ( stringText.Contains("购") && stringText.Contains("买"))
				{
					d_str = stringText.Replace("购","解");
					d_str = d_str.Replace("买","锁");
					txt.text = d_str;
				}
				else
				{
					txt.text = stringText;
				}
				break;
			default:
				txt.text = stringText;
				break;
		}
		// These checks test the original caption and set "购买" plus that caption, so a match
		// overwrites any swap made above. Each character is searched separately, not as one word.
		if ( s_isBuyQuickUpgrade )
		{
			if ( stringText.Contains("一")
			     && stringText.Contains("键")
			     && stringText.Contains("满")
			     && stringText.Contains("级"))
			{
				txt.text = "购买" + stringText;
			}
			else if ( stringText.Contains("一")
			         && stringText.Contains("键")
			         && stringText.Contains("进")
			         && stringText.Contains("化"))
			{
				txt.text = "购买" + stringText;
			}
			else if ( stringText.Contains("超")
			         && stringText.Contains("级")
			         && stringText.Contains("进")
			         && stringText.Contains("化"))
			{
				txt.text = "购买" + stringText;
			}
		}
		// Applies the same prefixing to captions containing both 觉 and 醒, checked after the
		// quick-upgrade rules.
		if ( s_isBuyWing )
		{
			if ( stringText.Contains("觉")
				&& stringText.Contains("醒"))
			{
				txt.text = "购买" + stringText;
			}
		}
	}
}
