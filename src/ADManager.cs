/*
 * Tracks how long the game has been running and fires a one-time online ad once a wait period
 * passes outside the running game state. It also wraps the ad SDK's full-screen and banner calls.
 * Start records the start time, and Update compares it with the current time on every frame.
 * PlayOnlineAD only calls ShowGPAD after the wait has elapsed, and ShowGPAD turns the SDK's result
 * into a callback and on-screen tips. The banner helpers check HasBannerShow before they act, so
 * their callbacks run only when a banner was present.
 */
using System;
using UnityEngine;

/// <summary>
/// 广告管理器
/// </summary>
public class ADManager : MonoBehaviour 
{
	/// <summary>
	/// 游戏开始时间
	/// </summary>
	public DateTime startTime;
	
	/// <summary>
	/// These hold the Hours, Minutes and Seconds parts of the elapsed time, not totals, so 90
	/// minutes of play gives hour 1 and minute 30.
	/// </summary>
	public float hour, minute, second;
	
	/// <summary>
	/// 在线广告等待时间
	/// </summary>
	public TimeSpan waitSpan = new TimeSpan(0, 0, 30, 0);
	
	// Use this for initialization
	private void Start()
	{
		startTime = DateTime.Now;
	}
	
	// Update is called once per frame
	private void Update()
	{
		TimeSpan span = DateTime.Now.Subtract(startTime);
		hour = span.Hours;
		minute = span.Minutes;
		second = span.Seconds;
		
		//如果游戏没有进入游戏状态并且时间大于关卡间隔则播放在线广告
		if(!BRAREDORInterface.instance.IsGameRunState() &&  !adPlayed)
		{
			// Once this returns true, adPlayed stays set and Update stops calling PlayOnlineAD, so
			// the ad is requested at most once while the flag is true.
			adPlayed = PlayOnlineAD(startTime, waitSpan, 3); //关卡界面
		}
	}
	
	public bool adPlayed = false;
	
	/// <summary>
	/// 播放在线广告
	/// </summary>
	/// <param name="start">开始时间</param>
	/// <param name="span">等待时间</param>
	/// <param name="call">回调方法</param>
	public static bool PlayOnlineAD(DateTime start, TimeSpan span, int site, Action<bool> call = null)
	{
		DateTime end = DateTime.Now;
		
		TimeSpan allSpan = end.Subtract(start);
		
		/// 时间大于规定的总时间
		if (allSpan >= span)
		{
			ShowGPAD(site, call);

			return true;
		}
		return false;
	}
    
	
    public static void ShowGPAD(int site,Action<bool> _callBack = null)
	{
	    // In the editor, a given callback gets success at once and the SDK is skipped. With no
	    // callback, the editor falls through to the normal path.
	    if (Application.isEditor)
	    {
	        if (_callBack != null)
	        {
	            _callBack(true);
	            return;
	        }
	    }
	    
	    if (Application.internetReachability == NetworkReachability.NotReachable)
		{
	        //没有网络连接确实性
	        UPanelManager.Instance.ShowTips("Network is not reachable! \n Please check your network setting!");
	        // Returns without calling _callBack, so the caller gets no result when there is no
	        // network.
	        return;
	    }

	    Action<bool, PushType, AdPlayResultCode,int> call = (result,adType, code,cdTime) =>
	    {
	        Debug.LogError("ShowGPAD Result :" + result);
	        
	        // The caller's callback runs before any tip is shown, and it runs for both success and
	        // failure.
	        if (_callBack != null)
	        {
	            _callBack(result);
	        }
	        
	        if (result)
	        {
	            if (code == AdPlayResultCode.VipUser)
	            {
	                Debug.LogError("当前是VIP用户，不需要播放广告");
	            }
	            
	        }
	        else
	        {
	            //显示广告失败的错误信息
	            if (code == AdPlayResultCode.CDing)
	            {
	                UPanelManager.Instance.ShowTips("Advertisement is CDing:" + cdTime);
	            }
	            else
	            {
	                // Failures other than cooldown show a tip only for video ads, so other ad
	                // types fail silently.
	                if(adType == PushType.Video)
	                    UPanelManager.Instance.ShowTips(adType + " Play Fail! Reason:" + code);
	            }
	        }
	    };

        GMGSDK.ShowAdAndVideo(site, call);
	}
	
	/// <summary>
    /// 显示BannerAD，如果已经显示就重置位置
    /// </summary>
    public static void ShowBannerAD(int site, Action _callBack = null)
    {
        Action<bool> call_ = (bool result) =>
        {
            Debug.LogError("ShowBannerAD Result :" + result);
            if (result)
            {
                if (_callBack != null)
                    _callBack();
            }
        };

        if (GMGSDK.HasBannerShow())
        {
            Debug.LogError("HasBannerShow" + GMGSDK.HasBannerShow());
            GMGSDK.ResumeBanner();
            // An already visible banner is resumed and reported as a success right away, without
            // asking the SDK to show it again.
            call_(true);
        }
        else
            GMGSDK.ShowBanner(site, call_);
    }
    
    public static void ResumeBannerAD(Action call = null)
    {
        if (GMGSDK.HasBannerShow())
        {
            GMGSDK.ResumeBanner();
            
            if (call != null)
            {
                call();
            }
        }
    }
    
    public static void HideBannerAD(Action call = null)
    {
        if (GMGSDK.HasBannerShow())
        {
            GMGSDK.HideBanner();
            
            //隐藏banner成功
            if (!GMGSDK.HasBannerShow())
            {
                if (call != null)
                {
                    call();
                }
            }
        }
    }
    
    public static void DestroyBannerAD(Action call = null)
    {
        if (GMGSDK.HasBannerShow())
        {
            GMGSDK.DestroyBanner();
            
            if (call != null)
            {
                call();
            }
        }
    }
	
}
