/*
 * Drives the level-complete result panel. _OnEnable calls RefeshStar, which reads the earned star
 * count and the current level config, fills the three star-condition texts and starts the ShowStar
 * coroutine. Show then fills the score and per-star reward slots, grants those rewards, opens the
 * next level and saves the best star count. Show depends on levelData and starNum, so RefeshStar
 * has to run before it. Each of the three exit methods hides the result panel, flags the
 * background music to play and ends the game through OnGameOver with its own code.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using static GameHelper;
using DG.Tweening;
using UnityEngine.UI;

/// <summary>
/// 通关结算界面
/// </summary>
public class TaskSuccessUI : UPanelBase<TaskSuccessUI> 
{
    /// <summary>
    /// 震屏DoTween
    /// </summary>
    [HowinInspectorLabel("震屏DoTween")]
    public DOTweenAnimation shakeScreenAnim;

    /// <summary>
    /// 星星开始动画延时时间
    /// </summary>
    [HowinInspectorLabel("星星开始动画延时时间")]
    public float starAnimDelayTime = 4.0f;
    /// <summary>
    /// 每颗星星间隔时间
    /// </summary>
    [HowinInspectorLabel("每颗星星间隔时间")]
    public float starAnimPerTime = 1.0f;

    /// <summary>
    /// 星星奖励列表
    /// </summary>
    public List<GameObject> starObjLst;

    /// <summary>
    /// 通关评分文字
    /// </summary>
    public Text gradeText;

    /// <summary>
    /// 通关奖励图片列表
    /// </summary>
    public List<Image> awardImgLst;

    /// <summary>
    /// 通关奖励文字
    /// </summary>
    public List<Text> awardTextLst;

    /// <summary>
    /// 物品奖励列表
    /// </summary>
    public List<UDataItem> awardItemLst;

    /// <summary>
    /// 获得的星星数
    /// </summary>
    private int starNum;

    /// <summary>
    /// 星星要求文字列表
    /// </summary>
    public List<Text> targetTextLst;

    /// <summary>
    /// 当前关卡信息
    /// </summary>
    private UDataLevelConfig levelData;

    public void Show() {
        gameObject.SetActive(true);
        //更新奖励内容并领取
        RefshAward();
        // Opens the next level and keeps the best star count under a per-level key built from the
        // level id.
        UDataSupport.Instance.OpenLevel(levelData.level + 1);
        UPlayerUtils.Save(levelData.id + "LevelStar", Mathf.Max(starNum, UPlayerUtils.GetInt(levelData.id + "LevelStar", 0)));
        // The saved revive count goes into the game-over log together with this run's distance,
        // score, truncated time and pickup value.
        int tReviveCount = UPlayerUtils.GetInt("KaiJiaResurrection", 0);
        USDKUtils.ULogSender.SendGameOverLog(true, tReviveCount, DynamicData.RunDistance, DynamicData.RunScore, (int)DynamicData.RunTime, UGameDataManager.getVali(GameData.PickUp_Id));

    }

    public void RefshAward()
    {
        // Slot 0 of the text and image lists always shows the run score with a coin sprite, so
        // slot i shows star reward i-1.
        awardItemLst = DataManagerLevel.getStarReward(levelData);
        awardTextLst[0].gameObject.SetActive(true);
        awardTextLst[0].text = ((int)DynamicData.RunScore).ToString();
        ImageUtil.SetSprite(awardImgLst[0], "coin");
        // With starNum 2 and four slots, slots 1 and 2 show rewards 0 and 1, and the parent of
        // slot 3 is hidden.
        for (int i = 1; i < awardTextLst.Count; i++)
        {
            if (i <= starNum)
            {
                awardTextLst[i].transform.parent.gameObject.SetActive(true);
                awardTextLst[i].text = "x" + awardItemLst[i - 1].value;
                ImageUtil.SetSprite(awardImgLst[i], DataManagerItem.getDataByID(awardItemLst[i - 1].id).icon);
            }
            else
            {
                awardTextLst[i].transform.parent.gameObject.SetActive(false);
            }
        }
        // Rewards are granted here, once for each call of RefshAward.
        AddAward();
    }

    public void AddAward()
    {
        for (int i = 0; i < awardItemLst.Count;i++)
        {
            // Only the first starNum rewards are added, so with starNum 0 nothing is granted.
            if (i < starNum)
            {
                DataManager.addCount(DataManagerItem.getDataByID(awardItemLst[i].id), awardItemLst[i].value);
            }
        }
    }
    
    public override void _OnEnable()
    {
        base._OnEnable();
        // This runs first because it loads the levelData and starNum that Show and RefshAward
        // later read. The grade text then shows the run score cut to an integer.
        RefeshStar();
        gradeText.text = ((int)DynamicData.RunScore).ToString();
    }

    public void Hide() {
        gameObject.SetActive(false);
    }

    //返回按钮
    public void OnMenuBtnClick() {
        USDKUtils.ULogSender.SendPageLog(false, "TaskSuccessUI", "MenuBtn", "胜利返回主界面");
        //取消关卡界面
        UPanelBase<UIGameResult>.Instance.HidePanelSelf(true);
        UPlayerUtils.Save("IsNeedPlayBgm", 1);
        ModelLevelUIController.ModelLevelImpl.OnGameOver(0);
    }

    //下一关按钮
    public void OnNextLevelBtnClick() {
        UPanelBase<UIGameResult>.Instance.HidePanelSelf(true);
        UPlayerUtils.Save("IsNeedPlayBgm", 1);
        ModelLevelUIController.ModelLevelImpl.OnGameOver(4);
        USDKUtils.ULogSender.SendPageLog(false, "TaskSuccessUI", "NextLevelBtn", "胜利返回关卡选择");
    }

    public void GoToPush(int pushNum)
    {
        UPanelBase<UIGameResult>.Instance.HidePanelSelf(true);
        UPlayerUtils.Save("IsNeedPlayBgm", 1);
        // The argument goes straight to OnGameOver. The menu button passes 0 and the next-level
        // button passes 4.
        ModelLevelUIController.ModelLevelImpl.OnGameOver(pushNum);
    }

    private IEnumerator ShowStar(int starNum)
    {
        // With the defaults of 4 and 1 seconds and three stars, the stars turn on at 4, 5 and 6
        // seconds. A hidden star still takes its full interval.
        yield return new WaitForSeconds(starAnimDelayTime);
        //完成的关卡数动画
        for (int i = 0; i < starObjLst.Count; i++)
        {
            if (i <= starNum - 1)
            {
                starObjLst[i].SetActive(true);
                // Each shown star restarts the screen-shake tween.
                shakeScreenAnim.DORestart(true);
            }
            else { starObjLst[i].SetActive(false); }
            yield return new WaitForSeconds(starAnimPerTime);
        }
    }

    /// <summary>
    /// 刷新星星显示和要求
    /// </summary>
    public void RefeshStar()
    {
        starNum = UPlayerUtils.GetInt("KaiJiaCurStar", 0);
        levelData = DataManagerLevel.getDataByLevel(UGameDataManager.getVali(GameData.GameLevel_Id));
        // Exactly three condition texts are filled, so targetTextLst and the list from
        // getStarCondition both need at least three entries.
        for (int i = 0; i < 3; i++)
        {
            SetStarText(DataManagerLevel.getStarCondition(levelData)[i], targetTextLst[i]);
        }
        StartCoroutine(ShowStar(starNum));
    }

    /// <summary>
    /// 设置星星文字说明
    /// </summary>
    /// <param name="num"></param>
    /// <param name="text"></param>
    public void SetStarText(int num, Text text)
    {
        // Level types 13, 15 and 17 show a defeat target, type 1 shows a collect target and type
        // 18 hides the text. Any other type leaves the text unchanged.
        switch (levelData.levelType)
        {
            case 13:
                text.text = "击败" + num + "个";
                text.gameObject.SetActive(true);
                break;
            case 1:
                text.gameObject.SetActive(true);
                text.text = "收集" + num + "个";
                break;
            case 18:
                text.gameObject.SetActive(false);
                break;
            case 17:
                text.text = "击败" + num + "个";
                text.gameObject.SetActive(true);
                break;
            case 15:
                text.text = "击败" + num + "个";
                text.gameObject.SetActive(true);
                break;
        }
    }

}
