/*
 * Help panel: Show opens it by name through the panel manager, and OnClose hides it.
 */
using UnityEngine;

public class HelpUI : UPanelBase<HelpUI> {
    public static string c_name = "HelpUI";

    public static void Show() {
        USingletonMono<UPanelManager>.Instance.OpenPanel(c_name, null);
    }

    public void OnClose() {
        HidePanelSelf(true);
    }

}
