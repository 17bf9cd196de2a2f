/*
 * Drives the labels of a payment button, holding inspector references to the caption, currency,
 * pay, count and fragment widgets. switchButtonText picks the shown caption from the raw text, the
 * server's special text type and its purchase flags, all read from ServerDataControl.instance.
 * RefreshNumber updates the count badge.
 */
using UnityEngine;
using UnityEngine.UI;

public class ButtonPayConfig : MonoBehaviour
{
    public string m_stringFreeUnlock = "免费解锁";
    public string m_stringFreeReborn = "免费进化";
    public string m_stringFreeQuickReborn = "免费一键进化";
    public string m_stringFreeUpgrade = "免费升级";
    public string m_stringFreeQuickUpgrade = "免费一键升级";
    private const string c_stringMoney = null;
    public Text m_labelButton;
    public GameObject m_objectRMB;
    public Image m_spriteRMB;
    public Text m_labelRMB;
    public GameObject m_objectPay;
    public Image m_spritePay;
    public Text m_labelPay;
    public GameObject m_objectNumber;
    public Text m_labelNumber;

    public GameObject m_objectFragment;
    public Image m_spriteFragment;
    public Text m_labelFragment;
    private CallBack_Bool_V m_callback;
    private UPayItem m_payConfig;
    private string m_stringPrice;
    private string m_stringPriceNot;
    private int m_number;
    private TypeButtonPay m_type;
    private bool m_isFirstTime = true;
    private int m_IFontRMB = 0;
    private int m_IFontRMBMax = 0;

    private static Item _itemCoin, _itemDiamond;

    private static Item s_itemCoin { get { return _itemCoin; } }
    private static Item s_itemDiamond { get { return _itemDiamond; } }
    /// <summary>
    /// Read from the server data on each access, so it follows the server switch rather than a
    /// captured value.
    /// </summary>
    public static bool s_isGlobalOpen { get { return ServerDataControl.instance.OpenAllSwitch; } }
    public void init(int id, CallBack_Bool_V callbackPrice, string stringPrice, string stringPriceNot, TypeButtonPay type = TypeButtonPay.None, int number = 0)
    {
    }
    public void init(UPayItem payItem, CallBack_Bool_V callbackPrice, string stringPrice, string stringPriceNot, TypeButtonPay type = TypeButtonPay.None, int number = 0)
    {
    }
    public void init(ButtonPayConfig button)
    {
    }
    public void Refresh()
    {
    }
    private void RefreshFragment(string label, string spriteName, bool isShow)
    {
    }
    private void RefreshPay(string payKind, string price, string button, string rmbSprite = "", string rmbPrice = "")
    {
    }
    void switchButtonText(Text txt, string stringText)
    {
        // Null or empty text is written as is, and the method returns before any server flag is
        // read.
        if (string.IsNullOrEmpty(stringText))
        {
            txt.text = stringText;
            return;
        }

        string tmpStr;
        // Contains tests each character on its own, so they need not be adjacent, and Replace
        // swaps every occurrence. With type 1, a caption holding both 购 and 买 gets them replaced
        // by 领 and 取, and a caption missing either keeps its text. Type 2 does the same with 解 and
        // 锁; any other type leaves the text unchanged.
        switch (ServerDataControl.instance.SpecialTextType)
        {
            case 1:
                if (stringText.Contains("购") && stringText.Contains("买"))
                {
                    tmpStr = stringText.Replace("购", "领");
                    tmpStr = tmpStr.Replace("买", "取");
                    txt.text = tmpStr;
                }
                else
                {
                    txt.text = stringText;
                }
                break;
            case 2:
                if (stringText.Contains("购") && stringText.Contains("买"))
                {
                    tmpStr = stringText.Replace("购", "解");
                    tmpStr = tmpStr.Replace("买", "锁");
                    txt.text = tmpStr;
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

        // These checks test the original stringText, not the replaced caption. A match overwrites
        // what the switch wrote with the prefix plus the unmodified input, so that caption loses
        // any swap made above.
        if (ServerDataControl.instance.IsBuyQuickUpgrade)
        {
            if (stringText.Contains("一") && stringText.Contains("键") && stringText.Contains("满") && stringText.Contains("级"))
            {
                txt.text = "购买" + stringText;
            }
            else if (stringText.Contains("一") && stringText.Contains("键") && stringText.Contains("进") && stringText.Contains("化"))
            {
                txt.text = "购买" + stringText;
            }
        }

        // This check runs last, so when both flags are on and the input matches both checks, this
        // assignment stays; it also prefixes the original input.
        if (ServerDataControl.instance.IsBuyWing)
        {
            if (stringText.Contains("觉") && stringText.Contains("醒"))
            {
                txt.text = "购买" + stringText;
            }
        }
    }
    private void RefreshNumber(int number)
    {
        // The label is written for any value, including zero or negatives.
        if (m_labelNumber != null) m_labelNumber.text = number.ToString();
        // The badge shows only for a positive count while this object itself is active; number 3
        // on an inactive button stays hidden.
        if (m_objectNumber != null) m_objectNumber.SetActive(number > 0 && this.gameObject.activeSelf);
    }
}
