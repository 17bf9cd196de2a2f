/*
 * Persistent MonoBehaviour singleton that receives payment results as strings, turns them into
 * integer codes and passes them to subscribers of OnPayResultHandle, with -1 for both other
 * arguments.
 */
using UnityEngine;

/**
* Unity与Jave相互调用的接口类
*/
public class UJavaInterface : MonoBehaviour
{
    internal static UJavaInterface self;
    #region 支付回调事件
    private OnPayHandleResult onPayResultHandle;
    internal event OnPayHandleResult OnPayResultHandle
    {
        add {
            this.onPayResultHandle += value;
        }
        remove {
            this.onPayResultHandle -= value;
        }
    }
    #endregion

    /**
	* 测试，Java虚拟机调用支付成功的方法
	*/
    internal void testSuccess(int chargeId){
        // Ignores chargeId and sends "1" through SendMessage to this GameObject's handleResult,
        // simulating a success result.
        SendMessage("handleResult", "1", SendMessageOptions.DontRequireReceiver);
    }

    void Awake(){
        self = this;
        DontDestroyOnLoad(gameObject);
    }

	/**
	* 接收支付返回结果的方法
	*/
	internal void handleResult(string result) {
		int code = -1;
        // On non-numeric text TryParse writes 0, so code becomes 0.
        int.TryParse(result,out code);
        HowinLog.Log("handleResult|||||||||||||||| : " + result + "__" + code + "__"+ onPayResultHandle);
		if (onPayResultHandle != null)
		{
            onPayResultHandle(code,-1,-1);
		}
	}

}
