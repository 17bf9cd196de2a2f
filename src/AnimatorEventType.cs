/// <summary>
/// The animations a character plays, named after the move that starts them.
/// </summary>
public enum AnimatorEventType
{
    Stand,
    Run,
    Jump,
    HighJump,
    JumpSpecail,
    Roll,
    Turn_Left,
    Turn_Right,
    Fall,
    Fall_To_Ground,
    Hurt,
    Dead,
    Resurrection,
    Driver,
    WeaponSelect,
    WeaponSelectStand,
}
