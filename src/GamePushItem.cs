/// <summary>
/// A pushed item shown in the run: what kind of push it is.
/// </summary>
public class GamePushItem
{
    public enum PushType
    {
        武器,
        宠物,
        一击必杀,
        Video,
    }
}
