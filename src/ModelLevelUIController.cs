/// <summary>
/// Keeps a single ModelLevelInterface in a static field, shared everywhere through ModelLevelImpl.
/// </summary>
public class ModelLevelUIController
{
    static ModelLevelInterface modelLevelImpl;
    public static ModelLevelInterface ModelLevelImpl
    {
        get
        {
            return modelLevelImpl;
        }
        set
        {
            modelLevelImpl = value;
        }
    }
}
