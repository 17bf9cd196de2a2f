/*
 * Opens or closes the camera blur through the CameraFollow singleton when a Player-tagged collider
 * enters, passing the inspector settings; it fires once, until Init clears the latch.
 */
using UnityEngine;
using UnityEngine.UI;
public class CameraBlurTrigger:MonoBehaviour
{
    [HowinInspectorLabel("开启")]
    public bool open;

    [HowinInspectorLabel("采样距离")]
    public float dis;

    [HowinInspectorLabel("不模糊区域（0-1）")]
    public float range;

    [HowinInspectorLabel("模糊部分叠加颜色，alpha值是权重")]
    public Color color;

    [HowinInspectorLabel("过渡时间")]
    public float lerpTime;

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
                if (CameraFollow.Instance!=null)CameraFollow.Instance.OpenCameraBlur(dis,range,color,lerpTime);
            }
            else
            {
                if (CameraFollow.Instance != null) CameraFollow.Instance.CloseCameraBlur();
            }
            // Set even when no CameraFollow instance exists, so a skipped blur change is not
            // retried on later entries.
            isTriggered = true;
        }
    }
    public void Init()
    {
        isTriggered = false;
    }
}
