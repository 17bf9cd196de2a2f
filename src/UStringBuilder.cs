/*
 * Wraps one StringBuilder so the same buffer can be cleared and refilled. Clear sets Length to
 * zero, which keeps the allocated capacity for the next string.
 */
using System.Text;

/// <summary>
/// 可复用的字符串拼接器
/// </summary>
public class UStringBuilder
{
    private StringBuilder builder;

    public UStringBuilder(int capacity)
    {
        builder = new StringBuilder(capacity);
    }

    public void Clear()
    {
        builder.Length = 0;
    }

    public void Append(string value)
    {
        builder.Append(value);
    }

    public void AppendFormat(string format, params object[] args)
    {
        builder.AppendFormat(format, args);
    }

    public override string ToString()
    {
        return builder.ToString();
    }
}
