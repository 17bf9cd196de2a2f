/*
 * Starts or stops the player's looping roll animation when a Player-tagged collider enters,
 * depending on open; it fires only on the first entry until Init resets it.
 */
using UnityEngine;
using UnityEngine.UI;
public class ForceRollTrigger: MonoBehaviour
{
    [HowinInspectorLabel("开启")]
    public bool open;
    
    private bool isTriggered = false;
    private void OnTriggerEnter(Collider collider)
    {
        if (isTriggered)
        {
            return;
        }
        if (collider.CompareTag("Player"))
        {
            if (open)
            {
                PlayerControl.Instance.characterModelCtrl.aniControl.PlayRollLoop();
            }
            else
            {
                PlayerControl.Instance.characterModelCtrl.aniControl.StopRollLoop();
            }
            // Later entries return early at the top until Init clears this flag.
            isTriggered = true;
        }
    }
    public void Init()
    {
        isTriggered = false;
    }
}
