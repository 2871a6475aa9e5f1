/*
 * Grid row that shows one gang in a list. The gang comes either from a plain gang record through
 * SetGang or from a rank entry through SetRanker, which also shows the gang's rank. Each Update
 * method writes one label and does nothing while its label or data is missing. The join button
 * sends a join request for the row's gang once the player's level meets the gang's entry level.
 */
using UnityEngine;
using com.elvitix.mo.message;
using ElviTix.TableUtility;
using ElviTix.Sociaty;


public class GangViewItem : GridItem
{
	GangAbstract _gang = null;
    RankManager.Ranker _ranker = null;

    /// <summary>
    /// 军团名称文本
    /// </summary>
	public UILabel _GangName;

    /// <summary>
    /// 军团等级
    /// </summary>
    public UILabel _GangLevel;

    /// <summary>
    /// 团长文本
    /// </summary>
    public UILabel _GangMaster;

    /// <summary>
    /// 成员数文本
    /// </summary>
    public UILabel _MemberCount;

    /// <summary>
    /// 入团等级
    /// </summary>
    public UILabel _LimitLv;

    /// <summary>
    /// 军团战力
    /// </summary>
    public UILabel _Force;

    /// <summary>
    /// 军团排行
    /// </summary>
    public UILabel _Rank;

    /// <summary>
    /// 前三名排行图片
    /// </summary>
    public UISprite _Ranking;

    /// <summary>
    /// 军团邀请/加入
    /// </summary>
	public ButtonAgent ButtonJoin;

    /// <summary>
    /// 刷新军团名称
    /// </summary>
    public void UpdateName()
    {
        if (_GangName && _gang != null)
        {
            _GangName.text = _gang.name;
        }
    }

    /// <summary>
    /// 刷新军团等级
    /// </summary>
    public void UpdateLevel()
    {
        if (_GangLevel && _gang != null)
        {
            // The level is declared as Player_LV before dictionary string 240133 is completed, so
            // the finished text can use this gang's level.
            UIParamsPool.Instance.Declare("Player_LV",_gang.lv);
            _GangLevel.text = Strings.DefaultComplateStr(Strings.LookUpDictionary(240133, new string[] { }));
        }

    }

    /// <summary>
    /// 刷新军团团长名称
    /// </summary>
    public void UpdatePresident()
    {
        if (_GangMaster && _gang != null)
        {
            _GangMaster.text = _gang.presidentName != null ? _gang.presidentName : "-";
        }

    }

    /// <summary>
    /// 刷新军团成员数量
    /// </summary>
    public void UpdateMemberCount()
    {
        if (_MemberCount && _gang != null)
        {
            // Shows members over the cap for the gang's level, for example 18/30.
            _MemberCount.text = string.Format("{0}/{1}", _gang.membership, GangHall.MaxMemberCountOfLv(_gang.lv));
        }
    }

    /// <summary>
    /// 刷新军团入团等级
    /// </summary>
    public void UpdateLimitLv()
    {
        if (_LimitLv && _gang != null)
        {
            _LimitLv.text = _gang.limitLv.ToString();
        }
    }

    /// <summary>
    /// 刷新军团战力
    /// </summary>
    public void UpdateForce()
    {
        if (_Force && _gang != null)
        {
            _Force.text = _gang.force.ToString();
        }
    }

    /// <summary>
    /// 刷新军团排行
    /// </summary>
    public void UpdateRank()
    {
        if (_Rank && _ranker != null)
        {
            int rank = _ranker.GetRank(RankMethod.rank_gang);
            // Ranks above 3 show the number. Rank 3 or less hides the number and shows the GodList
            // sprite for that rank instead, for example GodList.1 for the top gang.
            if (rank > 3)
            {
                _Rank.gameObject.SetActive(true);
                _Ranking.gameObject.SetActive(false);

                _Rank.text = rank.ToString();
            }
            else
            {
                _Rank.gameObject.SetActive(false);
                _Ranking.gameObject.SetActive(true);

                GHelper.setSprite(_Ranking, "GodList." + rank);
            }

        }
    }

    public void SetGang(GangAbstract gang)
    {
        _gang = gang;
        if (_gang != null)
        {
            UpdateName();
            UpdateLevel();
            UpdatePresident();
            UpdateMemberCount();
            UpdateLimitLv();
            UpdateForce();
        }
    }

    public void SetRanker(RankManager.Ranker ranker)
    {
        _ranker = ranker;
        if (_ranker != null)
        {
            // The gang shown comes from the ranker and replaces any gang set by SetGang; a null
            // ranker clears the gang but leaves the labels as they were.
            _gang = ranker.gang;
            UpdateName();
            UpdateLevel();
            UpdatePresident();
            UpdateMemberCount();
            UpdateLimitLv();
            UpdateForce();
            UpdateRank();
        }
        else
        {
            _gang = null;
        }
    }

    void Start()
    {
        if (ButtonJoin)
        {
            ButtonJoin.onClick = Join_Click;
        }       
    }

    void Join_Click(GameObject ob)
    {        
        if (_gang == null)
            return;

        // Message 251 is shown when the player's level is below the gang's entry level; otherwise
        // a join request is sent with the gang's id.
        if(_gang.limitLv > SociatyManager.TheOne.TheGangMember.level)
        {
            MsgCenter.ShowMessageIgnoreSame(251);
            return;
        }

        SociatyManager.TheOne.ApplyJoining(_gang.guildid, 0, true);
    }

}
