/*
 * Lays out one mail in the mail list and handles its reward claim and the links in its text. init
 * formats the send time, lets initContent pick a parser by the mail subtype, then builds reward
 * icons from mMail.reward and sizes the background and bottom anchor from the result. Several
 * parsers first swap a numeric reward id for that table row's reward text, which is why content
 * comes before rewards. Link clicks run join or help actions that often end in removeMail, and
 * endTime, set only by some gang mails, gates the relic and box links.
 */
using System;
using UnityEngine;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json;
using ElviTix.Sociaty;
using ElviTix.TableUtility;
using com.elvitix.mo.message;
using UModule;
using UModule.Net;

/// <summary>
/// A mail entry whose height grows with its text and rewards; init lays it out from mMail.
/// </summary>
public class MailMessageItem : MessageItem {

    /// <summary>
    /// Message id shown by joinRelic when the hero-choosing window is open on the special level.
    /// </summary>
    const int MsgSpecialLevelForbidden = 174;

    public GameObject rewardItemPrefab;

    public UIWidget bgWidget;

    public UILabel timeLb;

    public UILabel contentLb;

    public GameObject rewardRoot;

    public ButtonAgent receiveBt;

    /// <summary>
    /// Horizontal step between reward icons; with the default the first sits at x 0, the next at
    /// 80, then 160.
    /// </summary>
    public int rewardSpacing = 80;

    /// <summary>
    /// Height taken out of the layout when the mail has no rewards.
    /// </summary>
    public int rewardHeight = 80;

    /// <summary>
    /// Lifts the bottom anchor this far above the item's lower edge.
    /// </summary>
    public int bottomOffset = 5;

    public Transform bottomTrans;

    /// <summary>
    /// Link expiry in milliseconds, read from msg only by gang cases 240307 and 139518; joinRelic
    /// and helpCoopBox compare it with the world time, and it stays 0 for any other mail.
    /// </summary>
    private long endTime;

    /// <summary>
    /// Blocks repeat claims for one second after each click; setCdTimeOk clears it.
    /// </summary>
    private bool canReceive;

	// Use this for initialization
	void Start () {
        canReceive = true;
        // Records this mail's creation time as the latest mail time in the shared chat data.
        DataManager.Instance.chatData.lastMailTime = mMail.createTime;
	}

    public override void init()
    {
        // value starts from the background's current height and becomes the whole item height.
        // Example: 200 plus 60 of content gives 260; with no rewards 80 more is removed, giving
        // 180, and the bottom anchor goes to y -175.
        int value = bgWidget.height;

        // GHelper.remoteTick2Local turns the server time into DateTime ticks, which are then shown
        // in local time as month.day hour:minute:second, two digits each.
        DateTime tt = new DateTime(GHelper.remoteTick2Local(mMail.createTime));
        DateTime lt = tt.ToLocalTime();
        timeLb.text = string.Format("{0:D2}.{1:D2} {2:D2}:{3:D2}:{4:D2}",
            lt.Month, lt.Day, lt.Hour, lt.Minute, lt.Second);
        // Must run before initReward, since some content parsers replace mMail.reward; it also
        // leaves the content height in mHeight.
        initContent();
        value += mHeight;
        // Reward icons exist only when initReward returns true, and only then is the claim button
        // wired.
        if (initReward(mMail.reward))
        {
            var pos = rewardRoot.transform.localPosition;
            // Moves the reward row down by the content height so it starts below the text.
            pos.y -= mHeight;
            rewardRoot.transform.localPosition = pos;
            receiveBt.onClick = onRecieveClick;
            // The claim button works only while state is 0.
            receiveBt.enabled = mMail.state == 0 ? true : false;
        }
        else
        {
            value -= rewardHeight;
            receiveBt.gameObject.SetActive(false);
        }

        // mHeight holds the whole item height from here on, and is used to place the bottom anchor.
        bgWidget.height = mHeight = value;

        var v3 = bottomTrans.localPosition;
        v3.y = -mHeight + bottomOffset;
        bottomTrans.localPosition = v3;

    }

    /// <summary>
    /// Destroys this item when mailId is its mail, and reports whether it matched.
    /// </summary>
    public bool tryDel( long mailId)
    {
        if (mailId == mMail.mailId)
        {
            Destroy(gameObject);
            return true;
        }
        return false;
    }

    void initContent()
    {
        // The subtype picks how the fields in msg are read; unknown subtypes fall back to plain or
        // element text.
        var msgArg = (MailSubType)mMail.mType;
        switch (msgArg)
        {
            case MailSubType.gang_normal:
                initGangContent();
                break;
            case MailSubType.gang_reward:
                initGangRewardContent();
                break;
            case MailSubType.godswars_daily_reward:
                initGodDailyRewardContent();
                break;
            case MailSubType.godswars_his_reward:
                initGodHisRewardContent();
                break;
            case MailSubType.arena_seasonmiss_reward:
            case MailSubType.arena_season_reward:
                initArenaRewardContent();
                break;
            default:
                initNormalContent();
                break;
        }

        // A shown label gives its own height; otherwise the span between the inherited mStartY and
        // mElementMaxHeight is used.
        mHeight = contentLb.gameObject.activeSelf ? contentLb.height : (int)(mElementMaxHeight - mStartY);

    }

    void initNormalContent()
    {
        // A mail whose first character has code 167 is built from elements; any other mail is
        // shown whole in the label.
        if (mMail.msg[0] == 167)
        {
            var strs = mMail.msg.Split(new string[] {"§"}, StringSplitOptions.RemoveEmptyEntries);
            if (strs.Length < 1)
                return;
            int temp = 0;
            foreach (var e in strs)
            {
                // Each piece starts with one digit for its element type and the rest is its text,
                // so "3abc" adds type 3 with the text "abc".
                temp = e[0] - '0';
                addItem((ChatData.ElementType)temp, e.Substring(1));
            }
        }
        else
        {
            contentLb.gameObject.SetActive(true);
            contentLb.text = mMail.msg;
        }
    }

    void initGangContent()
    {
        // msg holds "stringId|arg1|arg2|..."; how many args each string id needs is fixed by its
        // case below.
        var strs = mMail.msg.Split(new string[] {"|"}, StringSplitOptions.RemoveEmptyEntries);

        // The first field is a string-table id; int.Parse throws if it is not a number.
        int id = int.Parse(strs[0]);

        switch (id)
        {
            case 240542:
            case 240543:
            case 240544:
                // The formatted string is split into elements the same way initNormalContent
                // splits msg.
                var temp = string.Format(GHelper.id2Str(id),  strs[1]);
                var tempStrs = temp.Split(new string[] { "§" }, StringSplitOptions.RemoveEmptyEntries);
                if (tempStrs.Length < 1)
                    return;
                int tempTemp = 0;
                foreach (var e in tempStrs )
                {
                    tempTemp = e[0] - '0';
                    addItem((ChatData.ElementType)tempTemp, e.Substring(1));
                }
                break;
            case 240371:
                contentLb.gameObject.SetActive(true);
                contentLb.text = string.Format(GHelper.id2Str(id), strs[1], strs[2]);
                break;
            case 240373:
            case 240306:
            case 240535:
                contentLb.gameObject.SetActive(true);
                contentLb.text = string.Format(GHelper.id2Str(id), strs[1]);
                break;
            case 240307:
                var tempTemp1 = string.Format(GHelper.id2Str(id), strs[1]);
                // This string takes one argument, and the third field is stored as endTime.
                endTime = long.Parse(strs[2]);
                var tempStrs1 = tempTemp1.Split(new string[] { "§" }, StringSplitOptions.RemoveEmptyEntries);
                if (tempStrs1.Length < 1)
                    return;
                int tempTemp1i = 0;
                foreach (var e in tempStrs1)
                {
                    tempTemp1i = e[0] - '0';
                    addItem((ChatData.ElementType)tempTemp1i, e.Substring(1));
                }
                break;
            case 240519:
                var zzStr = GHelper.id2Str(id);
                var zzStrs = zzStr.Split(new string[] { "§" }, StringSplitOptions.RemoveEmptyEntries);
                if (zzStrs.Length < 1)
                    return;
                int zzdStr = 0;
                foreach (var e in zzStrs)
                {
                    zzdStr = e[0] - '0';
                    addItem((ChatData.ElementType)zzdStr, e.Substring(1));
                }
                break;
            case 240518:
                long value = 0L;
                // A field that does not parse leaves value at 0.
                long.TryParse(strs[1], out value);
                var t = GHelper.remoteTick2Local(value);
				DateTime stt = new DateTime(t);
                var nn = stt.ToLocalTime();
                // Only the local hour and minute go into the text.
                string nnn = string.Format("{0:D2}:{1:D2}", nn.Hour, nn.Minute);
                contentLb.gameObject.SetActive(true);
                contentLb.text = string.Format(GHelper.id2Str(id), nnn);
                break;
            case 240355:
                var linkStr = string.Format(GHelper.id2Str(id), strs[1], strs[2]);
                var linkStrs = linkStr.Split(new string[] { "§" }, StringSplitOptions.RemoveEmptyEntries);
                if (linkStrs.Length < 1)
                    return;
                int linkType = 0;
                foreach (var e in linkStrs)
                {
                    linkType = e[0] - '0';
                    addItem((ChatData.ElementType)linkType, e.Substring(1));
                }
                break;
            case 139518:
                // Field 2 is looked up through MainToolkit.LookUpDictionary, and field 3 is the
                // expiry kept in endTime.
                var ty = MainToolkit.LookUpDictionary(int.Parse(strs[2]));
                var temp1 = string.Format(GHelper.id2Str(id), strs[1], ty);
                var ggg = strs[3];
                endTime = long.Parse(ggg);
                var temp1Strs = temp1.Split(new string[] { "§" }, StringSplitOptions.RemoveEmptyEntries);
                if (temp1Strs.Length < 1)
                    return;
                int temp1iStrs = 0;
                foreach (var e in temp1Strs)
                {
                    temp1iStrs = e[0] - '0';
                    addItem((ChatData.ElementType)temp1iStrs, e.Substring(1));
                }
                break;
            default:
                // Ids not listed above show their string with no arguments.
                contentLb.gameObject.SetActive(true);
                contentLb.text = GHelper.id2Str(id);
                break;

        }
    }
    void initGodDailyRewardContent()
    {
        var strs = mMail.msg.Split(new string[] { "|" }, StringSplitOptions.RemoveEmptyEntries);

        int id = int.Parse(strs[0]);

        switch (id)
        {
            case 240623:
                int num = 0;
                // If reward is a positive reward-table id, it is replaced by that row's rewardTexts text, so
                // initReward, which init calls later, sees the reward list.
                int.TryParse(mMail.reward, out num);
                if (num > 0)
                {
                    var data = TableManager.GetInstance().GetData<JsonRward>(num);
                    mMail.reward = data.rewardTexts.ToString();
                }

                contentLb.gameObject.SetActive(true);
                contentLb.text = string.Format(GHelper.id2Str(id), strs[1]);
                break;

            default:
                contentLb.gameObject.SetActive(true);
                contentLb.text = GHelper.id2Str(id);
                break;
        }
    }
    void initGodHisRewardContent()
    {
        var strs = mMail.msg.Split(new string[] { "|" }, StringSplitOptions.RemoveEmptyEntries);

        int id = int.Parse(strs[0]);

        switch (id)
        {
            // Case 240622 fills two msg fields; any other id shows its text alone.
            case 240622:
                contentLb.gameObject.SetActive(true);
                contentLb.text = string.Format(GHelper.id2Str(id), strs[1], strs[2]);
                break;
            default:
                contentLb.gameObject.SetActive(true);
                contentLb.text = GHelper.id2Str(id);
                break;
        }
    
    }
    void initGangRewardContent()
    {

        var strs = mMail.msg.Split(new string[] { "|" }, StringSplitOptions.RemoveEmptyEntries);

        int id = int.Parse(strs[0]);
        // Each listed case does the same reward-id swap as initGodDailyRewardContent; the cases
        // differ only in how many msg fields fill the string: two, one or none.
        switch (id)
        {
            case 240485:
            case 240654:
                int num = 0;
                int.TryParse(mMail.reward, out num);
                if (num > 0)
                {
                    var data = TableManager.GetInstance().GetData<JsonRward>(num);
                    mMail.reward = data.rewardTexts.ToString();
                }

                contentLb.gameObject.SetActive(true);
                contentLb.text = string.Format(GHelper.id2Str(id), strs[1], strs[2]);
                break;
            case 139509:
            case 139510:
                int num1 = 0;
                int.TryParse(mMail.reward, out num1);
                if (num1 > 0)
                {
                    var data = TableManager.GetInstance().GetData<JsonRward>(num1);
                    mMail.reward = data.rewardTexts.ToString();
                }

                contentLb.gameObject.SetActive(true);
                contentLb.text = string.Format(GHelper.id2Str(id), strs[1]);
                break;
            case 240488:
            case 241370:
            case 241372:
            case 241188:
            case 241189:
            case 241412:
            case 139517:
                int num3 = 0;
                int.TryParse(mMail.reward, out num3);
                if (num3 > 0)
                {
                    var data = TableManager.GetInstance().GetData<JsonRward>(num3);
                    mMail.reward = data.rewardTexts.ToString();
                }

                contentLb.gameObject.SetActive(true);
                contentLb.text = GHelper.id2Str(id);
                break;
            default:
                contentLb.gameObject.SetActive(true);
                contentLb.text = GHelper.id2Str(id);
                break;
        }

    }

    void initArenaRewardContent()
    {
        var strs = mMail.msg.Split(new string[] { "|" }, StringSplitOptions.RemoveEmptyEntries);

        int id = int.Parse(strs[0]);
        switch (id)
        {
            // All listed arena cases swap a reward id like the other reward parsers; 241173 and
            // 241206 show their text with no arguments.
            case 241173:
            case 241206:
                int num = 0;
                int.TryParse(mMail.reward, out num);
                if (num > 0)
                {
                    var data = TableManager.GetInstance().GetData<JsonRward>(num);
                    mMail.reward = data.rewardTexts.ToString();
                }

                contentLb.gameObject.SetActive(true);
                contentLb.text = GHelper.id2Str(id);
                break;
            case 241268:
            case 241269:
                int num1 = 0;
                int.TryParse(mMail.reward, out num1);
                if (num1 > 0)
                {
                    var data = TableManager.GetInstance().GetData<JsonRward>(num1);
                    mMail.reward = data.rewardTexts.ToString();
                }
                contentLb.gameObject.SetActive(true);

                // If field 1 is numeric, it is itself a string id, so for "1234" the text of id
                // 1234 is formatted in rather than the digits.
                int num2 = 0;
                if( int.TryParse( strs[1], out num2 ))
                {
                    strs[1] = GHelper.id2Str(num2);
                }

                contentLb.text = string.Format(GHelper.id2Str(id), strs[1]);
                break;
            case 241270:
                int num3 = 0;
                int.TryParse(mMail.reward, out num3);
                if (num3 > 0)
                {
                    var data = TableManager.GetInstance().GetData<JsonRward>(num3);
                    mMail.reward = data.rewardTexts.ToString();
                }

                contentLb.gameObject.SetActive(true);
                contentLb.text = string.Format(GHelper.id2Str(id), strs[1]);
                break;
            default:
                contentLb.gameObject.SetActive(true);
                contentLb.text = GHelper.id2Str(id);
                break;
        }

    }

    bool initReward(string rewardJson)
    {
        // No reward text means no rewards, and init then hides the claim button.
        if( string.IsNullOrEmpty(rewardJson))
            return false;
        var jrewarde = JsonConvert.DeserializeObject(rewardJson) as JArray;
        // Text that parses to JSON but not to an array turns the content red and counts as no
        // rewards.
        if (null == jrewarde)
        {
            contentLb.color = Color.red;
            return false;
        }
            
        var localPos = Vector3.zero;

        // Entries that TaskReward.NewReward rejects are skipped without advancing x, so the icons
        // stay evenly spaced; an array with no usable entry still returns true.
        for (int i = 0, imax = jrewarde.Count; i < imax; ++i )
        {
            var rw = TaskReward.NewReward(jrewarde[i]);
            if (null == rw)
                continue;
            var go = Instantiate(rewardItemPrefab) as GameObject;
            go.transform.parent = rewardRoot.transform;
            go.transform.localPosition = localPos;
            go.transform.localScale = Vector3.one;
            go.GetComponent<RewardItem>().reward = rw;
            go.SetActive(true);
            localPos.x += rewardSpacing;
        }

        return true;
    }

    void onRecieveClick(GameObject go)
    {
        // Only mails in state 0 can be claimed, and only outside the one-second cooldown.
        if (mMail.state != 0 || !canReceive)
            return;
            var net = PacketDistributed.CreatePacket(MessageID.CSOperateMail) as CSOperateMail;
            net.Action = (int)MailOperate.MAIL_RECEIVE_REWARD;
            net.Id = mMail.mailId;
            MainToolkit.Toolkit.Request(net,
                MessageID.SCOperateMailRet,
                NetworkManager.ServerType.Chat,
                new MainToolkit.RecieveNetMsgBrodcast(onGetReward)
            );
            // setCdTimeOk resets only canReceive, not the button's enabled state.
            receiveBt.enabled = false;
            canReceive = false;
            Invoke("setCdTimeOk", 1.0f);
    }

    void setCdTimeOk()
    {
        canReceive = true;
    }

    void onGetReward(int state, object msg)
    {
        // State 0 is a successful claim; each gold or diamond entry in the reply plays its own
        // sound and effect, so a reward with both plays both.
        if (state == 0)
        {
            var ret = msg as SCOperateMailRet;
            for (int i = 0; i < ret.Reward.PlayerAttArrayCount; ++i )
            {
                if (ret.Reward.PlayerAttArrayList[i].Id == (int)RewardType.Gold)
                {
                    AudioSystem.Instance.play(119, GRoot.Instance.geffect, AudioSystem.SwitchType.Fade);
                    EffectManager.Instance.play(1094, null, GRoot.Instance.geffect);
                }
                else if (ret.Reward.PlayerAttArrayList[i].Id == (int)RewardType.Diamond)
                {
                    AudioSystem.Instance.play(120, GRoot.Instance.geffect, AudioSystem.SwitchType.Fade);
                    EffectManager.Instance.play(1093, null, GRoot.Instance.geffect);
                }
            }
        }
    }

    /// <summary>
    /// Sends the delete request without waiting for a reply; this item is not destroyed here, and
    /// tryDel does that when given its id.
    /// </summary>
    void removeMail()
    {
        var net = PacketDistributed.CreatePacket(MessageID.CSOperateMail) as CSOperateMail;
        net.Action = (int)MailOperate.MAIL_DELETE_MAIL;
        net.Id = mMail.mailId;
        NetworkManager.Instance.SendSocketMessage((int)NetworkManager.ServerType.Chat,
            (int)MessageID.CSOperateMail, net);
    }

    protected override void onUserHyperLinkClick(int type, string arg)
    {
        // Type 100 uses only arg and does nothing when it is empty; the other types ignore arg,
        // and 105 goes to the beast window.
        var strs = mMail.msg.Split(new string[] { "|" }, StringSplitOptions.RemoveEmptyEntries);

        // Link types come from the elements in the mail text. Join links read the gang or relic
        // data from fields 3 and 4 of msg.
        switch (type)
        {
            case 100:// 超链接
                if (string.IsNullOrEmpty(arg))
                    return;
                UnityEngine.Application.OpenURL(arg);
                break;
            case 101:// 加入公会
                joinGang(strs[3], strs[4]);
                break;
            case 102:// 遗迹
                joinRelic(strs[3]);
                break;
            case 104:// 公会BOSS
                joinUniteBoss();
                break;
            case 105:
                joinBeast();
                break;
            case 106:// 宝箱协助
                helpCoopBox();
                break;
        }
    }

    /// <summary>
    /// The second field is parsed as an int and passed to ApplyJoining after the callback. The mail
    /// is removed right away when ApplyJoining returns true, and again by HandleApplyJoin when the
    /// reply has state 0.
    /// </summary>
    void joinGang(string gangId, string gangName)
    {
        // Only a player whose gang_id is 0 may apply. In every other case the mail is removed, since
        // the invite can no longer be used.
        if (SociatyManager.Instance.myself.gang_id != 0)
        {
            MsgCenter.ShowMessageIgnoreSame((int)Msg.无公会无法申请加入);
            removeMail();
            return;
        }
        int ID = int.Parse(gangId);
        int TIME = int.Parse(gangName);
        if (SociatyManager.Instance.ApplyJoining(ID, new MainToolkit.RecieveNetMsgBrodcast(HandleApplyJoin),TIME,true))
        {
            removeMail();
        }
    }

    private void HandleApplyJoin(int state, object msg)
    {
        if (state == 0)
        {
            removeMail();
        }
    }

    void joinRelic(string relicID)
    {
        // Checks run in order: battle, the special level with the hero window open, no gang,
        // expiry, then an already finished relic. Each one stops the link, and all but the first
        // two also remove the mail.
        if (GGameLogic.state == GGameLogic.GameState.Battle)
        {
            MsgCenter.ShowMessageIgnoreSame((int)Msg.当前无法进行该操作);
            return;
        }
        var chooseHeroWindow = WindowManager.Instance.findWindow(ChooseHeroWindow.ԧ) as ChooseHeroWindow;
        if (null != chooseHeroWindow && GGameLogic.mainMapLevelId == GGameLogic.SPECIAL_LEVEL)
        {
            MsgCenter.ShowMessage(MsgSpecialLevelForbidden);
            return;
        }
        if (SociatyManager.Instance.myself.gang_id == 0)
        {
            MsgCenter.ShowMessage((int)Msg.无法使用功能当前没有公会);
            removeMail();
            return;
        }
        var now = MoDateUtil.worldTime;
        DateTime endDate = JDateTime.MillisecondsToLocalTime(endTime);
        // relicID is split on commas, and only its first part is the runData key; the whole string
        // is kept as the UID.
        var t = relicID.Split(',');
        if (now > endDate)
        {
            MsgCenter.ShowMessage((int)Msg.该遗迹已满一天自动关闭);
            if (DataManager.Instance.runData.ContainsKey(t[0]))
            {
                // Example: key "7" with three states clears the records "70", "71" and "72".
                for (int i = 0; i < DataManager.Instance.runData[t[0]].mRuinsState.Length; i++)
                {
                    // Stored record keys are the relic key with an index added, one per entry in
                    // mRuinsState, so all of them are cleared together.
                    RecordManager.Instance.mPlayerData.DeleteKey(t[0] + i);
                }
                DataManager.Instance.runData.Remove(t[0]);
            }
            removeMail();
            return;
        }
        RuinsData data = null;
        // A relic seen for the first time is registered under its key, made current and synced;
        // HandleSMissive points at removeMail, so the relic data can remove this mail.
        if (!DataManager.Instance.runData.ContainsKey(t[0]))
        {
            data = new RuinsData();
            DataManager.curRuinsID = t[0];
            DataManager.Instance.runData[t[0]] = data;
            data.UID = relicID;
            data.mEndDate = endDate;
            data.HandleSMissive = new RuinsData.HandleGetReward( removeMail );
            data.SyncRuinsInfo();
            
        }
        else
        {
            // A known relic becomes current; if it is finished, its records are cleared and the
            // mail removed, otherwise RuinsActivity jumps to it by its full UID.
            DataManager.curRuinsID = t[0];
            data = DataManager.Instance.runData[t[0]];
            if (data.isFinished)
            {
                for (int i = 0; i < data.mRuinsState.Length; i++)
                {
                    RecordManager.Instance.mPlayerData.DeleteKey(t[0] + i);
                }
                MsgCenter.ShowMessage((int)Msg.该遗迹已满一天自动关闭);
                removeMail();
                return;
            }
            RuinsActivity.JumpToNewRuins(data.UID);
        }
    }

    void joinUniteBoss()
    {
        if (GGameLogic.state == GGameLogic.GameState.Battle)
        {
            MsgCenter.ShowMessageIgnoreSame((int)Msg.当前无法进行该操作);
            return;
        }
        if (SociatyManager.Instance.myself.gang_id == 0)
        {
            MsgCenter.ShowMessage((int)Msg.无法使用功能当前没有公会);
            removeMail();
            return;
        }
        // If a trace for SocFB already exists it is reset; otherwise a new one is created.
        WindowActor.wndMgr.JumpToWindow("SocFB", WindowActor.wndMgr.HasWindowTrace("SocFB") ? WindowActor.JumpType.ResetTrace : WindowActor.JumpType.CreateTrace);
    }

    /// <summary>
    /// Same checks and trace handling as joinUniteBoss, for MachineBeastWindow.
    /// </summary>
    void joinBeast()
    {
        if (GGameLogic.state == GGameLogic.GameState.Battle)
        {
            MsgCenter.ShowMessageIgnoreSame((int)Msg.当前无法进行该操作);
            return;
        }
        if (SociatyManager.Instance.myself.gang_id == 0)
        {
            MsgCenter.ShowMessage((int)Msg.无法使用功能当前没有公会);
            removeMail();
            return;
        }
        WindowActor.wndMgr.JumpToWindow("MachineBeastWindow", WindowActor.wndMgr.HasWindowTrace("MachineBeastWindow") ? WindowActor.JumpType.ResetTrace : WindowActor.JumpType.CreateTrace);
    }
    
    /// <summary>
    /// Unlike the other links, this one has no battle or gang check: only endTime decides, and a
    /// box past it removes the mail.
    /// </summary>
    private void helpCoopBox()
    {
        var now = MoDateUtil.worldTime;
        DateTime endDate = JDateTime.MillisecondsToLocalTime(endTime);
        if (now > endDate)
        {
            MsgCenter.ShowMessage((int)Msg.该宝箱已经取消);
            removeMail();
            return;
        }
        MsgCenter.ShowMessage((int)Msg.宝箱邀请提示, HelpCoopBoxNotice);
    }

    /// <summary>
    /// ButtonId.Right or ButtonId.None answers 1 and any other button 0; true goes back to
    /// MsgCenter once the request is sent, and the mail is removed only when CoopBoxLinkRet sees
    /// state 0.
    /// </summary>
    public bool HelpCoopBoxNotice(int index)
    {
        int choice = 0;
        if (index == (int)MsgCenter.ButtonId.Right ||
            index == (int)MsgCenter.ButtonId.None)
        {
            choice = 1;
        }
        var net = PacketDistributed.CreatePacket(MessageID.CSCoopBoxLink) as CSCoopBoxLink;
        net.EmailID = mMail.mailId;
        net.RetAnswer = choice;
        MainToolkit.Toolkit.Request(net, MessageID.SCCoopBoxLinkRet, new MainToolkit.RecieveNetMsgBrodcast(CoopBoxLinkRet));
        return true;
    }

    void CoopBoxLinkRet(int state, object msg)
    {
        if(state == 0)
        {
            removeMail();
        }
    }
}
