using UnityEngine;

public class TutorialShowTip : MonoBehaviour
{

    public string textString;
    public float showTime = 2.0f;
    [HideInInspector]
    public bool isTriggered;

    private void OnEnable()
    {
        isTriggered = false;
    }


    /// <summary>
    /// Shows the tip only on the first collider entry per enable; OnEnable resets the flag so
    /// re-enabling arms it again. The tip shows for showTime seconds.
    /// </summary>
    void OnTriggerEnter(Collider other)
    {
        if (!isTriggered)
        {
            isTriggered = true;
            TutorialManager.instance.ShowTutorialTip(textString, showTime);
        }
    }
}
