/// <summary>
/// Where in the game a VIP offer is shown.
/// </summary>
public enum PayPosCustom
{
}
