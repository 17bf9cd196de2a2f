/// <summary>
/// What a camera trigger does: switch the camera, slow time, show an obstacle plan, or restore the
/// previous or the initial camera.
/// </summary>
public enum ExecuteType
{
    镜头切换,
    慢镜头,
    显示障碍方案,
    恢复上一个镜头,
    恢复初始镜头,
}
