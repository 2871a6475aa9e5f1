/*
 * Shows the battle settlement screen from the settlement data held in DataManager. On a win, Start
 * fills the experience panel with one hero card per team hero, and a chain of callbacks runs in
 * order: root tween, each hero's experience animation, item tween, a star coroutine, an
 * item-reveal coroutine, and finally the level-up window, back button and unlock hints. On a loss,
 * it shows the fail panel, fills upList with the upgrade suggestions that currently apply, and
 * shows or hides the upgrade button. Exiting closes the window and hands control to a story
 * trigger, a chapter video, or the Main scene.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using NetWork;
using System;
using ElviTix.Common;
using ElviTix.Sociaty;


/// <summary>
/// 战斗结算
/// </summary>
public class StatementWindow :Window
{
    public const string name = "StatementWindow";

    public GameObject failView;
    public GameObject upListView;
    public CenterChildren heros;
    public GridSupport upList;
    /// <summary>
    /// One star widget per battle goal; itemTweenFinish and starAnimation both index exactly three
    /// entries.
    /// </summary>
    public StatementStar[] expViewGoal = new StatementStar[3];

    /// <summary>
    /// Item i from the settlement is parented to slot i, so the slot count bounds how many items
    /// can be shown.
    /// </summary>
    public Transform[] itemViewItemMount = new Transform[12];

    public ButtonAgent itemViewBackBt;
    public ButtonAgent failViewBackBt;
    public ButtonAgent failViewUpBt;
    public ButtonAgent upListViewBackBt;
    public int itemWidth;

    public CenterChildren failViewCent;
    public CenterChildren winViewCent;

    public GameObject failViewRedPoint;//升不升级失败界面标志
    public GameObject winViewRedPoint;//升不升级胜利界面标志
    UnityEngine.Object ItemPrefab = null;
    SettlementData sd = null;
    UnityEngine.Object awardItemPrefab = null;
    UIScrollView itemScroll = null;
    public TweenCtrl tweenRoot;
    public TweenCtrl tweenItem;
    public UILabel expViewLv;
    public UILabel expViewExp;
    public UILabel expViewGold;
    /// <summary>
    /// Replaced by the team size in showExpView; rootTweenFinish and onExpAnimationFinish use it to
    /// know when every hero animation has reported back.
    /// </summary>
    int heroCount = 4;
    StatementHero[] heroArray = new StatementHero[4];
    /// <summary>
    /// Counts finished hero experience animations; it is reset in rootTweenFinish before any
    /// animation starts.
    /// </summary>
    private int leveUpEffectIndex;
    protected override void Start()
    {
        // The scroll view sits two levels above the first item slot; itemAnimation disables it
        // while items slide in.
        itemScroll = itemViewItemMount[0].parent.parent.GetComponent<UIScrollView>();

        ItemPrefab = ResManager.Instance.loadAssetSync("UI/UI_FBSummary_Item", ResManager.ResideType.None);
        awardItemPrefab = ResManager.Instance.loadAssetSync("UI/UI_FBSummary_hero", ResManager.ResideType.None);

        failViewUpBt.showHint = false;
        sd = DataManager.GetInstance().fightData_;
        // The key picks which tweens under tweenRoot play: the "win" set or the "fail" set.
        string keyStr = sd.isFirstWinning ? "win" : "fail";

        tweenRoot.Play(new SampleStrFilter(keyStr), TweenCtrl.PlayMode.Forward);

        //胜利
        if (sd.isFirstWinning)
        {
            tweenRoot.onFinish = rootTweenFinish;
            showExpView();
        }
        else//失败
        {
            failView.SetActive(true);
            failViewCent.gameObject.SetActive(true);
            failViewBackBt.gameObject.SetActive(true);

            failViewBackBt.onClick = onExitBattle;

            int ret = initUpListView();
            // The hint and its effect appear only when at least one upgrade suggestion was added
            // to upList.
            failViewUpBt.showHint = ret > 0;
            if (failViewUpBt.showHint)
            {
                EffectManager.plat.play(1109, null, failViewUpBt.gameObject, null, null);
				failViewRedPoint.SetActive(true);
            }

            // If the feature is locked or the upgrade window is already queued, the button is
            // hidden and the panel is re-centred without it.
            if (!shouldShowUpList())
            {
                failViewUpBt.gameObject.SetActive(false);
                failViewCent.sync = true;
            }

            failViewUpBt.onClick = onUpClick;
            upListViewBackBt.onClick = onUpListBackClick;
        }
    }

    private bool shouldShowUpList()
    {
        // Suggestions are offered only once the enhance/star-up function is open and UpGradeWindow
        // is not already in the window sequence.
        if (!PlayerManager.GetInstance().HasAnyFunc((uint)EnumFunctionOpen.EnhanceAndStarUp) )
            return false;

        if (WindowActor.getInstance().IsWinInSequence("UpGradeWindow") == true)
            return false;

        return true;
    }

    /// <summary>
    /// Each check that passes adds one keyed entry ("0" to "6") and adds one to the count. For
    /// example, if only the star-map and gem checks pass, the list holds "0" and "5" and the method
    /// returns 2. The artifact entry is added once even when both artifact checks pass.
    /// </summary>
    private int initUpListView()
    {
        int ret = 0;
        if (HeroToolkit.IsCanAllHerosStarMapUp())
        {
            ret++;
            upList.AddItem("0");
        }

        if (HeroToolkit.CheckAllHerosUpgrade())
        {
            ret++;
            upList.AddItem("1");
        }

        if (UpGradeWindow.CheckHeroEquipsLvUp())
        {
            ret++;
            upList.AddItem("2");
        }

        if (UpGradeWindow.CheckHeroEquipsUpgrade())
        {
            ret++;
            upList.AddItem("3");
        }

        if (BagWindow.IsCanEquipRecast())
        {
            ret++;
            upList.AddItem("4");
        }

        if (BagWindow.IsCanInsetGem())
        {
            ret++;
            upList.AddItem("5");
        }

        if (ArtifactManager.GetInstance().CheckFirstArtifactLvup(true, true) > 0
            || ArtifactManager.GetInstance().CheckFirstArtifactUpgrade(true, true) > 0)
        {  
            ret++;
            upList.AddItem("6");
        }

        // Sorts the entries that were added, using the default compare.
        upList.Reposition(false, new GridSupport.DefaultCompare(), true, false);
        return ret;
    }

    void rootTweenFinish(TweenCtrl.PlayMode pm, bool isBack)
    {
        // The counter must be zeroed before any hero animation can call back, or the item tween
        // could start early.
        leveUpEffectIndex = 0;
        for (int i = 0; i < heroCount; i++)
        {
            heroArray[i].showHeroExpAnimation(onExpAnimationFinish);
        }
	// With no heroes, no callback would ever arrive, so the chain is advanced directly.
	if(heroCount == 0) {
		onExpAnimationFinish();
	}
    }

    void onExpAnimationFinish()
    {
        // Only the last callback passes this test. With three heroes, the third call raises the
        // counter to 3 and starts the item tween.
        if (++leveUpEffectIndex >= heroCount)
        {
            tweenItem.onFinish = itemTweenFinish;
            tweenItem.PlayForward();
        }
    }

    void itemTweenFinish(TweenCtrl.PlayMode pm, bool isBack)
    {
        string[] gStrs = new string[] {
            MainToolkit.LookUpDictionary(240725),
            MainToolkit.LookUpDictionary(240726),
            MainToolkit.LookUpDictionary(240727)
        };

        // All three stars start unlit with their goal text; starAnimation lights them afterwards.
        for (int i = 0; i < 3; i++)
        {
            expViewGoal[i].showStar(false, gStrs[i]);
        }

        StartCoroutine(starAnimation());
    }

    void showItem()
    {
        StartCoroutine(itemAnimation());
    }

    void showBackButton()
    {
        // Uses += on the listener, so each call to this method adds one more exit handler.
        UIEventListener.Get(itemViewBackBt.gameObject).onClick += onExitBattle;
        winViewCent.gameObject.SetActive(true);
        itemViewBackBt.gameObject.SetActive(true);
        upListViewBackBt.onClick = onUpListBackClick;
        if (DataManager.GetInstance().fbData_.refreshFBOpenState)
        {
            DataManager.GetInstance().fbData_.refreshFBOpenState = false;
            // The flag key combines "monsterfb" with the player's sID, so the first-time message
            // is tracked per player on this device. Later completions show the unlock message
            // instead.
            if (RecordManager.GetInstance().PScache.GetInt(string.Concat("monsterfb", PlayerManager.GetInstance().sID)) == 0)//本地首次完成该副本
            {
                RecordManager.GetInstance().PScache.SetInt(string.Concat("monsterfb", PlayerManager.GetInstance().sID), 1);
                MsgCenter.ShowMessage((int)MsgCenter.MsgType.MST_MONSTERFB, new MsgCenter.MsgResult(onMsgResult));
            }
            else
            {
                //提示解锁魔王副本
                MsgCenter.ShowMessage((int)MsgCenter.MsgType.MST_MONSTERFB_OPEN, new MsgCenter.MsgResult(onMsgResult));
            }
        }   

        if (DataManager.GetInstance().fbData_.requireRuinsUnlockHint)
        {  
            // This return happens before the hint flag is cleared, so the flag stays set while a
            // guide is running.
            if (GuideSystem.GetInstance().isGuiding())
            {
                //正在引导，不提示遗迹解锁
                return;
            }
            RuinsData ruinData = null;
            if (DataManager.GetInstance().RuinsDatas.ContainsKey(DataManager.zoneId_))
            {
                ruinData = DataManager.GetInstance().RuinsDatas[DataManager.zoneId_];
            }
            // From here on the flag is cleared, even when no hint is shown because the zone has no
            // ruin data or its group is full level.
            DataManager.GetInstance().fbData_.requireRuinsUnlockHint = false;
            if (ruinData == null || ruinData.fullLvGangGroup)
            {
                return;
            }
            if (RecordManager.GetInstance().PScache.GetInt(string.Concat("ruinsfb", PlayerManager.GetInstance().sID)) == 0)//本地首次完成该副本
            {
                RecordManager.GetInstance().PScache.SetInt(string.Concat("ruinsfb", PlayerManager.GetInstance().sID), 1);
                MsgCenter.ShowMessage((int)MsgCenter.MsgType.MST_RUINSFB, new MsgCenter.MsgResult(onRuinsMsg));
            }
            else
            {
                //提示解锁悬赏任务
                MsgCenter.ShowMessage((int)MsgCenter.MsgType.MST_RuinsFBFight_Open, new MsgCenter.MsgResult(onRuinsMsg));
            }
        }

    }

    /// <summary>
    /// Result 1 opens the fight window on the highest chapter of type 1. The exit is called with
    /// null, so onExitBattle queues no RuinsActivity window. Every result returns true.
    /// </summary>
    bool onMsgResult(int iResult)
    {
        if (iResult == 1)//跳转到战斗
        {
            DataManager.GetInstance().fbData_.fType = 1;
            DataManager.GetInstance().fbData_.fightzoneID = DataManager.GetInstance().fbData_.maxChaperId(1);
            NotifyData winData = DataManager.GetInstance().notifyData;
            winData.addNotify(NotifyData.NotifyType.ShowWindow, "FightFBWindow", false);
            onExitBattle(null);
        }
        return true;
    }

    void showExpView()
    {
        // Concatenating with an empty string turns the level number into the label text.
        expViewLv.text = string.Concat(string.Empty, sd.playerExpLv);
        expViewExp.text = string.Concat("+", sd.playerExp);
        expViewGold.text = string.Concat("+", sd.gold);

        GameObject obj;
        FBData fbData = DataManager.GetInstance().fbData_;

        heroCount = fbData.heroVec.Count;

        // Each card is named by its team index and receives the same experience gain, sd.heroExp,
        // together with its hero's current level and experience.
        for (int i = 0; i < heroCount; i++)
        {
            obj = UnityEngine.Object.Instantiate(awardItemPrefab) as GameObject;
            obj.name = i.ToString();
            obj.transform.parent = heros.transform;
            obj.transform.localScale = Vector3.one;
            heroArray[i] = obj.GetComponent<StatementHero>();
            heroArray[i].heroId = fbData.heroVec[i].heroId;
            heroArray[i].heroExp = sd.heroExp;
            heroArray[i].heroLv = fbData.heroVec[i].level;
            heroArray[i].heroCurExp = fbData.heroVec[i].exp;
        }
        // Setting sync lets the centring container lay out the newly added cards.
        heros.sync = true;
    }
    IEnumerator starAnimation()
    {
        if (sd.isFirstWinning)
        {
            // One WaitForSeconds is reused, so stars light at half-second steps, each following
            // its entry in sd.threeStars.
            WaitForSeconds wfs = new WaitForSeconds(0.5f);
            bool[] isShowStars = sd.threeStars;
            for (int i = 0; i < 3; i++)
            {
                expViewGoal[i].showStar(isShowStars[i]);
                yield return wfs;
            }
        }
        showItem();
    }

    IEnumerator itemAnimation()
    {
        if (sd.isFirstWinning)
        {
            // Scrolling stays off while items are placed and slid in, so the player cannot drag
            // the strip mid-animation.
            itemScroll.enabled = false;
            yield return new WaitForSeconds(1.0f);

            WaitForSeconds seconds02 = new WaitForSeconds(0.2f);
            WaitForSeconds seconds10 = new WaitForSeconds(1.0f);
            WaitForSeconds seconds001 = new WaitForSeconds(0.01f);
            SettlementData.ItemInfo[] itemInfoArr = sd.iterms;
            int length = sd.iterms_num;
            GameObject obj;
            StatementItem si;
            ElviTix.TableUtility.ItemBase temData;

            for (int i = 0; i < length; i++)
            {
                // The first five items fit without scrolling. From the sixth item (i = 5) on, the
                // strip slides left by one itemWidth before each new item.
                if (i > 4)
                {
                    float deltaTime = 0;
                    Vector3 v3 = itemViewItemMount[0].parent.localPosition;
                    float x = v3.x;
                    float toTime = 0.5f;
                    // The slide uses unscaled time clamped to 0.5 s. For example, with itemWidth
                    // 100 and a start x of 0, at 0.25 s x is -50, and the final assignment snaps
                    // it to exactly -100.
                    while (deltaTime < toTime)
                    {
                        deltaTime += Time.unscaledDeltaTime;
                        if (deltaTime > toTime)
                        {
                            deltaTime = toTime;
                        }
                        v3.x = x - deltaTime / toTime * itemWidth;
                        itemViewItemMount[0].parent.localPosition = v3;
                        yield return seconds001;
                    }
                    v3.x = x - itemWidth;
                    itemViewItemMount[0].parent.localPosition = v3;
                }

                obj = UnityEngine.Object.Instantiate(ItemPrefab) as GameObject;
                si = obj.GetComponent<StatementItem>();
                si.item = itemInfoArr[i];
                obj.transform.parent = itemViewItemMount[i];
                obj.transform.localPosition = Vector3.zero;
                obj.transform.localScale = Vector3.one;
                temData = (ElviTix.TableUtility.ItemBase)ElviTix.TableUtility.TableManager.GetInstance().GetDataByKey(typeof(ElviTix.TableUtility.ItemBase), itemInfoArr[i].itemId);
                // Items of epic quality or higher get a one-second pause; others get 0.2 s.
                if (temData.quality >= (int)EquipQuality.EQ_Epic)
                {
                    yield return seconds10;
                }
                else
                {
                    yield return seconds02;
                }
            }
           
            // Scrolling is turned back on only when there are more than four items; with four or
            // fewer it stays disabled.
            if (length > 4)
            {
                itemScroll.enabled = true;
            }
        }

        LeveUpWindow.showLevelUp();
		showBackButton();

    }
    //退出战斗录像，副本界面
    public void onExitBattle(GameObject go)
    {
        closeWindow();
        // A non-null go means the back button was pressed; only then, and only on this stage, is
        // the RuinsActivity window queued.
        if (null != go && GGameLogic.curStage == 196609)
        {
            NotifyData winData = DataManager.GetInstance().notifyData;
            winData.addNotify(NotifyData.NotifyType.ShowWindow, "RuinsActivity", false);
        }
        

		// On a first win, a story trigger that returns true takes over and nothing else happens.
		// Otherwise a chapter video plays, and only if none plays is the Main scene loaded here.
		if ((DataManager.GetInstance().fightData_.isFirstWinning == true) &&
			(SitcomSystem.GetInstance().BattleTrigger (SitcomSystem.BattleTriggerType.Statement, null) == true))
		{	//! 触发剧章
		}
        else if (!playVedio())
        {
            SceneManager.GetInstance().loadScene("Main", null, true);
        }
    }

    bool playVedio()
    {
        // A video plays only when one was requested and the battle was a first win.
        if (!DataManager.GetInstance().fightData_.isReqVedio)
            return false;

        if (!DataManager.GetInstance().fightData_.isFirstWinning)
            return false;

        FBData fbData = DataManager.GetInstance().fbData_;
        string path = fbData.currentChapterData.vedioName;
        // A missing path or one shorter than five characters counts as no video. For a lost
        // chapter, the chapter id is saved under "LostVedio" and the cache is flushed.
        if (string.IsNullOrEmpty(path) || path.Length < 5)
        {
            if (fbData.currentChapterData.type == (int)FBData.ChapterData.ChapterType.LostChapter)
            {
                RecordManager.GetInstance().PScache.SetInt("LostVedio", fbData.currentChapterData.id);
                RecordManager.GetInstance().PScache.Save();
            }
            return false;
        }

        GHelper.playVedio(new string[] { path }, onVedioFinish);
        return true;
    }

    /// <summary>
    /// Main is loaded only when the movie reports End; any other state is ignored.
    /// </summary>
    void onVedioFinish(UIMovie.State ret)
    {
        if (ret != UIMovie.State.End)
            return;

        SceneManager.GetInstance().loadScene("Main");
    }

    bool onRuinsMsg(int iResult)
    {
        if (iResult == 1)//跳转到公会遗迹界面
        {
            RuinsData ruinData = DataManager.GetInstance().RuinsDatas[DataManager.zoneId_];
            // With no guild data, member info is synced through the ruin data. When the guild
            // lists only one member, the member list and four guild attributes are requested
            // before the ruins window is queued.
            if (SociatyManager.Instance.mSociatyData == null)
            {
                ruinData.SyncSociatyMemberInfo();
            }
            else if (SociatyManager.Instance.mSociatyData.members.Length == 1)
            {
                //自身在公会且信息无同步时，才做同步
                SociatyManager.Instance.mSociatyData.GetMembers();
                HeroToolkit.SyncPlayerAtt(null, new com.elvitix.mo.message.PlayerAttType[]{
                    com.elvitix.mo.message.PlayerAttType.player_gang_id,
                    com.elvitix.mo.message.PlayerAttType.player_gang_title,
                    com.elvitix.mo.message.PlayerAttType.player_gang_contribution,
                    com.elvitix.mo.message.PlayerAttType.player_gang_feats});
            }
            NotifyData winData = DataManager.GetInstance().notifyData;
            winData.addNotify(NotifyData.NotifyType.ShowWindow, "RuinsActivity", false);
            onExitBattle(null);
        }
        return true;
    }

    void onUpClick(GameObject go)
    {
        upListView.gameObject.SetActive(true);
    }


    void onUpListBackClick(GameObject go)
    {
        upListView.gameObject.SetActive(false);
    }
}
