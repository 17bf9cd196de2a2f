/*
 * Runs one in-app payment at a time between game code and the UPaymentSDK component. StartPayment
 * looks up the price config for an item and reason, and may ask the player to confirm a coin or
 * diamond purchase. StartBuyCharge then locks the flow with isPaying, stores the callback, pay
 * item and log data, and may hand control to a listener before the SDK is called.
 * OnPayHandleResult receives the Java pay results wired in Start and is also called directly on
 * cancels and listener outcomes. It updates the stored totals, grants the reward on success,
 * clears the lock, and reports to the callback and to OnPayEvent.
 */
using System;
using UnityEngine;


[RequireComponent(typeof(UPaymentSDK))]
public class UPayment : MonoBehaviour {

    private static UPayment _instance;
    internal static UPayment Instance {
        get {

            // Found in the scene on first access; the SDK reference is also looked up in the scene
            // if it is not set yet.
            if (_instance == null) {
                _instance = FindObjectOfType<UPayment>();
                if (_instance.paySDK == null) {
                    _instance.paySDK = FindObjectOfType<UPaymentSDK>();
                }
            }

            return _instance;
        }
        set {
            _instance = value;
        }
    }

    internal UPaymentSDK paySDK;


    /// <summary>
    /// Set by StartBuyCharge and StartLargePayment and cleared only in OnPayHandleResult; while it
    /// is set, new payments are refused with 计费中.
    /// </summary>
    private bool isPaying = false;

    private Action<UPayResult, int, int> mPayCallback = null;
    private UPayItem mCurPayItem = null;         //记录最开始传入的计费集合
    private ULogData mCurLogData = null;        //记录最开始传入的日志数据

    private Action<bool, int, float, ULogData> onPayEvent;
    internal event Action<bool, int, float, ULogData> OnPayEvent {
        add {
            onPayEvent += value;
        }
        remove {
            onPayEvent -= value;
        }
    }

    private UOnStartPayListener mPayListener = null;            //调用计费过程中的事件回调，主要为接广告准备
    internal void SetPaymentListener(UOnStartPayListener listener) {
        mPayListener = listener;
    }

    private void Start() {
        // Routes SDK payment results into OnPayHandleResult.
        UJavaInterface.self.OnPayResultHandle += OnPayHandleResult;
    }
    internal float TotalPay {
        get {
            return UPlayerUtils.GetFloat("L_Pay_TotalPay", 0);
        }
        set {
            UPlayerUtils.Save("L_Pay_TotalPay", value);
        }
    }

    internal float TodayPay {
        get {
            // The key holds the local year, month and day joined by underscores without zero
            // padding, so each new day starts from 0 under a new key.
            DateTime date = DateTime.Now;
            string theDate = date.Year + "_" + date.Month + "_" + date.Day;
            return UPlayerUtils.GetFloat("L_Pay_TodayPay_"+ theDate, 0);
        }
        set {
            DateTime date = DateTime.Now;
            string theDate = date.Year + "_" + date.Month + "_" + date.Day;
            UPlayerUtils.Save("L_Pay_TodayPay_" + theDate, value);
        }
    }

    internal bool IsCanPay {
        get {
            return !isPaying;
        }
    }

    /// <summary>
    /// 购买道具或者等级的服务
    /// </summary>
    internal void StartPayment(int itemId, int count, UDealPayReason reason, bool needCheckConfirm, Action<UPayResult, int ,int> callback, ULogData logData) {

        Debug.Log("StartPayment : " + itemId + " , " + count + " , " + reason +" , " + needCheckConfirm);
        var payItem = UPaymentConfigManager.GetPayConfigItem(itemId, count, reason, false);
        // With no config, the callback gets 配置未找到, and the message placeholders are filled
        // according to the reason, e.g. buying 5 adds "x5个".
        if(payItem == null) {
            UPayResult result = new UPayResult();
            result.code = UPayResultCode.配置未找到;
            string itemName = UInnerDataManager.GetItemName(itemId);
            result.message = "未找到{0}" + itemName + "{1}的价格配置信息";
            switch (reason) {
                case UDealPayReason.购买:
                    result.message = string.Format(result.message, "购买", "x" + count + "个");
                    break;
                case UDealPayReason.升级:
                    result.message = string.Format(result.message, "升级", "到" + count + "级");
                    break;
                case UDealPayReason.一键满级:
                    result.message = string.Format(result.message, "一键满级", "");
                    break;
            }
            if(callback != null) {
                callback(result, -1,-1);
            }
            return;
        }

        // Stored here as well so that a cancel from the confirm dialog (code -9) reaches this
        // caller even though StartBuyCharge never ran.
        mPayCallback = callback;
        // Confirmation is asked only for coins or diamonds, when the caller requests it, the user
        // is not special, and the server data requires it.
        if (needCheckConfirm && 
            !paySDK.IsSpecialUser && 
            (itemId == (int)EItemID.Coin || itemId == (int)EItemID.Diamond) && 
            USDKUtils.UServerData.isNeedCurrencyConfirm) {
            string tip = string.Format("是否花费{0}元购买{1}个{2}", payItem.priceInRMB, count, UInnerDataManager.GetItemName(itemId));
            UDataSupport.Instance.ShowCurrencyConfirmDialog(itemId, count, payItem.chargeId, payItem.priceInRMB, tip, (result) => {
                if (result) {
                    StartBuyCharge(payItem.chargeId, callback, payItem, logData);
                } else {
                    OnPayHandleResult(-9, payItem.chargeId, -1);
                }
            });
        }else
            StartBuyCharge(payItem.chargeId, callback, payItem, logData);
    }

    /// <summary>
    /// 开始计费 需填写对应计费点和回调函数
    /// </summary>
    internal void StartBuyCharge(int chargeId , Action<UPayResult, int, int> callback, UPayItem payItem, ULogData logData) {
        // Refuses a second payment while one is running; the callback gets 计费中, and the stored
        // state of the running payment is left as it is.
        if (!IsCanPay) {
            UPayResult result = new UPayResult();
            result.code = UPayResultCode.计费中;
            result.message = "当前有其他计费点正在调用中，调用的计费点为：" + Instance.paySDK.curChargeId;
            if(callback != null) {
                callback(result, -1, -1);
            }
            return;
        }

        isPaying = true;
        mCurPayItem = payItem;
        mCurLogData = logData;
        if(ULogData.IsNullOrEmpty(mCurLogData)) {
            USDKUtils.LogOnTestChannel("当前次调用计费没有传递日志数据不规范，请检查输出LOG！！！");
        }
        mPayCallback = callback;

        // On the test channel, checks that the tapped button sits under a ULogPage with an id from
        // 0 to 99; otherwise a tip shows the top page id that will be sent.
        if(UButton.current != null) {
            var page = UButton.current.GetComponentInParent<ULogPage>();
            if(page == null || (page.pageId >= 100 || page.pageId < 0)) {
                USDKUtils.ShowTipsOnTestChannel("当前触发计费点的UI上没有挂载ULogPage脚本,传给服务器的界面ID为：" + ULogPageManager.Instance.TopPageId);
            }
        }

        //判断是否是特殊业务需要先显示取钻界面
        if(mPayListener != null) {
            // With a listener set, the SDK is started only from the listener's callback. Special
            // users see the gift confirmation UI; everyone else goes through OnStart. OnStart can
            // report the item as already obtained (isGet), which ends as a success without paying,
            // or it can cancel with code -1.
            var charge = UPaymentConfigManager.GetCharge(chargeId);
            if (IsNeedShowChargeGiftUI(charge.isGift)) {
                string title = "点击即为二次确认,花费{0}元购买{1}";
                title = string.Format(title, charge.money, charge.desc);
                mPayListener.OnShowGift(chargeId, charge.desc, title, (isContinue) => {
                    if (isContinue) {
                        Instance.paySDK.startPayment(chargeId);
                    } else {
                        OnCancel(-1);
                    }
                });
                return;
            } else {
                mPayListener.OnStart(chargeId, (isContinue, isGet) => {
                    if (isGet) {
                        OnPayHandleResult((int)UPayResultCode.计费成功, -1, -1);
                    }else {
                        if (isContinue) {
                            Instance.paySDK.startPayment(chargeId);
                        } else {
                            OnCancel(-1);
                        }
                    }
                });
                return;
            }
        }
        // With no listener, the SDK is called directly.
        paySDK.startPayment(chargeId);
    }

    /// <summary>
    /// Gift charges never show the confirm UI; other charges show it only for special users on
    /// channels that are not forced to validate.
    /// </summary>
    internal bool IsNeedShowChargeGiftUI(bool isGiftCharge) {
        if (isGiftCharge)
            return false;//礼包不重复验证
        if (!UAldenia.Instance.IsForceValidateUIChannel &&
            paySDK.IsSpecialUser) {
            return true;
        }
        return false;
    }

    private void OnCancel(int code) {
        OnPayHandleResult(code, -1, -1);
    }

    /// <summary>
    /// Counts successes per charge id, stored through UPlayerUtils under pay_success_times_ plus
    /// the id.
    /// </summary>
    private void SetPaySuccessTimes(int chargeId) {
        int times = GetPaySuccessTimes(chargeId);
        times++;
        UPlayerUtils.Save("pay_success_times_" + chargeId, times);
    }

    internal int GetPaySuccessTimes(int chargeId) {
        return UPlayerUtils.GetInt("pay_success_times_" + chargeId, 0);
    }

    /// <summary>
    /// 知道计费点直接发起计费 +
    /// 用于大额计费单独指定一种计费方式 +
    /// 大额计费优先用联通支付
    /// </summary>
    internal void StartLargePayment(int chargeId, Action<UPayResult, int, int> onPayResult, ULogData logData,string channel) {
        // Uses the same lock and stored state as StartBuyCharge, with no confirm or listener step.
        // The pay item is null, so no reward is granted on success, and the SDK is given the named
        // channel.
        if (!IsCanPay) {
            UPayResult result = new UPayResult();
            result.code = UPayResultCode.计费中;
            result.message = "当前有其他计费点正在调用中，调用的计费点为：" + Instance.paySDK.curChargeId;

            if(onPayResult != null) {
                onPayResult(result, -1, -1);
            }
            return;
        }
        isPaying = true;
        mCurPayItem = null;
        mCurLogData = logData;
        if(ULogData.IsNullOrEmpty(mCurLogData)) {
            HowinLog.Error("当前次调用计费没有传递日志数据不规范，请检查输出LOG！！！");
        }
        mPayCallback = onPayResult;
        paySDK.StartLargePayment(chargeId, channel);
    }

    internal bool HasLargeCharge() {
        return paySDK.HasLargeCharge();
    }

    /// <summary>
    /// cid1 and _price are not read; the charge id comes from the SDK's current charge.
    /// </summary>
    internal void OnPayHandleResult(int resultCode, int cid1, int _price) {
        int charge = paySDK.curChargeId;
        float money = -1;
        // If the charge lookup throws, totals and reward are skipped, but the finally block still
        // clears isPaying and notifies, with money at -1.
        try {
            money = UPaymentConfigManager.GetCharge(charge).money;
            HowinLog.Log("OnPayHandleResult___" + resultCode +"__"+ charge + "_" + money);
            if (resultCode == (int)UPayResultCode.计费成功) {
                // Totals, the success count and the reward are applied only on success; a 6.0
                // charge adds 6 to both TotalPay and TodayPay.
                TotalPay += money;
                TodayPay += money;
                SetPaySuccessTimes(charge);
                if (mCurPayItem != null) {
                    mCurPayItem.GiveReward();
                }
            }
        }
        catch {
        }
        finally {
            isPaying = false;
            if (mPayCallback != null) {
                Action<UPayResult, int, int> func = mPayCallback;
                UPayResult result = new UPayResult();
                if (resultCode == (int)UPayResultCode.计费成功) {
                    result.code = UPayResultCode.计费成功;
                    result.message = "计费点" + charge + "支付成功";
                } else {
                    result.code = UPayResultCode.计费失败;
                    result.message = "计费点" + charge + "支付失败";
                }
                // The callback gets the charge id and a fixed 4 as its last two values.
                func(result, charge, 4);
            }
            if (onPayEvent != null) {
                // Subscribers such as ULogManager receive success, charge id, money and the log
                // data stored for this payment; mCurLogData and mCurPayItem are not cleared here.
                onPayEvent(resultCode == (int)UPayResultCode.计费成功, charge, money, mCurLogData);
            }
        }
    }
}
