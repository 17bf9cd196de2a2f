/// <summary>
/// 外部数据的类型，每种在存档目录下有自己的文件夹
/// </summary>
internal enum UConfigType
{
    IMAGE,
    PREFAB,
    TEXT,
    XML,
}
