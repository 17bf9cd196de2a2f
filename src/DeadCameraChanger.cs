/// <summary>
/// The camera setting the player's death is seen with, on the player object; the revival restores
/// the setting shown before.
/// </summary>
public class DeadCameraChanger : CameraParameterRecorder
{
    public CameraParam param = new CameraParam();

    public void ChangeCamera()
    {
        CameraFollow.Instance.replaceCameraParam(param);
    }
}
