using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The teaching run's panel: the gesture to make now, and a tip that shows for a while.
/// </summary>
public class TutorialUI : UPanelBase<TutorialUI>
{
    public const string c_name = "TutorialUI";
    public Text gestureText;
    public Text tipText;
    private float tipTime;

    public static void Show()
    {
        USingletonMono<UPanelManager>.Instance.OpenPanel(c_name);
    }

    /// <summary>Shows the gesture's name; None shows nothing.</summary>
    public void ShowGesture(Gesture gesture)
    {
        gestureText.text = gesture == Gesture.None ? "" : gesture.ToString();
    }

    public void ShowTip(string text, float time)
    {
        tipText.text = text;
        tipTime = time;
    }

    public void Close()
    {
        HidePanelSelf(false);
    }

    void Update()
    {
        if (tipTime > 0)
        {
            tipTime -= Time.deltaTime;
            if (tipTime <= 0)
                tipText.text = "";
        }
    }
}
