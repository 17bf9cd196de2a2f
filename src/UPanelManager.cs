/*
 * Loads panels by name from Resources under UIPrefabs and caches one instance per name as a child
 * of this object. The sibling order puts the last opened panel on top, with the tips text kept
 * above everything. Panels register their back handlers through AddOpened from their OnEnable. On
 * Escape, Update looks for the topmost active child other than the tips. It calls the latest
 * handler registered inside that child, and if there is none it hides and destroys the child.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 界面管理：按名字从 Resources/UIPrefabs 打开界面（同步创建，返回时界面已唤醒），隐藏或销毁界面，
/// 显示提示，返回键交给最上层显示的界面：调用它的返回处理，没有返回处理的界面直接关闭
/// </summary>
public class UPanelManager : USingletonMono<UPanelManager>
{
    private const string c_path = "UIPrefabs/";
    private const float c_tipsTime = 2f;

    private Dictionary<string, GameObject> panels = new Dictionary<string, GameObject>();
    private List<KeyValuePair<MonoBehaviour, Action>> opened = new List<KeyValuePair<MonoBehaviour, Action>>();
    private Text tips;

    void Awake()
    {
        gameObject.AddComponent<Canvas>();
    }

    public GameObject OpenPanel(string name, object arg = null, bool active = true)
    {
        GameObject panel;
        // A cached panel whose GameObject was destroyed compares equal to null, so it is loaded
        // again.
        if (!panels.TryGetValue(name, out panel) || panel == null)
        {
            GameObject prefab = Resources.Load<GameObject>(c_path + name);
            if (prefab == null)
            {
                HowinLog.Error("找不到界面:" + c_path + name);
                return null;
            }
            // worldPositionStays is false, so the panel keeps its prefab layout under this canvas.
            // The rename lets HidePanel and Update find it by name.
            panel = Instantiate(prefab, transform, false);
            panel.name = name;
            panels[name] = panel;
        }
        panel.transform.SetAsLastSibling();
        // Setting the panel active runs its OnEnable right away, so it is registered through
        // AddOpened before this returns.
        panel.SetActive(active);
        if (tips != null)
        {
            tips.transform.SetAsLastSibling();
        }
        return panel;
    }

    public void HidePanel(string name, bool destroy)
    {
        GameObject panel;
        if (!panels.TryGetValue(name, out panel) || panel == null)
        {
            return;
        }
        panel.SetActive(false);
        if (destroy)
        {
            // The panel is dropped from the cache so the next OpenPanel loads the prefab again.
            panels.Remove(name);
            Destroy(panel);
        }
    }

    /// <summary>
    /// 提示文字显示一小段时间后消失
    /// </summary>
    public void ShowTips(string text)
    {
        if (tips == null)
        {
            GameObject obj = new GameObject("Tips");
            obj.transform.SetParent(transform, false);
            tips = obj.AddComponent<Text>();
        }
        tips.text = text;
        tips.transform.SetAsLastSibling();
        tips.gameObject.SetActive(true);
        // Restarting the coroutine by its string name resets the 2 second timer, so each new tip
        // stays visible for the full time.
        StopCoroutine("HideTips");
        StartCoroutine("HideTips");
    }

    IEnumerator HideTips()
    {
        yield return new WaitForSeconds(c_tipsTime);
        tips.gameObject.SetActive(false);
    }

    /// <summary>
    /// 界面显示时登记返回处理，最后显示的在最上层
    /// </summary>
    internal void AddOpened(MonoBehaviour panel, Action back)
    {
        // Removing the panel first keeps one entry per panel and moves a panel that is enabled
        // again to the end, which is the top.
        RemoveOpened(panel);
        opened.Add(new KeyValuePair<MonoBehaviour, Action>(panel, back));
    }

    internal void RemoveOpened(MonoBehaviour panel)
    {
        opened.RemoveAll((pair) => pair.Key == panel);
    }

    void Update()
    {
        if (!Input.GetKeyDown(KeyCode.Escape))
            return;
        // Children are scanned from the last sibling down, so only the topmost active panel
        // handles Escape and the loop ends after it.
        for (int i = transform.childCount - 1; i >= 0; i--)
        {
            GameObject top = transform.GetChild(i).gameObject;
            if (!top.activeSelf || (tips != null && top == tips.gameObject))
                continue;
            // the last shown of the panels in it, as a result panel holds its clear and fail panels
            int last = opened.FindLastIndex((pair) => pair.Key.transform.IsChildOf(top.transform));
            if (last >= 0)
                opened[last].Value();
            else
                HidePanel(top.name, true);
            return;
        }
    }
}
