/// <summary>
/// 服务器下发数据特性.用于描述服务器推送下来的数据用来表达什么意思.如果该属性为空,则会使用属性名称.备注:描述信息不要带有空格
/// </summary>
[System.AttributeUsage(System.AttributeTargets.Property | System.AttributeTargets.Field)]
public sealed class ServerDataDescAttribute : System.Attribute
{
	/// <summary>
	/// Set by the constructor; AttributeUsage allows the attribute only on fields and properties,
	/// once per member by default.
	/// </summary>
	public string desc;

	public ServerDataDescAttribute(string desc)
	{
		this.desc = desc;
	}
}
