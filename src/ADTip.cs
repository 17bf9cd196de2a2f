/*
 * Shows a prompt offering a rewarded video when the player lacks an item. Show opens the panel
 * through the panel manager, stores the item id and picks the prompt text. That stored id then
 * decides what the buttons do. A successful coin video credits adBonus and shows a tip, and
 * closing a revive prompt clears ReviveUI's click flag.
 */
using UnityEngine;
using UnityEngine.UI;

public class ADTip : UPanelBase<ADTip>{

    public static string c_name = "ADTip";
    public Text tipText;

    public static string reviveADText = "Gold is insufficient, whether to watch the video to get gold coins?";
    public static string coinADText = "Gold is insufficient, whether to watch the video to get\n gold coins?";

    public int id ;

    /// <summary>
    /// Coins credited after a successful coin video; with the default 1000 the tip reads the
    /// localized text followed by "1000 coins".
    /// </summary>
    public int adBonus = 1000;

    public static void Show(UDataItem data) {
        USingletonMono<UPanelManager>.Instance.OpenPanel(c_name, null);
        Instance.id = data.id;

        switch (data.id)
        {
            case (int)EItemID.Coin:
                Instance.tipText.text = coinADText;
                break;
            case (int)ItemIDCustom.Revive:

                break;
            default:
                Instance.tipText.text = null;
                break;

        }
    }


    public void OnClose() {
        HidePanelSelf(true);

        if (id == (int)ItemIDCustom.Revive)//复活
        {
            ReviveUI.Instance.isClickRevive = false;
        }
    }

    public void OnClickADBtn() {
        if (id == (int)EItemID.Coin) {//加钱
            ADManager.ShowGPAD((int)ADData.AD_AddCoin, (bool result) => {
                if (result)
                {
                    DataController.AddCoin(adBonus);
                    USingletonMono<UPanelManager>.Instance.ShowTips(ULanguageManager.GetString("TipText1") +" "+adBonus+" coins");
                }
            });
        }

        HidePanelSelf(true);
    }
}
