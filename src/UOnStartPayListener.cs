/*
 * Callbacks raised before a charge begins, and each one answers later through its onContinue
 * delegate.
 */
using System;

/// <summary>
/// 发起计费前的事件：先显示礼包界面，或决定是否继续计费
/// </summary>
public interface UOnStartPayListener
{
    void OnShowGift(int chargeId, string desc, string title, Action<bool> onContinue);
    void OnStart(int chargeId, Action<bool, bool> onContinue);
}
