/*
 * Builds the arena playoff reward panel when the window starts, then routes its two buttons to
 * other windows. Start looks up the table row for the player's god-war rank and picks one id/count
 * array pair by photonType (2 gold, 3 diamond, anything else siver). It fills one UI slot per
 * entry, hides empty and surplus slots, and then plays the intro tween.
 */
using GCNetwork.Fighting;
using ElviTix;
using ElviTix.TableUtility;
using System;
using System.Collections.Generic;
using UnityEngine;
using com.elvitix.mo.message;
using com.elvitix.network.messages;
using com.zenvalor.steam.game.battle;
using ElviTix.CommonUtility.Sound;
using GCNetwork;
using ElviTix.Common;
using ElviTix.CommonUtility.Tween;

public class ArenaPlayoffWindow : WindowActor
{
    public const string TAGNAME = "ArenaPlayoffWindow";
    // The window manager the fight button jumps through.
    static WindowManager WindowManager { get { return WindowManager.Instance; } }

    public UISprite levelZone;
    public UISprite[] rewardIcons;
    public UISprite[] rewardBoxs;
    public ItemView[] items;
    public Transform[] rewardItemRoots;

    // 排行榜
    public ButtonAgent btnRankList;
    // 应战
    public ButtonAgent btnFight;
    // 排名
    public UILabel rankStr;
    public TweenCtrl animCtrl;

    /// <summary>
    /// Holds only the rewards actually shown, so skipped zero-id slots make its indices drift from
    /// slot indices.
    /// </summary>
    private List<TaskReward> showRewards = new List<TaskReward>();

    public override String TagName
    {
        get
        {
            return TAGNAME;
        }
    }

    // Use this for initialization
    protected override void Start()
    {
        base.Start();

        UIParamsPool.Value.Declare("type", PlayerManager.GetInstance().photonType);
        rankStr.Content = Strings.DefaultComplateStr(Strings.LookUpDictionary(240706));
        GHelper.setSprite(levelZone, "Ach_lv.Format" + PlayerManager.GetInstance().photonType);
        btnRankList.perform = BtnRankList_Click;
        btnFight.perform = BtnFight_Click;

        // ids and counts are read in parallel by index, so counts must be at least as long as ids,
        // and every slot array must have at least ids.Length entries.
        ArenaPlayOffs arenaPlayOffs = TableManager.GetInstance().GetData<ArenaPlayOffs>(PlayerManager.GetInstance().photonGodWarRank);
        int[] ids = arenaPlayOffs.siver;
        int[] counts = arenaPlayOffs.siverCount;
        if (PlayerManager.GetInstance().photonType == 2)
        {
            ids = arenaPlayOffs.gold;
            counts = arenaPlayOffs.goldCount;
        }
        else if (PlayerManager.GetInstance().photonType == 3)
        {
            ids = arenaPlayOffs.diamond;
            counts = arenaPlayOffs.diamondCount;
        }

        // Declared outside the loop so the second loop resumes at the first slot past ids.Length.
        int tempIndex = 0;
        for (tempIndex = 0; tempIndex < ids.Length; tempIndex++)
        {
            // A zero id marks an empty slot: it is hidden and never added to showRewards. For
            // example, ids {101, 0, 205} with four roots shows slots 0 and 2 and hides slots 1 and
            // 3.
            if (ids[tempIndex] == 0)
            {
                rewardItemRoots[tempIndex].gameObject.SetActive(false);
                continue;
            }
            TaskReward reward = new TaskReward();
            reward.type = TaskReward.RewardType.item;
            reward.id = ids[tempIndex];
            reward._count = counts[tempIndex];

            String[] icons = TaskReward.GetIconAndBox(reward);
            GHelper.setSprite(rewardIcons[tempIndex], icons[0]); // 图标
            GHelper.setSprite(rewardBoxs[tempIndex], icons[1]); // 边框
            rewardItemRoots[tempIndex].gameObject.SetActive(true);
            showRewards.Add(reward);
            items[tempIndex].SetReward(reward, false, true);
        }

        // Hides any leftover slots when the row has fewer ids than the window has reward roots.
        for (; tempIndex < rewardItemRoots.Length; ++tempIndex)
        {
            rewardItemRoots[tempIndex].gameObject.SetActive(false);
        }

        animCtrl.Play(default(TweenCtrl.PlayMode));
    }

    // Update is called once per frame
    protected override void Update()
    {

    }

    /// <summary> 排行榜  </summary>
    void BtnRankList_Click(GameObject o)
    {
        ChartsMainWindow.OpenSelectCharts(RankMethod.rank_godswar);
    }

    /// <summary> 应战  </summary>
    void BtnFight_Click(GameObject o)
    {
        WindowManager.JumpToWindow("ArenaPlayoffChooseEnemyWindow", JumpType.forward, this, null);
    }

}
