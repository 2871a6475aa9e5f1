/*
 * Supplies values to the task expression system from live game state: each top-level class derives
 * from TaskDataProvider.TaskData and is built with a tag. Each one answers GetData with no
 * argument, with an int parameter, or with a string tag. The sources are the sky path stage, a
 * limited-time activity, artifacts, star maps, operate activity states, guild membership, ghost
 * counts, system time, citta levels and the gold rank. Most overloads return 0 when the manager or
 * object they read is missing, so an expression gets a number instead of an error. String tags are
 * mapped to an int form and passed to GetData(int), or answered directly.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using expression.fundation;
using com.elvitix.mo.message;

// visitor
public class SkyPathStageVisitor : TaskDataProvider.TaskData
{
    public SkyPathStageVisitor( string tag ) : base(tag)
    {
    }

    /// <summary>
    /// Casts the stage to int so expressions compare plain numbers. Without a SkyPath instance the
    /// stage reads as 0.
    /// </summary>
    public override object GetData ()
    {
        return ( SkyPath.instance != null ) ? (int)SkyPath.instance.stage : 0;
    }
}

//
// 玩家活动数据
// 玩家活动包含：
// 1.限时活动
#region PlayerActivityData
public class ActivityObjVisitor : TaskDataProvider.TaskData
{
    /// <summary>
    /// These are the names GetData(string) accepts. Enum.Parse is called without ignoreCase, so a
    /// tag must match a member name exactly, for example "FBSize" and not "fbsize". Their values
    /// are diff 0, id 1, FBSize 2 and main 3.
    /// </summary>
    public enum DT {
        diff,
        id,
        FBSize,
        main
    }

    /// <summary>
    /// The activity being read. When it is null, every query returns 0.
    /// </summary>
    private ActivityObject act = null;

    public ActivityObjVisitor( ActivityObject act, string tag ) : base ( tag )
    {
        this.act = act;
    }

    /// <summary>
    /// main has no case in GetData(int), so the plain query falls to the default branch and returns
    /// 0.
    /// </summary>
    public override object GetData ()
    {
        return GetData( (int)DT.main );
    }

    public override object GetData ( string tag )
    {
        DT dt;
        object data;
        try
        {
            // An unknown or null tag makes Enum.Parse throw. The catch logs the exception and the
            // result falls back to 0, so the error does not reach the expression evaluator.
            dt = (DT)Enum.Parse( typeof(DT), tag );
            data = GetData( (int)dt );
        }
        catch ( Exception e )
        {
            LogManager.GetInstance ().LogException ( e.Message, e );
            data = 0;
        }

        return data;
    }

    public override object GetData ( int param )
    {
        if ( act == null )
            return 0;

        // Casts the int back to DT. Values outside the named cases fall to default and give 0. For
        // example, param 2 is FBSize and returns act.MaxCount.
        switch( (DT)param )
        {
            case DT.id: return act.config.actID;
            case DT.diff: return act.difficulty;
            case DT.FBSize: return act.MaxCount;
            default: return 0;
        }
    }
}
#endregion

/////////////////
//
// 神器活动
//
/////////////////
#region ArtifactVisitor
public class ArtifactVisitor : TaskDataProvider.TaskData
{
    /// <summary>
    /// Selects which artifact attribute is reported, level (lv) or quality. With any other
    /// ArtifactDT value, both the int and the string queries return 0.
    /// </summary>
    private ArtifactDT dt;

    public ArtifactVisitor( string tag, ArtifactDT dt ) : base ( tag )
    {
        this.dt = dt;
    }

    /// <summary>
    /// param is the artifact id passed to GetArtifact. A missing manager or artifact yields 0.
    /// </summary>
    public override object GetData ( int param )
    {
        if ( ArtifactManager.instance == null )
            return 0;

        Artifact artifact = ArtifactManager.instance.GetArtifact( param );
        if ( artifact == null )
            return 0;

        switch ( dt )
        {
            case ArtifactDT.lv: return artifact.level;
            case ArtifactDT.quality: return artifact.quality;
        }

        return 0;
    }

    public override object GetData ( string tag )
    {
        if ( ArtifactManager.instance == null )
            return 0;

        if ( dt != ArtifactDT.lv && dt != ArtifactDT.quality )
            return 0;

        // The "max" check is case-insensitive through ToLower. It scans artifact ids 1 to 10,
        // skips artifacts that are not obtained, and keeps the highest value. For example,
        // obtained artifacts at levels 3 and 5 give 5, and none obtained gives 0.
        if ( tag.ToLower () == "max" )
        {
            int _l = 0;
            for ( int i = 1 ; i <= 10 ; i++ )
            {
                Artifact artifact = ArtifactManager.instance.GetArtifact( i );
                if ( artifact == null || !artifact.isGot )
                    continue;

                int level = (dt == ArtifactDT.quality ) ? artifact.quality : artifact.level;
                _l = Mathf.Max( level, _l );
            }

            return _l;
        }
        else if ( tag.ToLower () == "min" )
        {
            // -1 marks that no artifact has been counted yet, so the first counted value seeds the
            // minimum.
            int _l = -1;
            for ( int i = 1 ; i <= 10 ; i++ )
            {
                // "min" considers only artifacts open in this version, and an open artifact that
                // is not obtained counts as 0. As a result, one missing artifact pulls the minimum
                // down to 0.
                if ( !ArtifactManager.instance.IsArtifactOpenedInVersion( i, false ) )
                    continue;

                Artifact artifact = ArtifactManager.instance.GetArtifact( i );
                int level = !artifact.isGot ? 0 : (dt == ArtifactDT.quality ) ? artifact.quality : artifact.level;
                if ( _l == -1 )
                    _l = level;
                else
                    _l = Mathf.Min( _l, level );

                // Stops early at 0. For example, open artifacts with levels 4, 0 (not obtained)
                // and 6 return 0 after the second id.
                if ( _l == 0 )
                    break;
            }

            // No open artifact leaves the marker at -1, and that is reported as 0.
            return ( _l == -1 ) ? 0 : _l;
        }

        // Any tag other than max or min is handled by the base TaskData.
        return base.GetData( tag );
    }
}
#endregion

/////////////////
//
// 星象统计
//
/////////////////
#region StarMap
public class StarMapVisitor: TaskDataProvider.TaskData
{
    public StarMapVisitor( string tag ) : base(tag)
    {
    }

    public override object GetData ()
    {
        // Without an actor id there is nothing to look up, so the plain query is 0.
        return 0;
    }

    public override object GetData ( int param )
    {
        // param is the actor id. Only unlocked actors are found, so a locked or unknown actor
        // gives 0.
        ActorData act = HeroManager.GetInstance ().GetUnlockedActor ( param );
        return ( act != null ) ? act.starmap : 0;
    }
}
#endregion

/////////////////
//
// 运营活动
//
/////////////////
#region OperateActivityStateVisitor
public class OperateActivityStateVisitor : TaskDataProvider.TaskData
{
    public OperateActivityStateVisitor( string tag ) : base (tag)
    {
    }

    public override object GetData ()
    {
        // Only the id-based query carries meaning here, so the plain query is 0.
        return 0;
    }

    public override object GetData ( int param )
    {
        // param is an activity id looked up in the manager. The state enum is returned as its int
        // value, and an unknown id gives 0.
        TOperateActivity activity = OperateActivityManager.instance.FindActivity( param );
        if ( activity == null )
            return 0;
        return (int)activity.state;
    }
}
#endregion

/////////////////
//
// 工会
//
/////////////////
#region SociatyVisitor
public class SociatyVisitor : TaskDataProvider.TaskData
{
    public SociatyVisitor( string tag ) : base ( tag )
    {
    }

    public override object GetData ()
    {
        // Being in a guild is taken as a nonzero tsid on mySociaty (none once the player has
        // left); the result is 1 or 0, so an expression can use it as a flag.
        if ( ElviTix.Sociaty.SociatyManager.instance != null && ElviTix.Sociaty.SociatyManager.instance.mySociaty != null && ElviTix.Sociaty.SociatyManager.instance.mySociaty.tsid != 0 )
            return 1;

        return 0;
    }
}
#endregion

// 幻灵相关条件

#region SpriteLvCounter
// 获取拥有幻灵的数量,参数myLV:对应幻灵的等级
    public class SpriteLvCounter : TaskDataProvider.TaskData
    {
        public SpriteLvCounter(string tag):base(tag){}

        /// <summary>
        /// The plain query counts every opened ghost, the same as parameter 0.
        /// </summary>
        public override object GetData () { return GetData(0); }

        // 0:所有幻灵 > 0:等级
        public override object GetData ( int myLv ) 
        {
            // A fresh list is built for each call. FindGhosts fills it with the ghosts the filter
            // accepts, and only the count is returned.
            var tmpList = new List<GhostData.Ghost>();
            DataManager.instance.m_spriteManager.FindGhosts(tmpList,new LVFilter(myLv));
            return tmpList.Count;
        }

        private class LVFilter : IFilter<GhostData.Ghost>
        {
            public int m_lv;
            public LVFilter(int lv){ m_lv = lv; }

            public bool FilterTarget(GhostData.Ghost	target)
            {
                if(target == null)return false;

                // A positive m_lv also requires at least that level, while 0 or less counts every
                // opened ghost. For example, m_lv 5 counts opened ghosts at level 5 and above.
                if(m_lv > 0)
                    return target.m_hasOpened && target.lv >= m_lv;
                else
                    return target.m_hasOpened;
            }
        }
    }
#endregion

#region SpriteWithSkillCounter
// 获取拥有某品质的幻灵的数量,qualityType:对应幻灵的品质,参数0为所有品质
    public class SpriteWithSkillCounter : TaskDataProvider.TaskData
    {
        public SpriteWithSkillCounter(string tag):base(tag){}

        public override object GetData () { return GetData(0); }

        // 0:所有幻灵 > 0:品质
        public override object GetData ( int qualityType ) 
        {
            var tmpList = new List<GhostData.Ghost>();
            DataManager.instance.m_spriteManager.FindGhosts(tmpList,new QuaFilter(qualityType));
            return tmpList.Count;
        }

        private class QuaFilter : IFilter<GhostData.Ghost>
        {
            public int m_qua;
            public QuaFilter(int qua){m_qua = qua;}

            public bool FilterTarget(GhostData.Ghost	target)
            {
                // A ghost counts when CountGreaterCurSkillLv returns a positive number for the
                // given quality value. A null ghost never counts.
                return target != null && target.CountGreaterCurSkillLv(m_qua) > 0;
            }
        }
    }
#endregion

#region SysDataVisitor
public class SysDataVisitor : TaskDataProvider.TaskData
{
    /// <summary>
    /// The SysInfoID that the plain GetData() reports.
    /// </summary>
    private SysInfoID data;

    public SysDataVisitor( string tag, SysInfoID id ) : base( tag )
    {
        this.data = id;
    }        

    public override object GetData ()
    {
        return GetData( (int)data );
    }

    public override object GetData ( int param )
    {
        // An unknown id returns the long 0L, not the int 0 that the other visitors use.
        switch ( (SysInfoID)param )
        {
            case SysInfoID.sysinfo_server_opentime:
                return DataManager.instance.m_soData.installTime;
            case SysInfoID.sysinfo_time:
                return JDateTime.current.ticks;
            default:
                return 0L;
        }
    }
}
#endregion

#region CittaLvCounter
public class CittaLvCounter : TaskDataProvider.TaskData
{
    public CittaLvCounter( string tag ) : base ( tag )
    {
    }

    public override object GetData ()
    {
        return GetData ( 0 );
    }

    /// <summary>
    /// Counts actors whose citta level, compared as an int, is at least param. For example, levels
    /// 2, 5 and 7 with param 5 give 2. The plain query passes 0.
    /// </summary>
    public override object GetData ( int param )
    {
        int lv = 0;
        foreach( ActorData data in HeroManager.GetInstance ().actors.Values )
        {
            if ( ( int )data.cittaLevel >= param )
                lv++;
        }

        return lv;
    }
}
#endregion

#region MyRankVisitor
public class MyRankVisitor : TaskDataProvider.TaskData
{
    private RankMethod rankMethod;

    public MyRankVisitor( string tag, RankMethod rm ) : base ( tag )
    {
        rankMethod = rm;
    }

    public override object GetData ()
    {
        return GetData( (int)rankMethod );
    }

    public override object GetData ( int param )
    {
        // The gold ranker is read for every RankMethod, and param selects the method passed to
        // GetRank. With no gold ranker the result is 0.
        RankManager.Ranker ranker = RankManager.instance.rankGold;
        return ( ranker != null ) ? ranker.GetRank( (RankMethod)param ) : 0;
    }
}
#endregion
