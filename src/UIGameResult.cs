/// <summary>
/// The level result panel: it holds the level clear and the level fail screens and shows one.
/// </summary>
public class UIGameResult : UPanelBase<UIGameResult>
{
    public const string c_name = "UIGameResult";
    public TaskSuccessUI successUI;
    public TaskFailUI failUI;

    public static void Show(bool isSuccess)
    {
        USingletonMono<UPanelManager>.Instance.OpenPanel(c_name);
        if (isSuccess)
        {
            Instance.failUI.Hide();
            Instance.successUI.Show();
        }
        else
        {
            Instance.successUI.Hide();
            Instance.failUI.Show();
        }
    }
}
