using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The run's combo and mount display: the combo count while a chain lasts, the mount's panel while
/// one is ridden.
/// </summary>
public class GameRunUI : UPanelBase<GameRunUI>
{
    public static string c_name = "GameRunUI";

    public Text comboText;
    public GameObject mountUI;

    public static void Show()
    {
        USingletonMono<UPanelManager>.Instance.OpenPanel(c_name);
    }

    public void ShowMountUI()
    {
        mountUI.SetActive(true);
    }

    public void HideCombo()
    {
        comboText.gameObject.SetActive(false);
    }
}
