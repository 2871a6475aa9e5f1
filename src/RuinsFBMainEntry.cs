/*
 * Shows the on-map entry for the current ruins run and keeps it in step with
 * DataManager.instance.ruinsData, the record under DataManager.ruinsId and the player's guild
 * membership. Start subscribes to ruinsData changes and to the member-quit event, and it hides the
 * entry for players without a union. It also clears a finished record and then runs
 * onDataChange(4) as the shared refresh. That refresh uses startTime and CItemUnionRate to pick
 * one of three outcomes: start the 0.3 s countdown in updateRuinsFBTime, switch to the passed
 * display through onRuinsDataChange(3), or tear down. Teardown deletes the per-monster pRecords
 * keys, removes the record and deactivates the object. OnDestroy detaches the handlers.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using ElviTix;
using ElviTix.Manager;
using ElviTix.Sociaty;
using com.elvitix.mo.message;
public class RuinsFBMainEntry : MonoBehaviour {
    public UISprite mSprTimeBg;
    public UILabel monsterTimeLb;
    public MapChildrenTrans mMapChild;

    /// <summary>
    /// Shared ruinsData. Subscribed in Start and unsubscribed in OnDestroy.
    /// </summary>
    private FBData m_FBData;
    /// <summary>
    /// Record for the current ruinsId, or null when there is none. Its handler must be removed in
    /// OnDestroy.
    /// </summary>
    private RuinsData m_CItemUnionData;
    void Start()
    {
        UIEventListener.Get(gameObject).onClick = onClick;
        m_FBData = DataManager.instance.ruinsData;
        // Subscribed before the non-guild early return, so the unconditional removal in OnDestroy
        // has a matching subscription.
        m_FBData.ontonChange += onDataChange;
        if(SociatyManager.instance !=null)
            SociatyManager.instance.AddEventListener(SociatyMemberQuitEvent,GangEvent.quit_member);        
        // A player with no union has the record dropped and the entry hidden, and the refresh
        // never runs.
        if (SociatyManager.instance.gangData.unionId == 0) //不属于公会
        {
            if (DataManager.instance.CItemUnionDatas.ContainsKey(DataManager.ruinsId))
            {
                DataManager.instance.CItemUnionDatas.Remove(DataManager.ruinsId);
            }
            gameObject.SetActive(false);
            return;
        }
        if (DataManager.instance.CItemUnionDatas.ContainsKey(DataManager.ruinsId))
        {
 
            m_CItemUnionData = DataManager.instance.CItemUnionDatas[DataManager.ruinsId];
            if (m_CItemUnionData.isFinished)
            { 
               // Keys are uniqueTag followed by the monster index. A tag "abc" with three monsters
               // deletes "abc0", "abc1" and "abc2".
               for(int i=0;i<m_CItemUnionData.mMonstors.Length;i++)
               {
                    RecordManager.instance.pRecords.DeleteKey(m_CItemUnionData.uniqueTag + i);
               }
                DataManager.instance.CItemUnionDatas.Remove(DataManager.ruinsId);
                m_CItemUnionData = null;
            }
            else
            {
				// A null playerGang skips the member refresh. A one-entry member list triggers
				// GetMembers and a gang attribute sync.
				if (SociatyManager.instance.playerGang == null) 
				{ 
					//nothing to do									
				}
				else  if (SociatyManager.instance.playerGang.gangMembers.Length == 1) 
				{
					SociatyManager.instance.playerGang.GetMembers();
					HeroToolkit.SyncPlayerAtt(null, PlayerAttType.player_gang_id, PlayerAttType.player_gang_title, PlayerAttType.player_gang_contribution, PlayerAttType.player_gang_feats);
				}

                // Only an unfinished record gets the change handler.
                m_CItemUnionData.ontonChange += onRuinsDataChange;
            }

        } else {
            m_CItemUnionData = null;
        }
        // Runs the field-4 refresh whether or not a record was found.
        onDataChange(4);
        
    }
    void OnDestroy()
    {
        m_FBData.ontonChange -= onDataChange;
        if (m_CItemUnionData != null)
        {
            m_CItemUnionData.ontonChange -= onRuinsDataChange;
        }
        if (SociatyManager.instance != null)
            SociatyManager.instance.RemoveEventListener(SociatyMemberQuitEvent, GangEvent.quit_member);
    }
   
    //进入废墟
    private void onClick(GameObject go) 
    {        
        DataManager.curActiveId = DataManager.ruinsId;
        WindowActor.@default.JumpToWindow("RuinsActivity");
    }

    /// <summary>
    /// Only field 4 is handled; other field values are ignored.
    /// </summary>
    private void onDataChange(int fieds, object userData = null)
    {
        if (fieds == 4)
        {
            if (m_CItemUnionData == null)
            {
                // Picks up a record that appeared after Start, applying the same finished-record
                // cleanup.
                if (DataManager.instance.CItemUnionDatas.ContainsKey(DataManager.ruinsId))
                {
                    m_CItemUnionData = DataManager.instance.CItemUnionDatas[DataManager.ruinsId];
                    if (m_CItemUnionData.isFinished)
                    {
                        for (int i = 0; i < m_CItemUnionData.mMonstors.Length; i++)
                        {
                            RecordManager.instance.pRecords.DeleteKey(m_CItemUnionData.uniqueTag + i);
                        }
                        DataManager.instance.CItemUnionDatas.Remove(DataManager.ruinsId);
                        m_CItemUnionData = null;
                        gameObject.SetActive(false);
                        return;
                    }
                    // Assigned with "=", which replaces any other handlers on that record's
                    // ontonChange.
                    m_CItemUnionData.ontonChange = onRuinsDataChange;
                }
                else
                {
                    gameObject.SetActive(false);
                    return;
                }
            }
            gameObject.SetActive(true);
            if (gameObject.activeSelf)//只活动中使用
            {
                // Logs the run's start time next to the client's server time.
                LogManager.GetInstance().LogAssert("昆仑界开始的时间:" + JDateTime.MillisecondsToLocalTime(DataManager.instance.ruinsData.startTime) + ";客户端当前的时间" + MoDateUtil.ServerTime);
                mMapChild.Remap();
            }


            // Plays sound 169 once per start or purchase flagged by RuinsAdapter, then clears the
            // flag.
            if (gameObject.activeSelf && m_CItemUnionData.isBeginningGeted)
            {
                AudioSystem.instance.play(169);
                m_CItemUnionData.isBeginningGeted = false; 
            }

            // A startTime of 0 or less skips all timing, leaving the entry shown as is.
            if (m_FBData.startTime > 0) //活动开启时间
            {
                var timer = DataManager.instance.timeDataProvider.serverTime - DataManager.instance.ruinsData.startTime;
                if (timer < 0)
                {
                    LogManager.GetInstance().LogError("time error now=" + DataManager.instance.timeDataProvider.serverTime + ",old=" +
                                      DataManager.instance.ruinsData.startTime);
                }

                // Uses the same seconds formula as RuinsAdapter.Update.
                int lefttime = GameDefines.CItemUnionRate - (int)timer / 1000;
                if (lefttime > 0) //没关闭	
                {
                    // Ticks every 0.3 s starting immediately, until CancelInvoke in
                    // onRuinsDataChange or in the quit handler.
                    InvokeRepeating("updateRuinsFBTime", 0, 0.3f);
                    // A fresh entry syncs gang attributes and ruins info once. Otherwise an
                    // already passed run goes straight to the passed display.
                    if (m_CItemUnionData.isEnter)
                    {
                        HeroToolkit.SyncPlayerAtt(null,  PlayerAttType.player_gang_id, 
                                                        PlayerAttType.player_gang_title,
                                                        PlayerAttType.player_gang_contribution,
                                                        PlayerAttType.player_gang_feats);
						m_CItemUnionData.SyncRuinsInfo();
                        m_CItemUnionData.isEnter = false;
                    }
                    else if (m_CItemUnionData.isPass)
                    {
                        onRuinsDataChange(3);
                    }
                }
                else if (m_CItemUnionData.isClean)
                {
                    HeroToolkit.SyncPlayerAtt(null, PlayerAttType.player_gang_id,
                                                PlayerAttType.player_gang_title,
                                                PlayerAttType.player_gang_contribution,
                                                PlayerAttType.player_gang_feats);
                    m_CItemUnionData.isPass = true;
                    onRuinsDataChange(3);
                }
                else if (m_CItemUnionData.isPass == false)
                {
                    for (int i = 0; i < m_CItemUnionData.mMonstors.Length; i++)
                    {
                        RecordManager.instance.pRecords.DeleteKey(m_CItemUnionData.uniqueTag + i);
                    }
                    DataManager.instance.CItemUnionDatas.Remove(DataManager.ruinsId);
                    gameObject.SetActive(false);

                }
                else
                {
                    onRuinsDataChange(3);
                }
            }
        }
    }


    /// <summary>
    /// Recomputes the remaining time on each tick. Once it drops below zero, the record is zeroed,
    /// its keys deleted, the record removed and the entry hidden.
    /// </summary>
    void updateRuinsFBTime()
    {
        var timer = DataManager.instance.timeDataProvider.serverTime - DataManager.instance.ruinsData.startTime;
        int leftime = GameDefines.CItemUnionRate - (int)timer / 1000;
        if (leftime < 0)
        {
            m_CItemUnionData.leftTime = 0;
            for (int i = 0; i < m_CItemUnionData.mMonstors.Length; i++)
            {
                RecordManager.instance.pRecords.DeleteKey(m_CItemUnionData.uniqueTag + i);
            }
            DataManager.instance.CItemUnionDatas.Remove(DataManager.ruinsId);
            gameObject.SetActive(false);
        }
        else
        {
            // Label text 240325 followed by hh:mm:ss; 3475 s gives "00:57:55".
            monsterTimeLb.text = GHelper.id2Str(240325) + String.Format("{0:00}:{1:00}:{2:00}", leftime / 3600, leftime % 3600 / 60, leftime % 60); //time
        }
    }
    //废墟数据变化
    void onRuinsDataChange(int fieds, object userData = null)
    {
        if (fieds == 3)
        {
            monsterTimeLb.text = Strings.LookUpDictionary(240322);
            mSprTimeBg.gameObject.SetActive(false);   
            gameObject.SetActive(true);    
            mMapChild.Remap();
            CancelInvoke("updateRuinsFBTime");
        }
        else if (fieds == 6)
        {
            CancelInvoke("updateRuinsFBTime");
            if (DataManager.instance.CItemUnionDatas.ContainsKey(DataManager.ruinsId))
            {
                DataManager.instance.CItemUnionDatas.Remove(DataManager.ruinsId);
            }
            gameObject.SetActive(false);
        }
    }
    void SociatyMemberQuitEvent(GangEvent type, object obj, params object[] param)
    {       
        // param[0] is cast to GangMember. Only the local player's own quit clears the run; other
        // members leaving change nothing.
        var member = (param[0] as GangMember);
        if (member.memberId == PlayerManager.GetInstance().playerId)//自己退出公会
        {
            CancelInvoke("updateRuinsFBTime");
            if (DataManager.instance.CItemUnionDatas.ContainsKey(DataManager.ruinsId))
            {
                DataManager.instance.CItemUnionDatas.Remove(DataManager.ruinsId);
            }
            gameObject.SetActive(false);
        }
    }
}
