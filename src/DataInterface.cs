/// <summary>
/// Contract for asking whether this build is the no-charge version and for showing a tip by id.
/// </summary>
public interface DataInterface
{
    bool IsNoChargeVersion();
    void ShowADTip(int id);
}
