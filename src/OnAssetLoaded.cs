/// <summary>
/// Called when the level's assets have loaded.
/// </summary>
public delegate void OnAssetLoaded();
