/*
 * Plays back the result of a sweep run. Start loads two UI prefabs and starts a coroutine. The
 * coroutine adds one reward row under mount for each entry in DataManager's
 * moopingUpData.rewardDatas, waits while each row animates, and scrolls mount upward when rows
 * would pass ViewH. It then appends a result row, reveals the close button and turns on drag
 * scrolling. Last, it may raise one-time monster and ruins prompts, each keyed by a per-player
 * record, whose callbacks step back or jump to the ruins activity.
 */
using System.Collections;
using UnityEngine;
using ElviTix.Sociaty;
using com.elvitix.mo.message;

/// <summary>
/// 扫荡结算界面
/// </summary>
public class MoopingUpResultWindow : WindowActor
{
    public const string windowName = "MoopingUpResultWindow";
    // The window manager that the close and result handlers step back through.
    static WindowManager activeSystem { get { return WindowManager.Instance; } }

    /// <summary>
    /// 数量奖励
    /// </summary>
    public GameObject prefabRewardItem = null;

    /// <summary>
    /// 扫荡成果
    /// </summary>
    public GameObject prefabResultItem = null;

    /// <summary>
    /// 挂载点
    /// </summary>
    public Transform mount = null;

    /// <summary>
    /// 关闭按钮
    /// </summary>
    public ButtonAgent closeBt = null;

    /// <summary>
    /// 最大显示高度
    /// </summary>
    public int ViewH;

    /// <summary>
    /// 扫荡每次高度
    /// </summary>
    public int ItemH;

    /// <summary>
    /// 扫荡成功高度
    /// </summary>
    public int ResultH;

    /// <summary>
    /// 扫荡每次
    /// </summary>
    Object itemPrefab;

    /// <summary>
    /// 英雄
    /// </summary>
    Object heroPrefab;


    public override string WindowName { get { return windowName; } }

    protected override void Start()
    {
        // The close button stays hidden until the coroutine reaches its end, so the window can
        // only be closed once every row has been placed.
        closeBt.gameObject.SetActive(false);
        closeBt.ClickHandler = onClose;
        itemPrefab = ResManager.Instance.loadAssetSync("UI/UI_FBSummary_Item", ResManager.ResideType.None);
        heroPrefab = ResManager.Instance.loadAssetSync("UI/UI_FBSummary_hero", ResManager.ResideType.None);
        showResult();
    }

    private void showResult()
    {
        // The rows hand these prefabs on to their own children, so nothing is shown unless both
        // loaded.
        if (null == heroPrefab || null == itemPrefab)
        {
            return;
        }
        StartCoroutine(resultAnimation());
    }

    IEnumerator resultAnimation()
    {
        MoopingUpData data = DataManager.Instance.moopingUpData;
        

        WaitForSeconds wait = new WaitForSeconds(0.2f);
        float h = 0f;

        Vector3 sourcePos = mount.localPosition;

        int fightCount = 0;
        int total = data.rewardDatas.Count;

        for (fightCount = 0; fightCount < total; fightCount++)
        {
            AudioSystem.Instance.play(127, null, AudioSystem.SwitchType.Fade, null);
            GameObject itemGo = Instantiate(prefabRewardItem) as GameObject;
            MoopingUpRewardItem rewardItem = itemGo.GetComponent<MoopingUpRewardItem>();
            // Drag scrolling stays off while rows are still being added; it is turned back on for
            // every child once the result row is in place.
            itemGo.GetComponent<UIDragScrollView>().enabled = false;
            rewardItem.itemPrefab = itemPrefab;
            rewardItem.fightIndex = fightCount;
            // Each row sits one ItemH below the previous one: with ItemH 100, row 2 sits at y =
            // -200. After the loop, h still holds the last row's offset, which the result row
            // reuses.
            h = ItemH * fightCount;
            itemGo.SetActive(true);
            itemGo.transform.parent = mount;
            itemGo.transform.localPosition = new Vector3(0f, -h, 0f);
            itemGo.transform.localScale = Vector3.one;
            // This matches the row's own cap of six reward slots. The wait covers the row's item
            // animation: 4 rewards give 4 * 0.3 + 0.2 = 1.4 s.
            int num = data.rewardDatas[fightCount].stageRewards.Count <= 6 ? data.rewardDatas[fightCount].stageRewards.Count : 6;
            yield return new WaitForSeconds(num * 0.3f + 0.2f);

            float bottom;

            // bottom is how far the content will reach after this step. For the last row that is
            // all rows plus the result block; otherwise it leaves room for the next row. With
            // ItemH 100, ViewH 350 and fightCount 2 of 5, bottom is 400, so mount tweens up to
            // sourcePos.y + 90 (50 overflow plus a 40 margin).
            if (fightCount >= total - 1)
            {
                bottom = (fightCount + 1) * ItemH + ResultH;
            }
            else
            {
                bottom = (fightCount + 2) * ItemH;
            }

            if (bottom > ViewH)
            {
                ACManager.Instance.Play(
                           "moopingup.move",
                           "zero2one",
                           0.2f,
                           mount.gameObject,
                           mount.localPosition,
                           sourcePos + new Vector3(0, bottom - ViewH + 40, 0),
                           ACTween.TweenType.position,
                           true,
                           ACTween.PlayMode.Once,
                           TimeManager.TimeType.scale_time,
                           null);
            }
            yield return wait;
        }

        GameObject resultGo = Instantiate(prefabResultItem) as GameObject;
        MoopingUpResultItem resultItem = resultGo.GetComponent<MoopingUpResultItem>();
        resultItem.heroPrefab = heroPrefab;
        resultGo.SetActive(true);
        resultGo.transform.parent = mount;
        resultGo.transform.localPosition = new Vector3(0f, -h, 0f);
        resultGo.transform.localScale = Vector3.one;
        yield return new WaitForSeconds(2f);

        // These steps run only after the 2 s pause, once the result row has had time to show.
        LeveUpWindow.showLevelUp();
        closeBt.gameObject.SetActive(true);

        UIDragScrollView[] sttsArray = mount.GetComponentsInChildren<UIDragScrollView>();

        for (int i = 0, len = sttsArray.Length; i < len; ++i)
        {
            sttsArray[i].enabled = true;
        }

        // The flag is cleared before prompting, so the prompt appears only once per set. The
        // "monsterfb" record per player picks message 86 the first time and 85 on later runs.
        if (DataManager.Instance.mFightData.showMonsterFbMsg)
        {
            DataManager.Instance.mFightData.showMonsterFbMsg = false;           

            if (RecordManager.Instance.Record.GetInt("monsterfb" + PlayerManager.GetInstance().playerId, 0) == 0)
            {
                RecordManager.Instance.Record.SetInt("monsterfb" + PlayerManager.GetInstance().playerId, 1);
                MsgCenter.ShowMessage(86, onMsgResult, new string[] { });
            }
            else
            {
                MsgCenter.ShowMessage(85, onMsgResult, new string[] { });
            }
        }

        // The ruins prompt is held back during a guide. Its flag is cleared only inside this
        // branch, so it stays set until a run ends outside a guide.
        if (DataManager.Instance.mFightData.showRuinsFbMsg && !GuideSystem.Instance.isGuiding())
        {
            RuinsData ruinsInfo = null;
            if (DataManager.Instance.ruinsDict.ContainsKey(DataManager.DEFAULTINDEX))
            {
                ruinsInfo = DataManager.Instance.ruinsDict[DataManager.DEFAULTINDEX];
            }

            DataManager.Instance.mFightData.showRuinsFbMsg = false;

            // A prompt needs the default ruins entry to exist and still be locked. As with the
            // monster prompt, a per-player record picks 131 the first time and 132 afterwards.
            if (ruinsInfo != null && !ruinsInfo.isUnlock)
            {
                if (RecordManager.Instance.Record.GetInt("ruinsfb" + PlayerManager.GetInstance().playerId, 0) == 0)
                {
                    RecordManager.Instance.Record.SetInt("ruinsfb" + PlayerManager.GetInstance().playerId, 1);
                    MsgCenter.ShowMessage(131, onRuinsMsg, new string[] { });
                }
                else
                {
                    MsgCenter.ShowMessage(132, onRuinsMsg, new string[] { });
                }
            }
        }

    }

    void onClose(GameObject go)
    {
        // Closing steps back one window through the window manager.
        activeSystem.JumpToWindow(null, JumpType.forback, null, null);
    }

    

    bool onMsgResult(int result)
    {
        // Any result other than 1 only dismisses the message. Result 1 steps back twice, then asks
        // FightFBWindow, if open, to show the chapter from maxChaperId(1). True is returned in
        // every case.
        if (result == 1)
        {
            //跳转活动主界面
            activeSystem.JumpToWindow(null, JumpType.forback, null, null);

            //跳转副本精英主界面
            activeSystem.JumpToWindow(null, JumpType.forback, null, null);
            FightFBWindow FightWindow = WindowManager.Instance.findWindow("FightFBWindow") as FightFBWindow;
            if (FightWindow != null)
            {
                FightWindow.jumpToChapter(DataManager.Instance.mFightData.maxChaperId(1), 1);
            }
        }
        return true;
    }

    /// <summary>
    /// 遗迹的图标通知返回值回调
    /// </summary>
    /// <param name="result"></param>
    /// <returns></returns>
    bool onRuinsMsg(int result)
    {
        if (result == 1)
        {
            // Indexed directly, without the check used in the coroutine, because this prompt is
            // raised only after that entry was found.
            RuinsData ruinsInfo = DataManager.Instance.ruinsDict[DataManager.DEFAULTINDEX];

            // With no current guild, the ruins data syncs member info itself. Otherwise, when
            // propertys holds one entry, the guild members and the player's gang attributes are
            // refreshed.
            if (SociatyManager.Instance.cur_sociaty == null)
            {
                ruinsInfo.SyncSociatyMemberInfo();
            }
            else
            {
                if (SociatyManager.Instance.cur_sociaty.propertys.Length == 1)//自己把自己创建了
                {
                    SociatyManager.Instance.cur_sociaty.GetMembers();

                    HeroToolkit.SyncPlayerAtt(null, new PlayerAttType[]{
						PlayerAttType.player_gang_id,
						PlayerAttType.player_gang_title,
						PlayerAttType.player_gang_contribution,
						PlayerAttType.player_gang_feats
					});
                }
            }
            // This window is closed fully first, then RuinsActivity opens with exchange, passing
            // this window.
            WindowStack.Instance.CloseWindowTotally(MoopingUpResultWindow.windowName, true);
            WindowStack.Instance.JumpToWindow("RuinsActivity", JumpType.exchange, this, null);
        }
        return true;
    }
}
