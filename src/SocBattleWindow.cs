/*
 * Drives the battle window for a guild boss fight: the boss header, a countdown, a damage ranking,
 * floating damage numbers, queued screen warnings, a chat panel with preset quick talks, and a
 * panel for switching the displayed hero. Start takes one of two paths. If the boss data's init
 * flag is set, it clears the flag and shows a dialog that leads to the summary window. Otherwise
 * it wires the buttons, fills the ranking and subscribes to boss, player and guild events, which
 * OnDestroy unsubscribes. Queues feed the display: mLog is drained every half second by showLog,
 * sWaringMessageQueue by ScreenWarningProcess, and damage labels cycle between addLog and
 * onTweenFinish through the mHarm pool.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UModule.Net;
using ElviTix;
using ElviTix.TableUtility;
using com.elvitix.mo.message;
using ElviTix.Sociaty;
using UModule.Util;

public class SocBattleWindow : WindowActor
{
    public const string NAME = "SocBattleWindow";
    /// <summary>
    /// Set after the first opening of the hero panel so that InitGridItem fills the hero grid only
    /// once.
    /// </summary>
    private bool isHeroShow = false;
    public override string prefabPath { get { return NAME; } }

    /// <summary>
    /// Colours for ranking places one to four in sortPlayer; fifth place and below are drawn white.
    /// </summary>
    private Color[] mMyNameColor = new Color[] 
	{ new Color(1,0,0.07058824f), 
	  new Color(0.57254905f, 0.22352941f, 1),
		new Color(0,1,0.63529414f), 
		new Color(1,0.84705883f,0),};

    public UIBossBlood bossBlood;
    public UILabel bossName;
    public UISprite bossIcon;
    public UIImageButton settingBt;
    public UILabel timeLb;
    public GridSupport grid;
    public UILabel reliveTimeLb;
    public UILabel fightingLb;
    /// <summary>
    /// Pool of idle damage labels. Start seeds it with the harmItem template, addLog takes from it,
    /// and onTweenFinish returns labels to it.
    /// </summary>
    private List<UILabel> mHarm = new List<UILabel>();
    public UILabel harmItem;
    public UILabel moneyLb;
    public UILabel diamondLb;
    public ButtonAgent reliveBt;
    public ButtonAgent shopBt;
    public GameObject go_revive_icon;
    public GameObject go_coin_icon;
    public GameObject go_diam_icon;
    public UILabel label_shop_cd_time;
    public UISprite sprite_shop_cd_time;
    public GameObject closeBt;
    public Vector2 logOffset = Vector2.zero;
    /// <summary>
    /// FIFO of warning texts; ScreenWarningProcess shows and removes the oldest entry, one at a
    /// time.
    /// </summary>
    private List<string> sWaringMessageQueue = new List<string>();
    private WaitForSeconds waitScreenMessageTime = new WaitForSeconds(0.5f);
    private GameObject mPlayerItem;
    private bool mShowTime = false;
    /// <summary>
    /// Starts at -1, which no clamped remaining time can equal, so the first updateTime call always
    /// draws the clock.
    /// </summary>
    private int lastTime = -1;
    private long mEndTime;
    private int intTime;
    private List<Player> mPlayers = new List<Player>();
    /// <summary>
    /// Pending damage entries; showLog shows one of them per half-second tick, so bursts of hits
    /// are spread out over time.
    /// </summary>
    private List<LogInfo> mLog = new List<LogInfo>();
    public BarrageMessageItem barrageItem;
    public WUIInput mInput;
    public WUIChat mChat;
    public ButtonAgent sendBt;
    public ButtonAgent talkBt;
    public TweenCtrl talkTween;
    private bool isTalkOpen = false;
    public UILabel preset1;
    public UILabel preset2;
    public UILabel preset3;

    public UILabel warning_lb;
    public TweenCtrl warning_ctrl;
    int mSpecialTalkId = 0;
    int mHeroId = 0;

    /// <summary>
    /// mPresetCount is the number of ArenaExpression rows with ExpressionType 2, and mPresetStart
    /// is the Index of the first such row. mPresetStartOffset is the rolling position that
    /// updatePreset advances through them.
    /// </summary>
    int mPresetCount = 0;
    int mPresetStart = 0;
    int mPresetStartOffset = 0;

    /// <summary>
    /// When true, the next head icon click rerolls the presets before opening the panel.
    /// </summary>
    bool mTalkClosed = false;
    /// <summary>
    /// Seconds of send cooldown still to show on sendBt.
    /// </summary>
    int sendCountdown = 0;

    public ButtonAgent button_change_hero;
    public GameObject win_change_hero;
    public GridSupport item_grid_support;
    public ButtonAgent button_change_ok;
    public ButtonAgent button_change_close;

    /// <summary>
    /// Adds one grid item per tower hero, named by the hero's key. OnChangeHero finds an item by
    /// that name, and OnChangeHeroOk parses the name back into a hero id. The first two child
    /// sprites of each item get the hero picture and the level frame.
    /// </summary>
    void InitGridItem()
    {
        var heroList = HeroManager.GetInstance().m_TowerHeroList;
        var heroEnumerator = heroList.GetEnumerator();
        while (heroEnumerator.MoveNext())
        {
            var heroItem = item_grid_support.AddItem(heroEnumerator.Current.Key.ToString());

            var imageComp = heroItem.transform.GetComponentsInChildren<UISprite>();
            GHelper.setSprite(imageComp[0], heroEnumerator.Current.Value.config.Sprite);
            GHelper.setSprite(imageComp[1], Formatter.ReflectLevelBoxSpr(heroEnumerator.Current.Value.Level, true));
        }
        item_grid_support.Reposition();
    }

    /// <summary>
    /// Opens the hero panel, builds the grid on the first opening only, and preselects the hero
    /// currently used in battle.
    /// </summary>
    void OnChangeHero(GameObject obj)
    {
        win_change_hero.SetActive(true);
        if( isHeroShow == false)
        {
            InitGridItem();
            isHeroShow = true;
        }
        
        var heroId = SocialBossBattleCtrl.GetSocialBattleInstance().GetMyHeroId();
        var search = item_grid_support.FindActiveIndexByName(heroId.ToString());
        item_grid_support.Select(search);
    }

    void OnChangeHeroOk(GameObject obj)
    {
        win_change_hero.SetActive(false);
        if(item_grid_support.activeItem != null)
        {
            mHeroId = int.Parse(item_grid_support.activeItem.gameObject.name);
            SociatyManager.GetInstance().m_myGang.m_myMachineBeast.ChgPlayerHeadIcon(mHeroId);
            var talk = ElviTix.TableUtility.TableManager.GetInstance().GetData<WorldBossSpecialTalk>(mHeroId);
            
            // Gives the new hero's special talk a non-zero slot marker, or 0 if the hero has none.
            // updatePreset then rerolls which slot shows it.
            mSpecialTalkId  = (talk == null || talk.talkId == 0) ? 0 : 1;
            updatePreset();
        }
    }

    void OnChangeHeroClose(GameObject obj)
    {
        win_change_hero.SetActive(false);
    }

    protected override void Start()
    {
        base.Start();

        mShowTime = true;
        var boss = ElviTix.Sociaty.SociatyManager.GetInstance().m_myGang.m_myMachineBeast;
        // In this branch only the flag is cleared and Handle is started. No buttons,
        // subscriptions, log timer or warning coroutine are set up.
        if(boss.m_info.m_InitFlag)
        {
            boss.m_info.m_InitFlag = false;
            StartCoroutine(Handle());
        }
        else
        {
            bossIcon.spriteClear = true;
            bossName.text = string.Format("LV.{0} {1}", boss.m_info.level, GHelper.id2Str(boss.m_info.monsterInfo.name));
            this.mEndTime = SociatyManager.GetInstance().m_myGang.m_myMachineBeast.m_info.startBattleTime;
            GHelper.setSprite(bossIcon, boss.m_info.monsterInfo.photo);
            reliveBt.onClickDelegate = onRelive;
            shopBt.onClickDelegate = onShop;
            UIEventListener.Get(settingBt.gameObject).onClick = this.onSetting;
            harmItem.gameObject.SetActive(false);
            // The template label itself becomes the first pooled damage label; it stays hidden
            // until addLog uses it.
            mHarm.Add(harmItem);
            moneyLb.text = PlayerManager.GetInstance().coin.ToString();
            diamondLb.text = PlayerManager.GetInstance().diamond.ToString();
            initPlayer();
            // These three subscriptions are removed in OnDestroy; a destroyed window left
            // subscribed would still receive callbacks.
            SociatyManager.GetInstance().m_myGang.m_myMachineBeast.OnDataChangeComplete += onDataChange;
            PlayerManager.GetInstance().onDataChanged.Add(onPlayerAttrChange);
            SociatyManager.GetInstance().AddEventListener(MemberQuitEvent,GangEvent.quit_member);
            UIEventListener.Get(preset1.gameObject).onClick = onPresetClick;
            UIEventListener.Get(preset2.gameObject).onClick = onPresetClick;
            UIEventListener.Get(preset3.gameObject).onClick = onPresetClick;
            talkBt.onClickDelegate = onHeadIconClick;
            sendBt.onClickDelegate = onSendClick;
            mInput.onSubmit = onSubmit;
            initPreset();
            // Calls showLog every 0.5 s, starting at once, for as long as the component runs.
            InvokeRepeating("showLog",0,0.5f);

            button_change_hero.onClickDelegate = OnChangeHero;
            button_change_ok.onClickDelegate = OnChangeHeroOk;
            button_change_close.onClickDelegate = OnChangeHeroClose;

            StartCoroutine(ScreenWarningProcess());
        }
    }

    /// <summary>
    /// Waits frame by frame until no "LoadingWindow" is open, so the dialog is not hidden behind
    /// the loading screen. It then shows dialog 204, and onConfirm handles the answer.
    /// </summary>
    IEnumerator Handle()
    {
        while (WindowManager.instance.findWindow("LoadingWindow"))
        {
            yield return null;
        }
        MsgCenter.ShowMessage(204, onConfirm);
    }

    /// <summary>
    /// Uses the grid's first child as the row template and hides it. It adds a row for each entry
    /// in the boss's attack-info dictionary, then ranks them.
    /// </summary>
    void initPlayer()
    {
        mPlayerItem = grid.transform.GetChild(0).gameObject;
        mPlayerItem.SetActive(false);
        Dictionary<int, PlayerAttackInfo> dic = SociatyManager.GetInstance().m_myGang.m_myMachineBeast.m_PlayersAttackInfo;
        foreach (PlayerAttackInfo info in dic.Values)
        {
            addPlayer(info);
        }
        sortPlayer();
    }

    /// <summary>
    /// Ignores null input, which happens when onDataChange receives an argument that is not a
    /// PlayerAttackInfo. Each row is a clone keyed by role id, and its first two labels hold the
    /// name and the damage.
    /// </summary>
    void addPlayer(PlayerAttackInfo info)
    {
        if (info == null)
            return;
        Player player = new Player();
        player.item = grid.AddItem(info.m_roleId.ToString(), mPlayerItem);
        player.item.gameObject.SetActive(true);
        UILabel[] name_hurt = player.item.GetComponentsInChildren<UILabel>();
        player.name_lb = name_hurt[0];
        player.hurt_lb = name_hurt[1];
        player.info = info;
        mPlayers.Add(player);
    }

    /// <summary>
    /// Sorts rows by totalinjure in descending order. It then rewrites each row's rank number,
    /// damage text and colour, and stores the damage as the grid key used for the visual order.
    /// </summary>
    void sortPlayer()
    {
        mPlayers.Sort(
            delegate(Player a, Player b)
            {
                return b.info.totalinjure - a.info.totalinjure;
            }
        );
        for (int i = 0, size = mPlayers.Count; i < size; ++i)
        {
            Player item = mPlayers[i];
            int hurt = item.info.totalinjure;
            item.item.Key = hurt;
            item.name_lb.text = string.Format("{0}.{1}", i + 1, item.info.m_name);
            // Values under 100000 are printed as they are. Larger ones are shown in units of ten
            // thousand with one decimal, for example 123456 becomes 0.0001 × 123456 = 12.3456,
            // shown as "12.3W".
            if (hurt < 100000)
            {
                item.hurt_lb.text = string.Format("{0}", hurt);
            }
            else
            {
                item.hurt_lb.text = string.Format("{0:F1}W", 0.0001f * hurt);
            }

            Color fontColor = i < mMyNameColor.Length ? mMyNameColor[i] : Color.white;
            item.hurt_lb.color = fontColor;
            item.name_lb.color = fontColor;
        }
        // Reorders the grid items by Key, highest first, so the on-screen order matches the sorted
        // list.
        grid.Reposition(false,new TotalHurtCompare());
    }

    /// <summary>
    /// Reacts to boss data changes. A damage update re-ranks, a new player is added and then
    /// ranked, and the end of the fight stops the clock and moves to the summary window.
    /// </summary>
    void onDataChange(DataChangeType type, object arg = null)
    {
        if (type == DataChangeType.playerAttack)
        {
            sortPlayer();
        }
        else if (type == DataChangeType.newPlayer)
        {
            addPlayer(arg as PlayerAttackInfo);
            sortPlayer();
        }
        else if (type == DataChangeType.bossEnd)
        {
            // For bossEnd the argument is a boxed int. Result 1 waits until the local player's
            // dummy is dead before leaving; any other result jumps to the summary at once.
            int result = (int)arg;
            mShowTime = false;
            if (result == 1)
                StartCoroutine(WaitForBossDie());
            else
                WindowActor.windowManager.JumpToWindow("MachineBeastBossSummary", JumpType.forward, this, null);
        }
    }

    IEnumerator WaitForBossDie()
    {
        while (!SocialBossBattleCtrl.GetSocialBattleInstance().mPlayerDummy.is_die)
        {
            yield return null;
        }
        WindowActor.windowManager.JumpToWindow("MachineBeastBossSummary", JumpType.forward, this, null);
    }

    /// <summary>
    /// Refreshes only the label that changed: the coin label for type 1002 and the diamond label
    /// for type 1004. Other types are ignored.
    /// </summary>
    void onPlayerAttrChange(int type, object arg = null)
    {
        if (type == 1002)
            moneyLb.text = PlayerManager.GetInstance().coin.ToString();
        else if (type == 1004)
            diamondLb.text = PlayerManager.GetInstance().diamond.ToString();
    }

    /// <summary>
    /// The clock and the boost fill run only while the fight is shown and the beast action has a
    /// non-zero begin time.
    /// </summary>
    protected override void Update()
    {
        if (!mShowTime)
            return;
        if (ElviTix.Sociaty.SociatyManager.GetInstance().m_myMachineBeastAction.m_beginTime == 0)
        {
            return;
        }
        updateTime();
        SocialBossBattleCtrl.GetSocialBattleInstance().RefreshBoostBtFillAmount();
    }

    /// <summary>
    /// Each step is guarded with null checks, so teardown still works when the guild manager or its
    /// beast data no longer exists.
    /// </summary>
    protected override void OnDestroy()
    {
        base.OnDestroy();
        if (SociatyManager.GetInstance() != null)
        {
            if (SociatyManager.GetInstance().m_myGang != null && SociatyManager.GetInstance().m_myGang.m_myMachineBeast != null)
            {
                SociatyManager.GetInstance().m_myGang.m_myMachineBeast.OnDataChangeComplete -= onDataChange;
            }
            SociatyManager.GetInstance().RemoveEventListener(MemberQuitEvent, GangEvent.quit_member);
        }
        PlayerManager.GetInstance().onDataChanged.Remove(onPlayerAttrChange);
    }

    /// <summary>
    /// Remaining whole seconds are (mEndTime − server now) in milliseconds divided by 1000 and
    /// clamped at 0. For example, 125000 ms left gives 125, shown as "02:05". Work below the
    /// lastTime check, including the revive and boost refresh, runs only when the shown second
    /// changes.
    /// </summary>
    private void updateTime()
    {
        intTime = (int)(mEndTime - DataManager.instance.serverTime.currentMillis) / 1000;
        if (intTime < 0)
            intTime = 0;
        if (intTime == lastTime)
            return;
        lastTime = intTime;
        int sec = intTime % 60;
        int min = intTime / 60;
        timeLb.text = string.Format("{0:00}:{1:00}", min, sec);

        // Warns at exactly 5, 3 and 1 minutes left, for example 300 s gives min 5 and sec 0.
        // Because of the lastTime check, each warning is queued once.
        if (sec == 0)
        {
            if (min == 5 || min == 3 || min == 1)
            {
                string message = string.Format(GHelper.id2Str(240552), min);
                ShowScreenWarning(message);
            }
        }

        SocialBossBattleCtrl.GetSocialBattleInstance().RefreshReviveBt();
        SocialBossBattleCtrl.GetSocialBattleInstance().RefreshBoostBt();
    }

    private void onSetting(GameObject o)
    {
        MsgCenter.ShowMessage(194, onQuitMsgOk);
    }

    /// <summary>
    /// Dialog results 1 and 3 leave the battle for the "Main" scene; any other result keeps the
    /// window open. Returning true is passed back to MsgCenter.
    /// </summary>
    public bool onQuitMsgOk(int result)
    {
        if (result == 1 || result == 3)
        {
            closeWindow();
            SceneManager.GetInstance().loadScene("Main");
        }
        return true;
    }

    private void onRelive(GameObject o)
    {
        SociatyManager.GetInstance().m_myGang.m_myMachineBeast.Revive();
    }

    private void onShop(GameObject o)
    {
        SociatyManager.GetInstance().m_myGang.m_myMachineBeast.AdvanceATK();
    }

    /// <summary>
    /// Non-positive damage is dropped. Positive damage is queued in mLog rather than shown at once,
    /// because showLog releases one entry every half second.
    /// </summary>
    public void addHarmLog(string name, int harm)
    {
        if (harm <= 0)
            return;
        string log = string.Format(GHelper.id2Str(240486), name);
        mLog.Add(new LogInfo(log, harm));
    }

    /// <summary>
    /// Death notices go into the chat list as guild-channel messages with no sender name.
    /// </summary>
    public void addDeadLog(string name)
    {
        string log = string.Format(GHelper.id2Str(240487), name);
        ChatData.Message message = new ChatData.Message();
        message.chatType = ChatData.ChatType.Socity;
        message.content = ChatData.makeSimpleMessage(log);
        message.name = null;
        addLoglist(message);
    }

    /// <summary>
    /// Converts the boss's remaining blood fraction to a whole percent, truncating, so 0.499 gives
    /// 49. Only 50, 40, 30, 20 and 10 produce a warning; 20 and 10 get a "[b]" prefix, and every
    /// other value returns without one.
    /// </summary>
    public void addBossBloodLog(float blood)
    {
        int per = (int)(blood * 100);
        string log = "";
        switch (per)
        {
            case 50:
                log = string.Format(GHelper.id2Str(240546), per);
                break;
            case 40:		
            case 30:
                log = string.Format(GHelper.id2Str(240546), per);
                break;
            case 20:
            case 10:
                log = "[b]" + string.Format(GHelper.id2Str(240546), per);
                break;
            default:
                return;
        }
        ShowScreenWarning(log);
    }

    public void ShowScreenWarning(string msg)
    {
        sWaringMessageQueue.Add(msg);
    }

    /// <summary>
    /// Runs while the window exists. It waits in half-second steps until a message is queued and
    /// the warning tween is idle, shows the oldest message, and pauses half a second before
    /// checking again.
    /// </summary>
    public IEnumerator ScreenWarningProcess()
    {
        while (this != null)
        {
            while (sWaringMessageQueue.Count == 0 || warning_ctrl.isPlaying==true )
                yield return waitScreenMessageTime;

            warning_lb.text = sWaringMessageQueue[0];
            warning_ctrl.PlayRound();
            sWaringMessageQueue.RemoveAt(0);

            yield return waitScreenMessageTime;
        } 
    }

    public void addTotalHarmLog(string name, double harm)
    {
        string log = string.Format(GHelper.id2Str(240549), name,harm);
        ChatData.Message message = new ChatData.Message();
        message.chatType = ChatData.ChatType.Socity;
        message.content = ChatData.makeSimpleMessage(log);
        message.name = null;
        addLoglist(message);
    }

    public void addPlayersReliveLog(string name, int count)
    {
        string str = string.Format(GHelper.id2Str(240548), name, count);
        ChatData.Message message = new ChatData.Message();
        message.chatType = ChatData.ChatType.Socity;
        message.content = ChatData.makeSimpleMessage(str);
        message.name = null;
        addLoglist(message);
    }

    public void addPlayersEnhanceLog(string name, int ATKBoost)
    {
        string str = string.Format(GHelper.id2Str(240547), name, ATKBoost);
        ChatData.Message message = new ChatData.Message();
        message.chatType = ChatData.ChatType.Socity;
        message.content = ChatData.makeSimpleMessage(str);
        message.name = null;
        addLoglist(message);
    }

    /// <summary>
    /// NOTICE payloads are "|"-separated: a string-table id first, then the player name and a
    /// number. Id 240547 logs an attack boost, 240548 logs a revive count, and any other id is
    /// ignored. SELF messages are player chat, shown both in the chat list and as a barrage.
    /// </summary>
    public void addBossMsg(GBMsgInfo msg)
    {
        GBMsgType type = (GBMsgType)msg.m_msgType;
        switch (type)
        {
            case GBMsgType.NOTICE:
                // RemoveEmptyEntries drops empty fields, so an empty field shifts every later
                // index by one.
                string[] messages = msg.m_message.Split(new string[] { "|" }, StringSplitOptions.RemoveEmptyEntries);

                int prop_id = int.Parse(messages[0]);
                switch (prop_id)
                { 
                    case 240547:
                    {
                        string player_name = messages[1];
                        int ATKBoost = int.Parse(messages[2]);
                        addPlayersEnhanceLog(player_name, ATKBoost);
                        break;
                    }
                    case 240548:
                    {
                        string player_name = messages[1];
                        int revive_times = int.Parse(messages[2]);
                        addPlayersReliveLog(player_name, revive_times);
                        break;
                    }
                }
                break;
            case GBMsgType.SELF:
                ChatData.Message message = new ChatData.Message();
                message.chatType = ChatData.ChatType.Socity;
                message.content = msg.m_message;
                // The sender's role id must be a key of m_PlayersAttackInfo; the dictionary
                // indexer throws otherwise.
                message.name = SociatyManager.GetInstance().m_myGang.m_myMachineBeast.m_PlayersAttackInfo[msg.m_roleId].m_name;
                addLoglist(message);
                addBarrage(message);
                break;
        }
    }

    /// <summary>
    /// Uses the same rule as the damage column: below 100000 it shows the exact value, otherwise
    /// units of ten thousand with one decimal and a "W" suffix.
    /// </summary>
    public void refreshFight(int totalFight)
    {
        if(totalFight<100000)
        {
            fightingLb.text = Strings.LookUpDictionary(240504) + string.Format("{0}", totalFight);
        }
        else
        {
            fightingLb.text = Strings.LookUpDictionary(240504) + string.Format("{0:F1}W", 0.0001f * totalFight);
        }
    }

    /// <summary>
    /// Called every 0.5 s by InvokeRepeating. It takes at most one entry from the head of mLog per
    /// call.
    /// </summary>
    void showLog()
    {
        if (mLog.Count < 1)
            return;
        LogInfo info = mLog[0];
        mLog.RemoveAt(0);
        addLog(info);
    }

    /// <summary>
    /// Clones the barrage template under the template's parent and hands it the message; the
    /// clone's own component does the rest.
    /// </summary>
    void addBarrage(ChatData.Message info)
    {
        GameObject obj = UnityEngine.Object.Instantiate(barrageItem.gameObject) as GameObject;
        obj.transform.parent = barrageItem.transform.parent;
        obj.SetActive(true);
        BarrageMessageItem script = obj.GetComponent<BarrageMessageItem>();
        script.data = info;
    }

    void addLoglist(ChatData.Message info)                                      
    {
        mChat.addMessage(info);
    }

    /// <summary>
    /// Moves each digit character so that '0' lands on base_val, which picks glyphs from the
    /// numeric image font. For example, base_val 100 and num 25 give characters 50+100−48 = 102 and
    /// 53+100−48 = 105.
    /// </summary>
    string mapNumFont(int base_val , int num)
    {
        string str = num.ToString();
        char[] newstr = str.ToCharArray();
        for (int i = 0, size = newstr.Length; i < size; ++i )
        {
			newstr[i] = (char)(newstr[i] + base_val - 48);
        }
        return new string(newstr);
    }
    /// <summary>
    /// Bitmask of the 16 cells of a 4×4 grid used by recent damage labels, so that new labels
    /// spread out.
    /// </summary>
    int posTable = 0;
    /// <summary>
    /// Picks a random cell, or the lowest free cell if that one is taken, and clears the mask when
    /// all sixteen are used. It then returns a random point inside that cell of the rectangle from
    /// −logOffset to +logOffset. For example, with logOffset (200,100), cell 6 gives x = 1 and y =
    /// 2, so x falls in [−100,0] and y in [0,50].
    /// </summary>
    Vector2 getRandomPos()
    {
        int idx = GRandom.rand(0, 16);
        int test = 1 << idx;
        if ((posTable & test) != 0)
        {
            int i = 0;
            for (; i < 16; ++i )
            {
                test = 1 << i;
                if ((posTable & test) == 0)
                {
                    idx = i;
                    break;
                }
            }
            if (i == 16)
            {
                posTable = 0;
            }
        }
        posTable |= test;
        int x = idx / 4;
        int y = idx % 4;
        float gridw = 2 * logOffset.x / 4;
        float gridh = 2 * logOffset.y / 4;
        float minx = -logOffset.x + (x)*gridw;
        float maxx = -logOffset.x + (x + 1) * gridw;
        float miny = -logOffset.y + (y)*gridh;
        float maxy = -logOffset.y + (y + 1) * gridh;
        Vector2 pos = Vector2.zero;
        pos.x = GRandom.rand(minx, maxx);
        pos.y = GRandom.rand(miny, maxy);
        return pos;
    }

    /// <summary>
    /// Takes a pooled label, or clones harmItem if the pool is empty, and places it at a free
    /// random spot. Child 1's sprite depth is matched to the label, and child 0 shows the damage in
    /// the image font only for positive amounts. The forward tween's callback returns the label to
    /// the pool.
    /// </summary>
    void addLog(LogInfo info)
    {
        UILabel obj;
        GameObject o;
        if (mHarm.Count <= 0)
        {
            o = UnityEngine.Object.Instantiate(harmItem.gameObject) as GameObject;
            o.transform.parent = harmItem.transform.parent;
            obj = o.GetComponent<UILabel>();
        }
        else
        {
            obj = mHarm[0];
            mHarm.RemoveAt(0);
        }
        Vector2 pos = getRandomPos();
        obj.transform.localPosition = new Vector3(pos.x, pos.y,0f);
        obj.transform.localScale = Vector3.one;
        obj.gameObject.SetActive(true);
        obj.alpha = 1;
        obj.text = info.name;
        UISprite sp = obj.transform.GetChild(1).GetComponent<UISprite>();
        sp.depth = obj.depth;
        UILabel harm_lb = obj.transform.GetChild(0).GetComponent<UILabel>();
        harm_lb.gameObject.SetActive(info.params1 > 0);
        if(info.params1 > 0)
        {
            harm_lb.alpha = 1;
            // Row key 2 of TableHeadNumb supplies the first image id of the digit font that
            // mapNumFont offsets from.
            var tableHeadNumb = TableManager.GetInstance().GetDataByKey(typeof(ElviTix.TableUtility.TableHeadNumb), 2) as TableHeadNumb;
            harm_lb.text = mapNumFont(tableHeadNumb.ImageIDStart,info.params1);
        }
        TweenCtrl tween = obj.GetComponent<TweenCtrl>();
        tween.userData = obj;
        tween.TweenCallback = onTweenFinish;
        tween.PlayForward();
    }

    /// <summary>
    /// A destroyed label compares as null in Unity and is skipped. Otherwise the label is hidden
    /// and made available for reuse.
    /// </summary>
    void onTweenFinish(TweenCtrl tween)
    {
        UILabel obj = tween.userData as UILabel;
        if (!obj)
            return;
        obj.gameObject.SetActive(false);
        mHarm.Add(obj);
    }

    /// <summary>
    /// If the member who quit is the local player, dialog 193 offers to leave. Otherwise only that
    /// member's attack info is removed from the boss data.
    /// </summary>
    private void MemberQuitEvent(GangEvent e, object sender, params object[] args)
    {
        GangMember info = args[0] as GangMember;
        if (info.m_isPlayer)
        {
            MsgCenter.ShowMessage(193, onQuitMsg);
        }
        else
        {
            SociatyManager.GetInstance().m_myGang.m_myMachineBeast.m_PlayersAttackInfo.Remove(info.m_roleId);
        }
    }

    private bool onQuitMsg(int result)
    {
        if (result == 3 || result == 1)
        {
            closeWindow();
            SceneManager.GetInstance().loadScene("Main");
        }
        return true;
    }

    private void onClose(GameObject o)
    {
        closeWindow();
        SceneManager.GetInstance().loadScene("Main");
    }

    private void onSendClick(GameObject o)
    {
        mInput.OnLSubmit();
    }

    /// <summary>
    /// Runs once per second while the send cooldown is active. Starting from 6, it shows 6 down to
    /// 1, then at 0 restores the send caption, re-enables the button and stops itself.
    /// </summary>
    void showSendCD()
    {
        if (sendCountdown > 0)
        {
            sendBt.label = string.Format("{0}", sendCountdown);
        }
        else
        {
            sendBt.label = GHelper.id2Str(240550);
            sendBt.bEnable = true;
            CancelInvoke("showSendCD");
        }
        --sendCountdown;
    }

    /// <summary>
    /// Echoes the text locally in the chat list and as a barrage, sends it to the server with
    /// message type 1, and then locks sendBt for the six-second countdown. It returns true, and its
    /// result is handed back to mInput through onSubmit.
    /// </summary>
    private bool onSubmit(string msg)
    {
        #region 设置说话内容和冷却时间//
        ChatData.Message message = new ChatData.Message();
        message.chatType = ChatData.ChatType.Socity;
        message.content = msg;
        message.roleId = PlayerManager.GetInstance().roleId;
        message.vipLevel = PlayerManager.GetInstance().vipLevel;
        message.level = PlayerManager.GetInstance().level;
        message.name = PlayerManager.GetInstance().mainPlayerName;
        message.isMe = true;
        mChat.addMessage(message);
        addBarrage(message);
        CSGBossMsg data = PacketDistributed.CreatePacket(MessageID.CSGBossMsg) as CSGBossMsg;
        data.m_info.m_roleId = message.roleId;
        data.m_info.m_msgType = 1;
        data.m_info.m_message = msg;
        NetworkManager.GetInstance().SendSocketMessage(2, 11290, data);
        sendCountdown = 6;
        sendBt.bEnable = false;
        InvokeRepeating("showSendCD", 0, 1);
        #endregion

        return true;
    }
    
    /// <summary>
    /// mSpecialTalkId is 0 when the hero has no special talk. Otherwise it holds the slot, 1 to 3,
    /// that shows the special title and sends the hero's talkId line.
    /// </summary>
    void updateSpecialPresetTitle()
    {
        if (mSpecialTalkId == 0)
            return;
        // When a special talk exists, it rerolls which of the three slots shows the special title,
        // overwriting that slot's preset text.
        mSpecialTalkId = GRandom.rand(1,4);
        switch (mSpecialTalkId)
        {
            case 1:
                preset1.text = GHelper.id2Str(360063);
                break;
            case 2:
                preset2.text = GHelper.id2Str(360063);
                break;
            case 3:
                preset3.text = GHelper.id2Str(360063);
                break;
        }
    }

    /// <summary>
    /// Ignored while the talk buttons are closed. It rolls a line from the clicked slot's preset
    /// row, whose offset was stored by updatePreset, or uses the hero's talkId if this slot holds
    /// the special title. It then closes the buttons, reopens them after 6 s, and sends the line
    /// like typed chat.
    /// </summary>
    private void onPresetClick(GameObject o)
    {
        if (!isTalkOpen)
            return;
        int id = 0;
        if (o == preset1.gameObject)
        {
            int offset = (int)UIEventListener.Get(preset1.gameObject).parameter;
            id = getPreset(offset);

            WorldBossSpecialTalk specialTalk = TableManager.GetInstance().GetData<WorldBossSpecialTalk>(mHeroId);
            if (mSpecialTalkId == 1) 
            {
                id = specialTalk.talkId;
            }
        }
        else if (o == preset2.gameObject)
        {
            int offset = (int)UIEventListener.Get(preset2.gameObject).parameter;
            id = getPreset(offset);

            WorldBossSpecialTalk specialTalk = TableManager.GetInstance().GetData<WorldBossSpecialTalk>(mHeroId);
            if (mSpecialTalkId == 2) 
            {
                id = specialTalk.talkId;
            }
        }
        else if (o == preset3.gameObject)
        {
            int offset = (int)UIEventListener.Get(preset3.gameObject).parameter;
            id = getPreset(offset);

            WorldBossSpecialTalk specialTalk = TableManager.GetInstance().GetData<WorldBossSpecialTalk>(mHeroId);
            if (mSpecialTalkId == 3) 
            {
                id = specialTalk.talkId;
            }        
        }
        talkTween.Play(TweenCtrl.PlayMode.forback);
        // Clearing this keeps the next head icon click from rerolling the presets.
        mTalkClosed = false;
        changeTalkState();
        Invoke("changeTalkState", 6);
        Invoke("hideMyTalk", 3);
        string msg = ChatData.makeSimpleMessage(GHelper.id2Str(id));
        onSubmit(msg);
    }

    /// <summary>
    /// Opens the quick-talk panel. The presets are rerolled first when mTalkClosed is set, which is
    /// the case after initPreset and after any earlier head click, but not right after a preset was
    /// sent.
    /// </summary>
    private void onHeadIconClick(GameObject o)
    {
        if (!isTalkOpen)
            return;
        if (mTalkClosed)
            updatePreset();
        mTalkClosed = true;

        talkTween.Play(TweenCtrl.PlayMode.forward);
    }

    /// <summary>
    /// Loads the hero's special-talk state and counts the quick-talk rows with ExpressionType 2,
    /// remembering the first Index met. updatePreset reads keys mPresetStart + offset, so those
    /// rows must be keyed in a consecutive run from there. The final toggle opens the talk buttons,
    /// since isTalkOpen starts false.
    /// </summary>
    void initPreset()
    {
        mHeroId = SocialBossBattleCtrl.GetSocialBattleInstance().GetMyHeroId();
        WorldBossSpecialTalk specialTalk = TableManager.GetInstance().GetData<WorldBossSpecialTalk>(mHeroId);
        mSpecialTalkId = (specialTalk == null || specialTalk.talkId == 0) ? 0 : 1;
 
        var dic = TableManager.GetInstance().GetDataPool(typeof(ArenaExpression));
        foreach (var e in dic)
        {
            ArenaExpression item = e.Value as ArenaExpression;
            if (item.ExpressionType != 2)
                continue;
            ++mPresetCount;
            if (mPresetStart == 0)
                mPresetStart = item.Index;
        }
        mTalkClosed = true;
        updatePreset();
        changeTalkState();
    }

    /// <summary>
    /// Fills the three slots with consecutive preset rows, wrapping modulo mPresetCount, and stores
    /// each offset on its label for onPresetClick. For example, with a count of 5 and an offset of
    /// 4, the slots get 4, 0 and 1, and the offset becomes 2.
    /// </summary>
    void updatePreset()
    {
        ArenaExpression item = TableManager.GetInstance().GetDataByKey(typeof(ArenaExpression), (mPresetStart + mPresetStartOffset)) as ArenaExpression;
        UIEventListener.Get(preset1.gameObject).parameter = mPresetStartOffset;
        preset1.text = GHelper.id2Str(item.ExpressionShow);
        mPresetStartOffset = (mPresetStartOffset + 1) % mPresetCount;

        item = TableManager.GetInstance().GetDataByKey(typeof(ArenaExpression), (mPresetStart + mPresetStartOffset)) as ArenaExpression;
        UIEventListener.Get(preset2.gameObject).parameter = mPresetStartOffset;
        preset2.text = GHelper.id2Str(item.ExpressionShow);
        mPresetStartOffset = (mPresetStartOffset + 1) % mPresetCount;

        item = TableManager.GetInstance().GetDataByKey(typeof(ArenaExpression), (mPresetStart + mPresetStartOffset)) as ArenaExpression;
        UIEventListener.Get(preset3.gameObject).parameter = mPresetStartOffset;
        preset3.text = GHelper.id2Str(item.ExpressionShow);
        mPresetStartOffset = (mPresetStartOffset + 1) % mPresetCount;

        updateSpecialPresetTitle();
    }

    /// <summary>
    /// Weighted roll: a random value is compared against running sums of TalkRandomRate. For
    /// example, with rates [30,50,20] a roll of 45 fails against 30 and passes against 80, so it
    /// returns talks[1]. A roll not covered by the sums returns 0.
    /// </summary>
    int getPreset(int idx)
    {
        ArenaExpression item = TableManager.GetInstance().GetDataByKey(typeof(ArenaExpression), (mPresetStart + idx)) as ArenaExpression;
        int[] talks = item.TalkIndex;
        int[] rates = item.TalkRandomRate;
        int rate = GRandom.rand(0, 100);
        int total = 0;
        for(int i=0,size=rates.Length;i<size;++i)
        {
            if (rate < (total += rates[i]))
            {
                return talks[i];
            }
        }
        return 0;
    }

    /// <summary>
    /// Flips the open state; the talk button tween plays forward when opening and backward when
    /// closing.
    /// </summary>
    void changeTalkState()
    {
        isTalkOpen = !isTalkOpen;
        if (isTalkOpen)
            talkBt.GetComponent<TweenCtrl>().PlayForward();
        else
            talkBt.GetComponent<TweenCtrl>().PlayForback();
    }

    /// <summary>
    /// One ranking row: its grid item, its name and damage labels, and the attack info it displays.
    /// </summary>
    class Player
    {
        public UILabel name_lb;
        public UILabel hurt_lb;
        public GridItem item;
        public PlayerAttackInfo info;
    }

    /// <summary>
    /// Orders grid items by Key from highest to lowest; sortPlayer writes each row's total damage
    /// into that Key.
    /// </summary>
    public class TotalHurtCompare : IComparer<GridItem>
    {
        public int Compare(GridItem a, GridItem b)
        {
            return b.Key - a.Key;
        }
    }

    /// <summary>
    /// A queued damage entry: the formatted log text and the damage amount, which addLog uses for
    /// the number.
    /// </summary>
    struct LogInfo
    {
        public string name;
        public int params1;
        public LogInfo(string n, int h)
        {
            name = n;
            params1 = h;
        }
    }

    /// <summary>
    /// Dialog results 1 and 3 move to the summary window; returning true is passed back to
    /// MsgCenter.
    /// </summary>
    private bool onConfirm(int result)
    {
        if (result == 3 || result == 1)
        {
            WindowActor.windowManager.JumpToWindow("MachineBeastBossSummary", JumpType.forward, this, null);
        }
        return true;
    }
}
