/*
 * Keeps a history of coop boxes, one entry per box ID: each add removes any entry with the same ID
 * and appends the new one at the end. One AddCoopBoxItem overload builds the entry from a
 * SCCoopBoxSyncRet message. A separate chain loads the player's guild: SyncSociatyMemberInfo
 * registers load and error handlers and asks SociatyManager for the guild; the load handler then
 * asks for members and syncs four gang attributes, and each handler removes the listeners it no
 * longer needs. init and onLogout empty the history.
 */
using System.Collections.Generic;
using ElviTix.Common;
using ElviTix.LibC;
using ElviTix.AsyncData;
using ElviTix.Sociaty;
using ElviTix.Settings;
using com.elvitix.mo.message;

public class CoopBoxData : IData {
    /// <summary>
    /// One box: Details and helpers are the same list, and mInviteIds holds the helpers' pids.
    /// </summary>
    public class CoopBox : IData {
        private int id;
        private int uid;
        private List<CoopBoxHelprs> details;

        public CoopBox() {
            id = 0;
            uid = 0;
            details = new List<CoopBoxHelprs>();
        }

        public int ID {
            get { return id; }
            set { id = value; }
        }

        public int UID {
            get { return uid;}
            set { uid = value; }
        }

        public List<CoopBoxHelprs> Details {
            get { return details; }
            set { details = value; }
        }

        public List<CoopBoxHelprs> helpers { get { return details; } }
        public new IData.OnDataChanged OnDataChanged
        {
            get { return onDataChanged; }
            set { onDataChanged = value; }
        }
        //宝箱进度与已邀请的成员
        public int progress;
        public List<int> mInviteIds = new List<int>();
    }

    public List<CoopBox> coopBoxHistory = new List<CoopBox>();
    /// <summary>
    /// Backs coopBoxArenaMaxWave; neither init nor onLogout empties it.
    /// </summary>
    private List<int> cbas = new List<int>();

    public List<int> coopBoxArenaMaxWave {
        get {return cbas;}
        set {cbas = value;}
    }
    public CoopBoxData() {}

    public override void init() {
        coopBoxHistory.Clear();
    }

    #region IData Methods
    public override void onLogin() {}

    public override void onLogout() {
        coopBoxHistory.Clear();
    }
    #endregion

    /// <summary>
    /// 根据id获取CoopBox
    /// </summary>
    /// <returns>CoopBox</returns>
    /// <param name="id">Id.</param>
    public CoopBox getById(int id) {
        // Find returns null when no box has the ID.
        int temp = id;
        return coopBoxHistory.Find((CoopBox c) => {
            return c.ID == temp;
        });
    }

    /// <summary>
    /// Appends the coop box item.
    /// </summary>
    /// <param name="coopBox">Coop box.</param>
    public void AddCoopBoxItem(CoopBox coopBox) {
        // Replacing rather than updating keeps the newest entry last.
        if (coopBoxHistory.Count > 0) {
            for (int i = 0; i < coopBoxHistory.Count; i++) {
                if (coopBoxHistory[i].ID == coopBox.ID) {
                    coopBoxHistory.Remove(coopBoxHistory[i]);
                }
            }
        }
        coopBoxHistory.Add(coopBox);
    }

    public void AddCoopBoxItem(SCCoopBoxSyncRet s) {
        if (s != null) {
            CoopBox coopBox = new CoopBox();
            coopBox.ID = s.boxId;
            coopBox.UID = s.boxUid;
            // A fresh list, so later changes to s.details do not reach the stored box.
            coopBox.Details = new List<CoopBoxHelprs>();
            
            if (s.details.Count > 0) {
                coopBox.Details.AddRange(s.details);
            }
            // the helps it has had, and the guild mates invited to help
            coopBox.progress = s.HelpNum;
            foreach (CoopBoxHelprs helper in s.details) {
                // One id per helper, in message order; a repeated pid is kept twice.
                coopBox.mInviteIds.Add(helper.pid);
            }
            
            if (coopBoxHistory.Count > 0) {
                for (int i = 0; i < coopBoxHistory.Count; i++) {
                    if (coopBoxHistory[i].ID == coopBox.ID) {
                        coopBoxHistory.Remove(coopBoxHistory[i]);
                    }
                }
            }
            coopBoxHistory.Add(coopBox);
        }
    }

    public void LoadMemberEvent(GangEvent a, object b, params object[] args) {
        // The last step of the chain: it removes itself and the error handler.
        SociatyManager.Instance.RemoveEventListener(LoadMemberEvent, GangEvent.none);
        SociatyManager.Instance.RemoveEventListener(ErrorLoadSociatyEvent, GangEvent.none);
    }

    void LoadSociatyEvent(GangEvent ev, object dt, params object[] args) {
        // Swaps its own listener for the member listener before asking for members, so the reply
        // finds it.
        SociatyManager.Instance.RemoveEventListener(LoadSociatyEvent, GangEvent.none);
        SociatyManager.Instance.AddEventListener(LoadMemberEvent, GangEvent.append_member);
        SociatyManager.Instance.gangM.GetMembers();

        HeroToolkit.SyncPlayerAtt(null, new PlayerAttType[] { PlayerAttType.player_gang_id, PlayerAttType.player_gang_title,
            PlayerAttType.player_gang_contribution, PlayerAttType.player_gang_feats});
    }

    void ErrorLoadSociatyEvent(GangEvent ev, object dt, params object[] args) {
        // On failure the member listener was never added, so only these two are removed.
        SociatyManager.Instance.RemoveEventListener(LoadSociatyEvent, GangEvent.none);
        SociatyManager.Instance.RemoveEventListener(ErrorLoadSociatyEvent, GangEvent.none);
    }

    public void SyncSociatyMemberInfo() {
        // Both listeners go in before GetMyGang, so a reply raised during the request is still
        // heard.
        SociatyManager.Instance.AddEventListener(LoadSociatyEvent, GangEvent.load_my_gang);
        SociatyManager.Instance.AddEventListener(ErrorLoadSociatyEvent, GangEvent.error);
        SociatyManager.Instance.GetMyGang();
    }

    public bool CoopBoxInvitesContains(CoopBox box, int uid) {
        bool rel = false;
        // True if any helper in Details has that pid; mInviteIds is not consulted.
        int c = box.Details.Count;
        if (c > 0) {
            for (int i = 0; i < c; i++) {
                if (box.Details[i].pid == uid) {
                    rel = true;
                }
            }
        }
        return rel;
    }
}
