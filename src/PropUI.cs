/*
 * Opened by name through the panel manager; OnClose hides it again.
 */
using UnityEngine;

public class PropUI : UPanelBase<PropUI> {
    public static string c_name = "PropUI";

    public static void Show() {
        USingletonMono<UPanelManager>.Instance.OpenPanel(c_name, null);
    }

    public void OnClose() {
        HidePanelSelf(true);
    }

}
