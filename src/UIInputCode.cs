/*
 * Redeem-code panel: Show opens it by name through UPanelManager, then clears the field.
 * OnClickGet sends non-empty text to UCommon.GetCDKeyData and closes the panel, or shows a tip
 * when the field is empty; back presses route to OnClose.
 */
using UnityEngine;
using static USDKUtils;
using UnityEngine.UI;

public class UIInputCode : UPanelBase<UIInputCode>
{

	private const string c_name = "UIInputCode";

	public InputField m_fieldInputCode;



	public static UIInputCode instance
	{
		get{
			return UIInputCode.Instance;
		}
	}

	public static void Show() {
		USingletonMono<UPanelManager>.Instance.OpenPanel (c_name);
		instance.init ();
	}

	public override void _Awake() {
		base._Awake();
		
		specialBackFunction = OnClose;
	}

	void init()
	{
		m_fieldInputCode.text = "";
	}



	public void OnClickGet()
	{
		if(!string.IsNullOrEmpty(m_fieldInputCode.text))
		{
			string code = m_fieldInputCode.text;
			UCommon.GetCDKeyData (code,null);
			OnClose ();
		}
		else
		{			
			USingletonMono<UPanelManager>.Instance.ShowTips ("请输入兑换码！");
		}
	}

	public void OnClose()
	{
		HidePanelSelf();
	}
}
