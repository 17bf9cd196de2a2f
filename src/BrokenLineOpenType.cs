/// <summary>
/// What a broken-line carrier does with its load when it opens: throws it or grabs it.
/// </summary>
public enum BrokenLineOpenType
{
    扔物品,
    抓物品,
}
