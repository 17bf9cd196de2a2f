/*
 * Revive countdown panel. On wake it disables the back key, requests an online ad, shows the owned
 * revive count and starts a countdown that ends in the game over screen. Pressing revive sets
 * isClickRevive, which freezes the countdown, then spends a revive item or, with none left, plays
 * a video ad. A failed ad clears the flag so the countdown resumes.
 */
using DG.Tweening;
using static GMGSDK;
using UnityEngine;
using UnityEngine.UI;
using static USDKUtils;
using System.Collections;

public class ReviveUI : UPanelBase<ReviveUI>
{
    public const string c_name = "ReviveUI";
    public bool isClickRevive = false;
    [HowinPlugins.HowinInspectorLabel("视频广告位置")]
    public int adPostion;
    public Image timeIma;

    public Text numText;
    public static void Show(bool active = true)
    {
        USingletonMono<UPanelManager>.Instance.OpenPanel(c_name, active: true);
        if (!active)
        {
            UPanelBase<ReviveUI>.Instance.HidePanelSelf(false);
        }
    }

    public override void _Awake()
    {
        base._Awake();
        specialBackFunction = () => { };
        ADManager.PlayOnlineAD(UPanelBase<GameUI>.Instance.startTime, new System.TimeSpan(0, 0, 15, 0), 3);
        SetReviveNum();
        StartCoroutine(WaitToGameOver(5.5f));
    }

    IEnumerator WaitToGameOver(float t)
    {
        float showNumTime = 5f;
        int numIndex = 4;
        timeIma.enabled = false;
        yield return new WaitForSeconds(1f);
        timeIma.enabled = true;
        timeIma.transform.localScale *= 2;
        timeIma.transform.DOScale(Vector3.one, .2f);
        // Trace: showNumTime falls from 5, and each time its integer part drops below numIndex (to
        // 3, 2, 1, then 0) the sprite becomes that value plus one, 4 down to 1. Once it goes below
        // 0, the loop ends and sprite 0 shows.
        while (true)
        {
            if (numIndex != (int)showNumTime)
            {
                // Guards the first frame, when showNumTime is exactly 5 and would otherwise switch
                // to sprite 6.
                if(showNumTime != 5)
                {
                    numIndex = (int)showNumTime;
                    ImageUtil.SetSprite(timeIma, "UI_daojishi_" + (numIndex+ 1));
                    timeIma.transform.localScale *= 2;
                    timeIma.transform.DOScale(Vector3.one, .2f);
                }
                
            }
            if(!isClickRevive)
                showNumTime -= Time.deltaTime;
            if (showNumTime < 0)
                break;
            yield return 0;
        }
        ImageUtil.SetSprite(timeIma, "UI_daojishi_0");
        timeIma.transform.localScale *= 2;
        timeIma.transform.DOScale(Vector3.one, .2f);
        // With t of 5.5 this is a half-second pause, so game over comes about 6.5 seconds after
        // wake plus any frozen time.
        yield return new WaitForSeconds(t - 5);
        UPanelBase<GameUI>.Instance.ShowGameOverUI();
    }
    public void SetReviveNum()
    {
        numText.text = DataManager.getCount(DataManagerItem.getDataByID((int)ItemIDCustom.Revive)).ToString();
    }

    public void OnClickReviveBtn()
    {
        isClickRevive = true;

        // An owned revive item is spent first, and a video ad is offered only when the count is zero.
        if (DataManager.getCount((int)ItemIDCustom.Revive) > 0)
        {
            GMGSDK.SendConsumeLog(true, 1, 1, 100, 2);
            DataManager.addCount((int)ItemIDCustom.Revive, -1);
            HidePanelSelf(true);
            BRAREDORInterface.instance.PlayerResurrection();
        }
        else
        {
            ADManager.ShowGPAD((int)VideoADPosition.复活界面,(bool result)=>
            {
                if (result)
                {
                    BRAREDORInterface.instance.PlayerResurrection();
                    HidePanelSelf(true);
                }
                else
                {
                    isClickRevive = false;
                }

            });
        }
    }
}
