/// <summary>
/// 资源包的来源：编辑器直接读取、本地测试目录、线上服务器
/// </summary>
public enum ABPath
{
    编辑,
    测试,
    线上,
}
