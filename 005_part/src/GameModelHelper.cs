using UnityEngine;

/// <summary>
/// Loads the models of one kind of item (roles from 100, pets from 50, mounts from 8001): the kind's
/// holder prefab "{folder}/Prefab/{name}Prefab" with the item's model "{folder}/Model/{name}_{n}"
/// inside, n counting from 1 at the kind's first id.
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
    /// The item's model in its holder, or in a holder named holderName; modelObj is null when the
    /// item has no model. Without inHolder the bare model is given.
    /// </summary>
    public ModelInfoItem loadModle(int itemId, bool inHolder = true, string holderName = null)
    {
        ModelInfoItem info = new ModelInfoItem();
        GameObject model = Resources.Load<GameObject>(folder + "/Model/" + name + "_" + (itemId - idStart + 1));
        if (model == null)
            return info;
        GameObject obj = Object.Instantiate(model);
        if (inHolder)
        {
            GameObject holder = Object.Instantiate(Resources.Load<GameObject>(folder + "/Prefab/" + name + "Prefab"));
            obj.transform.parent = holder.transform;
            obj = holder;
        }
        if (holderName != null)
            obj.name = holderName;
        info.modelObj = obj;
        return info;
    }
}
