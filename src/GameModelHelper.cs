using UnityEngine;

/// <summary>
/// Loads the models of one kind of item (roles from 100, pets from 50, mounts from 8001): the prefab
/// "{folder}/Model/{name}_{n}", n counting from 1 at the kind's first id, with its model controller.
/// </summary>
public class GameModelHelper
{
    private string folder;
    private string name;
    private int idStart;

    private GameModelHelper(string folder, string name, int idStart)
    {
        this.folder = folder;
        this.name = name;
        this.idStart = idStart;
    }

    public static GameModelHelper getGameModelHelperByItemIDStart(ItemIDCustom idStart)
    {
        switch (idStart)
        {
            case ItemIDCustom.Role1:
                return new GameModelHelper("Players", "Player", (int)idStart);
            case ItemIDCustom.Pet:
                return new GameModelHelper("Pets", "Pet", (int)idStart);
            case ItemIDCustom.Mount:
                return new GameModelHelper("Mounts", "Mount", (int)idStart);
        }
        return null;
    }

    /// <summary>
    /// The item's model, named objName when given, active or not; modelObj is null when the item has
    /// no model.
    /// </summary>
    public ModelInfoItem loadModle(int itemId, bool isActive = true, string objName = null)
    {
        ModelInfoItem info = new ModelInfoItem();
        GameObject model = Resources.Load<GameObject>(folder + "/Model/" + name + "_" + (itemId - idStart + 1));
        if (model == null)
            return info;
        info.modelObj = Object.Instantiate(model);
        info.modelObj.SetActive(isActive);
        if (objName != null)
            info.modelObj.name = objName;
        return info;
    }
}
