/*
 * End-of-run results panel. On Awake it reads the run score and GameUI's coins, logs the run
 * through GMGSDK and draws both numbers as digit images, and Start requests the game-over ad.
 * While the panel is enabled, back acts like the home button. Continue and home both respawn the
 * character through BRAREDORInterface before hiding the panel, and the video button credits the
 * run's coins a second time.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class GameOverUI : UPanelBase<GameOverUI>
{
    public const string c_name = "GameOverUI";

    public SetNumberImg setScoreIma;
    public SetNumberImg setCoinIma;

    public int score;
    public int coin;

    public GameObject doubleCoinBtn;

    public PromotionBtn proBtn;


    /// <summary>
    /// 打开游戏结束页面
    /// </summary>
    /// <param name="active">If set to <c>true</c> active.</param>
    public static void Show(bool active = true)
    {
        USingletonMono<UPanelManager>.Instance.OpenPanel(c_name, null);
        if (!active)
        {
            Instance.HidePanelSelf(false);
        }
    }

    void Start()
    {
        ADManager.ShowGPAD((int)ADData.AD_OverPanel, null);
    }


    public override void _Awake()
    {
        base._Awake();

        SetScore();
    }

    public override void _OnEnable()
    {
        base._OnEnable();

        proBtn.Init();

        specialBackFunction = delegate
        {
            OnClickHomePanel();
        };
    }

    public override void _OnDisable()
    {
        base._OnDisable();

        specialBackFunction = delegate
        {
        };
    }

    public void SetScore()
    {
        score = (int)DynamicData.RunScore;
        coin = UPanelBase<GameUI>.Instance.coin;
        GMGSDK.SendGameOverLog(false,UGameDataManager.getVali(GameData.Resurrect_Count), DynamicData.RunDistance,score, (int)DynamicData.RunTime,coin);
        //设置分数和金币的数字图片
        setScoreIma.SetIma(score);
        setCoinIma.SetIma(coin);
    }

    //继续
    public void OnClickContinueBtn()
    {
        BRAREDORInterface.instance.mInf.RestartGame();//角色重生成

        HidePanelSelf(true);//关闭游戏结束界面，让玩家继续操作
        BRAREDORInterface.instance.OnClickStartGame();//开始跑图
    }

    public void OnClickHomePanel()
    {
        BRAREDORInterface.instance.mInf.RestartGame();//角色重生成

        HidePanelSelf(true);//关闭游戏结束界面，回到初始UI

        // MainUI is shown only when the role animation's callback fires, not when the panel hides.
        BRAREDORInterface.instance.mInf.ShowRoleAnim(true, () => MainUI.Show(true));
    }

    public void OnClickADBtn()
    {
        ADManager.ShowGPAD((int)ADData.AD_GameoverCoin, (result) =>{
            if (result)
            {
                //加倍金币
                DataController.AddCoin(coin);
                // Hiding the button keeps this bonus from being claimed again from the same panel.
                doubleCoinBtn.SetActive(false);
                // Active digit children are removed so the new number does not stack on the old
                // digits. Destroy is deferred to the end of the frame, so indices don't shift
                // during the loop.
                for (int i = 0; i < setCoinIma.transform.childCount; i++)
                {
                    if (setCoinIma.transform.GetChild(i).gameObject.activeInHierarchy)
                    {
                        Destroy(setCoinIma.transform.GetChild(i).gameObject);
                    }
                }

                setCoinIma.SetIma(coin * 2);

                // The number starts at five times its size and shrinks to normal over 0.2 seconds.
                setCoinIma.transform.localScale = Vector3.one * 5;
                setCoinIma.transform.DOScale(Vector3.one, 0.2f);

                // The tip reports coin, the amount added, not the doubled total.
                USingletonMono<UPanelManager>.Instance.ShowTips(ULanguageManager.GetString("TipText1") + coin + " coins");
            }
        });
    }
}
