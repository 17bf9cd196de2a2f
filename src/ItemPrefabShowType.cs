/// <summary>
/// 缓存池预加载列表在面板中的显示方式
/// </summary>
public enum ItemPrefabShowType
{
}
