/// <summary>
/// Table row for a shop entry.
/// </summary>
public class UDataShop : UDataBase
{
}
