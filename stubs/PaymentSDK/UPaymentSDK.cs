// Stand-in for the payment SDK bridge (the Android billing side). No billing service is here: every
// charge ends, a frame later, the way the SDK reports a failed or cancelled payment - a result code
// of 0 sent to handleResult on this object, as the Java side sends it. It never reports success.
using System.Collections;
using UnityEngine;

public class UPaymentSDK : MonoBehaviour
{
    public const string FailedCode = "0";
    public int curChargeId { get; private set; } = -1;
    public bool IsSpecialUser => false;

    public void startPayment(int chargeId)
    {
        curChargeId = chargeId;
        Debug.Log("[PaymentSDK] charge " + chargeId + ": not paid");
        StartCoroutine(Answer());
    }
    public void StartLargePayment(int chargeId, string channel) => startPayment(chargeId);
    public bool HasLargeCharge() => false;

    IEnumerator Answer()
    {
        yield return null;
        SendMessage("handleResult", FailedCode, SendMessageOptions.DontRequireReceiver);
    }
}
