/*
 * Detail panel for one promotion entry. OpenUI opens the panel by name, then hands the entry and
 * its position to the static instance set in Awake, which shows the detail texture. This requires
 * Awake to have run by the time OpenPanel returns. The open button passes the entry to
 * PromotionManager.OpenUrl, and both buttons hide the panel through the panel manager.
 */
using UnityEngine;
using UnityEngine.UI;

public class PromotionDetailUI : MonoBehaviour
{

    public RawImage img;
    public const string Name = "PromotionDetailUI";
    private PromotionManager mgr;
    private static PromotionDetailUI instance;

    private PromotionPos pos;
    private PromotionDataVO data;
    void Awake()
    {
        instance = this;
        mgr = PromotionManager.instance;
    }
    void SetData(PromotionPos pos, PromotionDataVO data)
    {
        this.pos = pos;
        this.data = data;
        img.texture = data.imgTexture;
    }
    public void OnClose()
    {
        Close();
    }
    public void OnClickOpen()
    {
        mgr.OpenUrl(pos, data);
        Close();
    }

    private void Close()
    {
        USingletonMono<UPanelManager>.Instance.HidePanel(Name, true);
    }
    public static void OpenUI(PromotionPos pos, PromotionDataVO data)
    {
        USingletonMono<UPanelManager>.Instance.OpenPanel(Name, null);
        instance.SetData(pos, data);
    }
}
