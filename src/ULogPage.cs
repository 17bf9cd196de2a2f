/*
 * Registers its page id with ULogPageManager while its object is enabled and removes it when
 * disabled, so the manager can track the top page. Ids that are not positive are skipped, with an
 * error on enable.
 */
using UnityEngine;

public class ULogPage : MonoBehaviour {

    public int pageId;
    public string CN_Name = "";
    public void OnEnable() {
        if(pageId <= 0) {
            Debug.LogError(gameObject.name + " 的界面ID设置为非正数，请检查预制体脚本设置");
            return;
        }
        if (ULogPageManager.Instance != null) {
            ULogPageManager.Instance.Add(pageId);
        }
    }

    public void OnDisable() {
        if(pageId <= 0) {
            return;
        }
        if (ULogPageManager.Instance == null)
            return;
        ULogPageManager.Instance.Remove(pageId);
    }
}
