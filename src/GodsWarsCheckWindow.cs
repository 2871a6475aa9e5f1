/*
 * Shows one opponent's profile, hero lineup and artifact. Start picks a path from the check type
 * stored in UIStat. The pre-fight path reads static fields set by the caller. It falls back to the
 * player's own summary JSON when s_ranker is null, and to an ArenaRobot table row when
 * s_ArenaDevIndex is non-zero. The post-fight path reads the current arena process and the
 * selected recent battle record. Both paths fill currHeroDatas and artifactData, which the shared
 * tail of Start turns into head sprites, borders and an artifact icon. Many static properties are
 * aliases over a few backing fields, so writing any alias changes what its siblings return.
 */
using UnityEngine;
using System.Collections.Generic;
using com.elvitix.mo.message;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json;
using ElviTix.TableUtility;

public class GodsWarsCheckWindow : WindowActor
{
    public UILabel Label_NamePlayer;
    public UILabel LabelGrangName;
    public UILabel Label_LevelPlayer;
    public UILabel Label_BattlePower;
    public UILabel LabelRankContext;
    /// <summary>
    /// rankMethodRanking and rankMethodSeason are label groups; Start keeps exactly one of them
    /// active.
    /// </summary>
    public Transform rankMethodRanking;
    public UILabel Label_NumRushRank;
    public UILabel Label_WinRush;
    public UILabel Label_Number_WinRush;
    public Transform rankMethodSeason;
    public UILabel Label_WinArena;
    public UILabel Label_Total;
    public UILabel Label_Rate;
    public UISprite SpriteHeadIcon;
    /// <summary>
    /// SpriteHeroHeads and SpriteHeroBorders are parallel arrays indexed by hero position.
    /// currHeroDatas must not hold more heroes than they have slots.
    /// </summary>
    public UISprite[] SpriteHeroHeads;
    public UISprite SpriteArtifact;
    public UISprite SpriteArtifactLv;
    public UISprite[] SpriteHeroBorders;
    /// <summary>
    /// Stays null when no source supplies an artifact; the artifact slot is then hidden.
    /// </summary>
    private PetData artifactData;
    public enum CheckPlayerInfoType
    {
        PreFight,
        PostFight,
    };
    public const string NAME = "GodsWarsCheckWindow";
    public const string k_CheckType = "GodsWarsCheckWindow.CheckType"; //检查玩家信息类型（0为检查开打前玩家信息，1为开打后）
    private List<ActorData> currHeroDatas = new List<ActorData>();

    static public RankMethod s_rankMethod;
    static public RankManager.Ranker s_ranker = null;
    static public HeroLineup s_hero_lineup = null;
    static public ArenaType s_arenaType;
    static public int s_ArenaDevIndex = 0;
    public static string WIN_NAME { get { return NAME; } }
    /// <summary>
    /// arenaType and ArenaType both wrap s_arenaType. RankInfo, CheckInfo and pid all wrap
    /// s_ranker. preData and battleRecord wrap s_hero_lineup, and robotId wraps s_ArenaDevIndex.
    /// </summary>
    static public ArenaType arenaType { get { return s_arenaType; } set { s_arenaType = value; } }
    static public ArenaType ArenaType { get { return s_arenaType; } set { s_arenaType = value; } }
    static public RankMethod GodsWarCheckType { get { return s_rankMethod; } set { s_rankMethod = value; } }
    static public HeroLineup preData { get { return s_hero_lineup; } set { s_hero_lineup = value; } }
    static public RankManager.Ranker RankInfo { get { return s_ranker; } set { s_ranker = value; } }
    static public RankManager.Ranker CheckInfo { get { return s_ranker; } set { s_ranker = value; } }
    static public long battle_id = 0;
    static public int robotId { get { return s_ArenaDevIndex; } set { s_ArenaDevIndex = value; } }
    static public RankManager.Ranker pid { get { return s_ranker; } set { s_ranker = value; } }
    static public HeroLineup battleRecord { get { return s_hero_lineup; } set { s_hero_lineup = value; } }
    private CheckPlayerInfoType CheckType;

    public override string GetWndName
    {
        get
        {
            return NAME;
        }
    }

    protected override void Start()
    {
        // PreFight is the first enum value (0) and PostFight the second (1), matching the
        // k_CheckType values.
        CheckType = UIStat.instance.GetValue<CheckPlayerInfoType>(k_CheckType);

        if (CheckPlayerInfoType.PreFight == CheckType)
        {
            //--------- 进入界面 ---------------------
            if (s_arenaType == ArenaType.GODSWARS)
            {
                // GODSWARS shows the ranking label group; every other arena type shows the season
                // group.
                rankMethodSeason.gameObject.SetActive(false);
                rankMethodRanking.gameObject.SetActive(true);
            }
            else
            {
                rankMethodSeason.gameObject.SetActive(true);
                rankMethodRanking.gameObject.SetActive(false);
            }
            string name;
            string gangName;
            string strRank = string.Empty;
            int level = 0;
            // strRank holds the head icon sprite name in both branches below.
            if (null != s_ranker)
            {
                name = s_ranker.Name;
                gangName = s_ranker.GuildName;
                level = s_ranker.Level;
                strRank = s_ranker.Icon;
                Label_BattlePower.text = s_ranker.FightPower.ToString();
                // For rank_godswar the score and rank fill the ranking labels. The three arena
                // methods fill victory, defeat and rate instead. Any other method leaves these
                // labels unchanged.
                switch (s_rankMethod)
                {
                    case RankMethod.rank_godswar:
                        Label_WinRush.text = s_ranker.Score.ToString();
                        Label_Number_WinRush.text = s_ranker.GetRank( s_rankMethod).ToString(); 
                        Label_NumRushRank.text = s_ranker.FightPower.ToString();
                        break;
                    case RankMethod.arena_rank_season:
                    case RankMethod.arena_rank_region:
                    case RankMethod.arena_rank_server:
                        Label_WinArena.text = s_ranker.Victory.ToString(); 
                        // Tints the label with RGB components 149, 147 and 168 out of 255.
                        Label_WinArena.color = new Color(149/255.0f,147/255.0f,168/255.0f);
                        Label_Total.text = s_ranker.Defeat.ToString();
                        // Shows Victory divided by Victory plus Defeat, rounded up; for example 3
                        // victories and 1 defeat gives 75%, and no battles gives 0%.
                        Label_Rate.text = (s_ranker.Victory + s_ranker.Defeat) != 0 ? string.Format("{0}%", Mathf.CeilToInt((s_ranker.Victory * 1f / (s_ranker.Victory + s_ranker.Defeat)) * 100)) : "0%";
                        Label_Number_WinRush.text = ""; 
                        break;
                }
            }
            else
            {
                // With no ranker, the player's own summary JSON is parsed. The keys "name",
                // "fight", "gang_name", "head" and "level" are read, and the numeric "head" is
                // turned into a sprite name by FoundHeadIcon.
                string message = GodsWarsWindow.RankMeInfo.MessageEx;
                var playerSummaryInfo = (JObject)JsonConvert.DeserializeObject(message);
                name = playerSummaryInfo.Value<string>("name");
                var MyFightPower = playerSummaryInfo.Value<int>("fight");
                var LastRank = GodsWarsWindow.RankMeInfo.ForceWeekLastRank;
                var Rank = GodsWarsWindow.RankMeInfo.ForceWeekRank;
                gangName = playerSummaryInfo.Value<string>("gang_name");
                strRank = MainToolkit.FoundHeadIcon(playerSummaryInfo.Value<int>("head"));
                // The JSON level is used only without a robot index; with one, the robot row
                // supplies the level below.
                if (s_ArenaDevIndex == 0)
                {
                    level = playerSummaryInfo.Value<int>("level");
                }
                Label_NumRushRank.text = MyFightPower.ToString();
                Label_BattlePower.text = MyFightPower.ToString();
                Label_Number_WinRush.text = Rank.ToString();
                Label_WinRush.text = LastRank.ToString();
            }

            // This branch reads s_hero_lineup, so the caller must have set it, as
            // GodsWarsChartsWindow does before jumping.
            if (s_ArenaDevIndex == 0)
            {
                foreach (HeroInfo h in s_hero_lineup.FightHeroInfolist)
                {
                    ActorData actor = new ActorData(h.HeroBinID, h.Quality, h.Level);
                    currHeroDatas.Add(actor);
                }
                artifactData = new PetData(s_hero_lineup.Artifact);
            }
            else
            {
                //从机器人表中取出信息
                ElviTix.TableUtility.ArenaRobot arenaRobot = TableManager.GetInstance().GetData<ElviTix.TableUtility.ArenaRobot>(s_ArenaDevIndex);
                // Only the first data entry is read. Empty data leaves the hero list empty and
                // artifactData null, so all hero slots and the artifact are hidden.
                if (arenaRobot.data.Count > 0)
                {
                    var playerInfo = (JObject)arenaRobot.data[0];
                    ArenaPlayerInfo playerArenaInfo = playerInfo.ToObject<ArenaPlayerInfo>();
                    level = playerArenaInfo.m_player_level;
                    for (int i = 0; i < playerArenaInfo.m_hero_list.Count; ++i)
                    {
                        ActorData actor = new ActorData(playerArenaInfo.m_hero_list[i].id, playerArenaInfo.m_hero_list[i].quality, playerArenaInfo.m_hero_list[i].level);
                        currHeroDatas.Add(actor);
                    }

                    ArtifactInfo _artifactInfo = new ArtifactInfo();
                    // m_artifact_id packs two values: the quotient by 100 is the bin id and the
                    // remainder the quality. For example, 30205 gives bin 302 and quality 5.
                    _artifactInfo.ArtifactBinID = playerArenaInfo.m_artifact_id / 100;
                    _artifactInfo.ArtifactQuality = playerArenaInfo.m_artifact_id % 100;
                    _artifactInfo.ArtifactLevel = playerArenaInfo.m_artifact_level;
                    artifactData = new PetData(_artifactInfo);
                }
            }
            // level stays 0 when neither the ranker, the JSON nor the robot row supplied it.
            Label_LevelPlayer.text = level.ToString();
            Label_NamePlayer.text = name;
            if (string.IsNullOrEmpty(gangName)) //公会
            {
                LabelGrangName.text = Strings.LookUpDictionary(240632);
            }
            else
            {
                LabelGrangName.text = gangName;
            }
            SpriteHeadIcon.AllwayAceptFoldProcess = true;
            GHelper.setSprite(SpriteHeadIcon, strRank);//头像
        }
        else
        {
            //------------- 战报界面 ------------
            var processMgr = ArenaProcessManager.GetInstance().mCurProcess;
            // This index is written by GodsWarsRecordItem before a replay. It selects an entry in
            // the recent-war list matching ArenaSummaryWindow.s_arenaType.
            var recentWarIdx = UIStat.instance.GetValue<int>("ArenaSummaryWindow.RecentWarIdx");
            BRInfo BriInfo_SC =
                null;
            if(ArenaSummaryWindow.s_arenaType == ArenaType.GODSWARS)
            {
                BriInfo_SC = RankManager.instance.mSelfInfo.RecentWarSituation(RankManager.Ranker.BattleRecordType.godsWars)[recentWarIdx];
                rankMethodSeason.gameObject.SetActive(false);
                rankMethodRanking.gameObject.SetActive(true);
            }
            else
            {
                BriInfo_SC = RankManager.instance.mSelfInfo.RecentWarSituation(RankManager.Ranker.BattleRecordType.arena)[recentWarIdx];
                rankMethodSeason.gameObject.SetActive(true);
                rankMethodRanking.gameObject.SetActive(false);
            }
            // Name and level come from the running process; icon, guild, power, score and
            // victories come from this record.
            var info = new GodsWarsWindow.GodsWarsEnemyInfo(BriInfo_SC);

            
            Label_NamePlayer.text = processMgr.oppsiteName;
            Label_LevelPlayer.text = processMgr.oppsiteLevel.ToString();
            SpriteHeadIcon.AllwayAceptFoldProcess = true;
            GHelper.setSprite(SpriteHeadIcon, MainToolkit.FoundHeadIcon(info.HeadIcon));
           
            if (string.IsNullOrEmpty(info.GuildName)) //公会
            {
                LabelGrangName.text = Strings.LookUpDictionary(240632);
            }
            else
            {
                LabelGrangName.text = info.GuildName;
            }
            Label_BattlePower.text = info.FightPower.ToString();
            Label_NumRushRank.text = info.Score.ToString();
            // Only POINTRACE records with IsForceWeek replace the context text. All other records
            // tint the score label instead.
            if (ArenaSummaryWindow.s_arenaType == ArenaType.POINTRACE && info.IsForceWeek)
            {
                LabelRankContext.text = Strings.LookUpDictionary(241191);
            }
            else
                Label_NumRushRank.color = new Color(149 / 255.0f, 147 / 255.0f, 168 / 255.0f);
            Label_WinArena.text = info.Victory.ToString();


            // Score divided by FightPower, rounded up. For example, 1500 and 2000 give 75%. Either
            // value being 0 gives "0%".
            Label_Rate.text = info.FightPower != 0 && info.Score != 0 ? string.Format("{0}%", Mathf.CeilToInt((info.Score * 1f / info.FightPower) * 100)) : "0%";
            // Heroes are shown in the order GetSortedArray returns them.
            var hero = processMgr.GetSortedArray();
            var enumerator = hero.GetEnumerator();
            while (enumerator.MoveNext())
            {
                ChsHeroInfo h = enumerator.Current;
                ActorData actor = new ActorData(h.HeroBinID, h.Quality, h.Level);
                currHeroDatas.Add(actor);
            }
            // This may be null, which hides the artifact slot below.
            artifactData = ArenaProcessManager.GetInstance().mCurProcess.mPetData;
        }

        int i_ = 0;
        // Each hero fills its head and border slot. The loop after it hides the parents of the
        // remaining slots; for example, 3 heroes and 5 slots hide slots 3 and 4.
        for (i_ = 0; i_ < currHeroDatas.Count; i_++)
        {
            GHelper.setSprite(SpriteHeroHeads[i_], currHeroDatas[i_].thumbnail.ImageSet);
            GHelper.setSprite(SpriteHeroBorders[i_], Formatter.ReflectLevelBoxSpr(currHeroDatas[i_].quality, true));
        }
        for (; i_ < SpriteHeroHeads.Length; ++i_)
        {
            SpriteHeroHeads[i_].transform.parent.gameObject.SetActive(false);
        }

        if (null == artifactData)
        {
            SpriteArtifact.transform.parent.gameObject.SetActive(false);
        }
        else
        {
            GHelper.setSprite(SpriteArtifact, artifactData.path);
            // The level box index is mtemprity plus 5, clamped to 1..11. For example, 2 gives 7,
            // and 8 gives 11.
            GHelper.setSprite(SpriteArtifactLv, Formatter.ReflectLevelBoxSpr(Mathf.Clamp(artifactData.mtemprity + 5, 1, 11), true));
        }

    }

    protected override void Update()
    {
    }

    void OnClick()
    {
        // A null window name with forback returns to the previous window on the stack.
        WindowStack.instance.JumpToWindow(null, WindowActor.JumpType.forback, this);
    }
}
