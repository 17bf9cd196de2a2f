/*
 * Confirmation panel for leaving the game, where OnClickExit calls Application.Quit. While the
 * panel is enabled, the back action hides it. Disabling the panel replaces that back handler with
 * an empty delegate.
 */
using UnityEngine;
using MiniJSON;
using UnityEngine.Events;

public class ExitGameUI : UPanelBase<ExitGameUI>
{
    public static string c_name = "ExitGameUI";

    public static void Show(bool hide = false)
    {
        USingletonMono<UPanelManager>.Instance.OpenPanel(c_name, null);
        if (hide)
        {
            Instance.HidePanelSelf(false);
        }

    }

    public override void _OnEnable()
    {
        base._OnEnable();

        specialBackFunction = delegate
        {
            HidePanelSelf(true);
        };
    }

    public override void _OnDisable()
    {
        base._OnDisable();

        specialBackFunction = delegate
        {
        };
    }

    /// <summary>
    /// 退游戏
    /// </summary>
    public void OnClickExit()
    {
        Application.Quit();
    }

}
