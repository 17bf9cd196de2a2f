/// <summary>
/// Table row for a pet farm slot.
/// </summary>
public class UDataPetFarmConfig : UDataBase
{
}
