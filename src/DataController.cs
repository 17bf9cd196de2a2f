/*
 * A singleton kept across scene loads. It shows ad reward tips for items, saves PlayerPrefs, and
 * uploads the package data when asked and online. It adds an ADManager only when none is found and
 * adds coins through DataManager.
 */
using UnityEngine;

/// <summary>
/// 游戏数据控制：免费版标志、广告提示、保存存档（并上传到服务器）、加金币
/// </summary>
public class DataController : MonoBehaviour
{
    public static DataController instance;

    /// <summary>
    /// 是否显示翅膀
    /// </summary>
    public static bool s_isShowWing = true;

    /// <summary>
    /// 免费版：用看广告代替付费
    /// </summary>
    public bool Is_NoChargeVersion = false;

    void Awake()
    {
        // Each Awake overwrites instance, so the most recently woken object is the one used.
        instance = this;
        DontDestroyOnLoad(gameObject);
    }

    /// <summary>
    /// 为物品 id 显示看广告得奖励的提示
    /// </summary>
    public void ShowADTip(int id)
    {
        ADTip.Show(DataManagerItem.getDataByID(id));
    }

    /// <summary>
    /// 写入存档；isNeedUpdate 时同时把物品数据上传到服务器存档
    /// </summary>
    public void SaveGameData(bool isNeedUpdate = true)
    {
        PlayerPrefs.Save();
        // PlayerPrefs are saved first in every case; the upload is skipped when there is no SDK
        // instance or no internet.
        if (isNeedUpdate && UAldenia.Instance != null && UAldenia.Instance.IsHaveInternet)
        {
            UAldenia.Instance.GameArchive(UInnerDataManager.PakcageData, null);
        }
    }

    /// <summary>
    /// 广告初始化：没有广告管理器时创建
    /// </summary>
    public void ADInit()
    {
        // A second call adds nothing while an ADManager exists in a loaded scene.
        if (FindObjectOfType<ADManager>() == null)
        {
            gameObject.AddComponent<ADManager>();
        }
    }

    public static void AddCoin(int coin)
    {
        // The coin's item id is the EItemID value cast to int.
        DataManager.addCount((int)EItemID.Coin, coin);
    }
}
