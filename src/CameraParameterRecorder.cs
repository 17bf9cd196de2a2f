using UnityEngine;

/// <summary>
/// A camera setting change made by the road; restoring goes back to the setting shown before it.
/// </summary>
public class CameraParameterRecorder : MonoBehaviour
{
    public void RestoreCameraParam()
    {
        CameraFollow.Instance.RestoreTempCameraParam();
    }
}
