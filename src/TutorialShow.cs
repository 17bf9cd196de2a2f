/*
 * Acts as a one-shot tutorial trigger. The first collider that enters it either ends the tutorial
 * (END gesture) or shows this gesture's hint through TutorialManager. Disabling and re-enabling
 * the object arms the trigger again.
 */
using UnityEngine;
/// <summary>
/// 教程显示
/// </summary>
public class TutorialShow : MonoBehaviour 
{
    private void OnEnable()
    {
        isTriggered = false;
    }
    [HideInInspector]
    public bool isTriggered = false;
    public Gesture gesture = Gesture.NONE;
    void OnTriggerEnter(Collider other)
    {
        if (!isTriggered)
        {
            isTriggered = true;
            if (gesture == Gesture.END)
            {
                TutorialManager.instance.EndTutorial();
            }
            else
                TutorialManager.instance.ShowTutorial(gesture, null);
        }
    }
}
