/// <summary>
/// Called once when the player is revived, to clear obstacles within the distance ahead.
/// </summary>
public delegate void PlayerResurrectClearObstacle(float distance);
