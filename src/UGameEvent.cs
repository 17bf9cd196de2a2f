/// <summary>
/// 游戏数据变化事件：哪个索引从什么值变成了什么值
/// </summary>
public class UGameEvent
{
    public int key;
    public int oldValue;
    public int newValue;

    /// <summary>
    /// A plain holder, filled by UGameDataManager.setVal only when a key's value actually changes.
    /// </summary>
    public UGameEvent(int key, int oldValue, int newValue)
    {
        this.key = key;
        this.oldValue = oldValue;
        this.newValue = newValue;
    }
}
