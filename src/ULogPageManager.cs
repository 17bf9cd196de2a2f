/*
 * Keeps a stack of open page ids so the top page can be attached to logs and payments. Add pushes
 * a page and Remove takes one out. Each change of top page is passed to the Android payment class
 * as the map id, and Add also writes a page log through the SDK Java class.
 */
using UnityEngine;
using System.Collections.Generic;


internal class ULogPageManager {

    internal static bool isNewSDK = false;
    private static ULogPageManager _instance = new ULogPageManager();

    private AndroidJavaClass mPayCls;
    private AndroidJavaClass mLogCls;

    /// <summary>
    /// Stays -1 until the first page is added, and becomes 0 once every page has been removed.
    /// </summary>
    private int _curTopPage = -1;

    private List<int> pages = new List<int>();

    private ULogPageManager() { }

    private int curTopPage {
        get {
            return _curTopPage;
        }
        // On Android, setting the top page loads the payment class the first time (except in GP
        // builds) and then forwards the id.
        set {
            _curTopPage = value;
            if(Application.platform == RuntimePlatform.Android) {
                if (mPayCls == null && !USDKLinker.Instance.isGPGame) {
                    mPayCls = new AndroidJavaClass("com.joym.PaymentSdkV2.PaymentJoy");
                }
                SetMapId();
            }
        }
    }

    private void SetMapId() {
        if (mPayCls == null)
            return;
        mPayCls.CallStatic("setMapid", _curTopPage);
    }

    internal static ULogPageManager Instance
    {
        get
        {
            return _instance;
        }
    }

    internal int TopPageId {
        get {
            return curTopPage;
        }
    }

    internal void Add(int pageId) {
        lock (pages) {
            pages.Add(pageId);
            curTopPage = pageId;

            if (mLogCls == null) {
                mLogCls = UAldenia.Instance.GetSDKJavaClass();
            }
            if (mLogCls != null) {
                mLogCls.CallStatic("writePageLog", pageId);
            }
        }
    }

    /// <summary>
    /// List.Remove drops the first matching id, which may not be the top one; the top then becomes
    /// the last id left. Example: [3,5,3] minus 3 gives [5,3], so the top stays 3.
    /// </summary>
    internal void Remove(int pageId) {
        lock (pages) {
            pages.Remove(pageId);
            if (pages.Count > 0) {
                curTopPage = pages[pages.Count - 1];
            }
            else {
                curTopPage = 0;
            }
        }
    }

    public void Flush() {
    }

    private void SendPageShownLog() {

    }

    public void OnApplicationPause(bool pause) {
        if (pause) {
            Flush();
        }
    }

}
