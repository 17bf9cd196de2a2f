using UnityEngine;

/// <summary>
/// The teaching run: whether this run is one (isTutorial, also IsTutorial), whether it waits for the
/// gesture it shows (isEnableInput), and the gesture hints and tips it shows through TutorialUI.
/// </summary>
public class TutorialManager : MonoBehaviour
{
    public static TutorialManager instance;

    public bool isTutorial = false;
    public bool IsEnemyTutorial = false;
    [HideInInspector]
    public bool isEnableInput = false;

    public bool IsTutorial
    {
        get { return isTutorial; }
    }

    void Awake()
    {
        instance = this;
    }

    public void Init()
    {
        isEnableInput = false;
    }

    /// <summary>Shows the gesture's hint; the runner slows while it waits for it.</summary>
    public void ShowTutorial(Gesture gesture, System.Action onDone)
    {
        isEnableInput = true;
        TutorialUI.Show();
        UPanelBase<TutorialUI>.Instance.ShowGesture(gesture);
    }

    public void ShowTutorialTip(string text, float time)
    {
        TutorialUI.Show();
        UPanelBase<TutorialUI>.Instance.ShowTip(text, time);
    }

    public void hideCurTutorialTip()
    {
        if (UPanelBase<TutorialUI>.Instance != null)
            UPanelBase<TutorialUI>.Instance.ShowTip("", 0);
    }

    public void EndTutorial()
    {
        isTutorial = false;
        isEnableInput = false;
        if (UPanelBase<TutorialUI>.Instance != null)
            UPanelBase<TutorialUI>.Instance.Close();
    }
}
