/*
 * Opens and hides an informational panel through the shared panel manager, with no other logic.
 */
using UnityEngine;

public class AboutUI : UPanelBase<AboutUI> {
    public static string c_name = "AboutUI";

    public static void Show() {
        USingletonMono<UPanelManager>.Instance.OpenPanel(c_name, null);
    }

    public void OnClose() {
        HidePanelSelf(true);
    }

}
