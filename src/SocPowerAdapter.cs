/*
 * Shows one of three gang-building detail panels and drives their upgrade flow. OnRecieveMessage
 * reads a JSON message whose "id" picks the building and works out whether the upgrade button may
 * show. It then activates the matching panel root, hides the others and fills that panel's labels
 * from SociatyManager's gang data. An upgrade button click runs a per-building handler that stores
 * the building id in cur_building_id, checks gang state and opens a confirm dialog, and
 * ConfirmUpgrade reads that id back to send the upgrade. On a gang_upgraded event the stored id is
 * fed back into OnRecieveMessage to redraw the panel.
 */
using UnityEngine;
using ElviTix.Sociaty;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using com.elvitix.mo.message;


public class SocPowerAdapter : WindowAdapter
{
    /// <summary>
    /// Labels of the main-building panel, serialized as part of the adapter and assigned in the
    /// inspector; every label and the button are null-checked, so any of them may be left
    /// unassigned.
    /// </summary>
    [System.Serializable]
    public class MainBuilding
    {
        public Transform m_Root;
        public UILabel m_BuildingLV;
        public UILabel m_MaxMembers;
        public UILabel m_MaxVice;
        public UILabel m_MaxOtherLV;
        public UILabel m_MaxRuinsDifficulty;
        public UILabel m_MaxMonsterDifficulty;
        public UILabel m_PriceOfUpgrade;
        public ButtonAgent m_BtnUpgrade;

        /// <summary>
        /// Fills the panel from the gang's hall and does nothing when the player has no gang. Each
        /// figure shows its current value and, when isViewNext holds, a coloured "→next" suffix
        /// followed by the looked-up suffix text; canUpgrade only toggles the button.
        /// </summary>
        public void UpdateView(bool canUpgrade)
        {
            SociatyGang gang = SociatyManager.Singleton.gang;
            if (gang == null)
                return;

            GangHall hall = gang.hall;
            GangMember gang_member = SociatyManager.Singleton.member;

            if (m_BuildingLV)
                m_BuildingLV.text = hall.lv.ToString();

            string nextLv = Strings.LookUpDictionary(242350);

            // The next-level preview shows only to members allowed to upgrade buildings, and only
            // when the hall reports is_upgraded.
            bool isViewNext = gang_member.HasPermission(GangCMDID.upgrade_building) && hall.is_upgraded;
            if (m_MaxMembers)
            {
                string MaxMembers = hall.max_members.ToString();
                if (isViewNext)
                    MaxMembers += string.Format("[00f000]→{0}{1}[-]", hall.configHallData.max_normal_members, nextLv);

                m_MaxMembers.text = MaxMembers;
            }

            if (m_MaxVice)
            {
                string MaxVice = hall.max_vice.ToString();
                if (isViewNext)
                    MaxVice += string.Format("[00f000]→{0}{1}[-]", hall.max_other_lv, nextLv);

                m_MaxVice.text = MaxVice;
            }

            if (m_MaxOtherLV)
            {
                // Example: hall level 3 with the preview on reads "3→4" followed by the suffix
                // text.
                string MaxOtherLV = hall.lv.ToString();
                if (isViewNext)
                    MaxOtherLV += string.Format("[00f000]→{0}{1}[-]", hall.lv + 1, nextLv);

                m_MaxOtherLV.text = MaxOtherLV;
            }

            if (m_MaxRuinsDifficulty)
            {
                string MaxRuinsDifficulty = "0";
                m_MaxRuinsDifficulty.text = MaxRuinsDifficulty;
            }

            if (m_MaxMonsterDifficulty)
            {
                string MaxMonsterDifficulty = "0";
                m_MaxMonsterDifficulty.text = MaxMonsterDifficulty;
            }
            // Shows owned/needed feats, with the colour code chosen by whether feats fall short:
            // 80 feats against a cost of 100 gives "80/100" in the first code, and 120 against 100
            // uses the second.
            if (m_PriceOfUpgrade) m_PriceOfUpgrade.text = string.Format("[{0}]{2}/{1}[-]", gang.feats < hall.nextUpgradeNeedFeats ? "f3586e" : "53f698", hall.nextUpgradeNeedFeats, gang.feats);

            if (m_BtnUpgrade) m_BtnUpgrade.gameObject.SetActive(canUpgrade);
        }
    }

    /// <summary>
    /// Dojo panel; m_MaxSkillLV holds one label per index passed to CriticalSkillLV.
    /// </summary>
    [System.Serializable]
    public class WuGuan
    {
        public Transform m_Root;
        public UILabel m_BuildingLV;
        public UILabel[] m_MaxSkillLV;
        public UILabel m_PriceOfUpgrade;
        public ButtonAgent m_BtnUpgrade;

        public void UpdateView(bool canUpgrade)
        {
            SociatyGang gang = SociatyManager.Singleton.gang;
            if (gang == null)
                return;

            GangMember gang_member = SociatyManager.Singleton.member;
            GangDojo dojo = gang.dojo;

            if (m_BuildingLV) m_BuildingLV.text = dojo.lv.ToString();

            bool isViewNext = gang_member.HasPermission(GangCMDID.upgrade_building) && dojo.is_upgraded;

            // Next levels are fetched only when the preview shows, so nexts stays null otherwise
            // and is read only under the same condition; when it is read, it must have an entry
            // for every label index.
            int[] nexts = null;
            if (isViewNext) nexts = dojo.NextCriticalLVs();
            for (int i = 0, cnt = m_MaxSkillLV.Length; i < cnt; i++)
            {
                if (m_MaxSkillLV[i])
                {
                    string MaxSkillLV = dojo.CriticalSkillLV(i).ToString();
                    if (isViewNext)
                        MaxSkillLV += string.Format("[00f000]→{0}{1}[-]", nexts[i], Strings.LookUpDictionary(242350));
                    m_MaxSkillLV[i].text = MaxSkillLV;
                }
            }

            if (m_PriceOfUpgrade) m_PriceOfUpgrade.text = string.Format("[{0}]{2}/{1}[-]", gang.feats < dojo.nextUpgradeNeedFeats ? "f3586e" : "53f698", dojo.nextUpgradeNeedFeats, gang.feats);

            if (m_BtnUpgrade) m_BtnUpgrade.gameObject.SetActive(canUpgrade);
        }
    }

    [System.Serializable]
    public class Depot
    {
        public Transform m_Root;
        public UILabel m_BuildingLV;
        public UILabel m_CoinsPDay;
        public UILabel m_FeatsPDay;
        public UILabel m_JewelsPDay;
        public UILabel m_PriceOfUpgrade;
        public UILabel m_MaxOfWealth;
        public ButtonAgent m_BtnUpgrade;

        /// <summary>
        /// Fills the panel from the gang's storage, using the same preview rule and price format as
        /// the other panels.
        /// </summary>
        public void UpdateView(bool canUpgrade)
        {
            SociatyGang gang = SociatyManager.Singleton.gang;
            if (gang == null)
                return;

            GangStorage storage = gang.storage;
            GangMember gang_member = SociatyManager.Singleton.member;

            bool isViewNext = gang_member.HasPermission(GangCMDID.upgrade_building) && storage.is_upgraded;
            if (m_BuildingLV) m_BuildingLV.text = storage.lv.ToString();

            // next is read only inside isViewNext branches, where it comes from storage.nextLV.
            GangStorage next = null;
            if (isViewNext) next = storage.nextLV;

            TaskReward reward;
            if (m_CoinsPDay)
            {
                // A missing daily reward counts as 0, both for the current level and, below, for
                // the next one.
                string CoinsPDay = storage.coinsPDay != null ? storage.coinsPDay.count.ToString() : "0";
                if (isViewNext)
                {
                    reward = next.coinsPDay;
                    CoinsPDay += string.Format("[00f000]→{0}{1}[-]", reward != null ? reward.count : 0, Strings.LookUpDictionary(242350));
                }
                m_CoinsPDay.text = CoinsPDay;
            }

            if (m_FeatsPDay)
            {
                string FeatsPDay = storage.featsPDay != null ? storage.featsPDay.count.ToString() : "0";
                if (isViewNext)
                {
                    reward = next.featsPDay;
                    FeatsPDay += string.Format("[00f000]→{0}{1}[-]", reward != null ? reward.count : 0, Strings.LookUpDictionary(242350));
                }
                m_FeatsPDay.text = FeatsPDay;
            }

            if (m_JewelsPDay)
            {
                string JewelsPDay = "1";
                if (isViewNext)
                    JewelsPDay += string.Format("[00f000]→{0}{1}[-]", 1, Strings.LookUpDictionary(242350));
                m_JewelsPDay.text = JewelsPDay;
            }

            if (m_MaxOfWealth)
            {
                string MaxOfWealth = storage.wealth.ToString();
                if (isViewNext)
                    MaxOfWealth += string.Format("[00f000]→{0}{1}[-]", next.wealth, Strings.LookUpDictionary(242350));
                m_MaxOfWealth.text = MaxOfWealth;
            }

            if (m_PriceOfUpgrade) m_PriceOfUpgrade.text = string.Format("[{0}]{2}/{1}[-]", gang.feats < storage.nextUpgradeNeedFeats ? "f3586e" : "53f698", storage.nextUpgradeNeedFeats, gang.feats);

            if (m_BtnUpgrade) m_BtnUpgrade.gameObject.SetActive(canUpgrade);
        }
    }

    public MainBuilding m_MainBuilding;
    public WuGuan m_WuGuan;
    public Depot m_Depot;
    /// <summary>
    /// Id of the building being shown or upgraded. OnRecieveMessage and each upgrade handler write
    /// it, and ConfirmUpgrade and Event_Upgraded read it, so the confirm dialog acts on the
    /// building whose button opened it.
    /// </summary>
    int cur_building_id;

    /// <summary>
    /// Entry point for showing a building. jstr is a JSON object carrying "id" and an optional
    /// boolean "upgrade"; a null parse result returns without changing the view.
    /// </summary>
    public override void OnRecieveMessage(string jstr)
    {
        JObject jsonMsg = (JObject)JsonConvert.DeserializeObject(jstr);
        if (jsonMsg == null) return;

        // The same id serves as the BuildType for the panel switch and as the key passed to
        // GetBuilding.
        BuildType buildType = (BuildType)jsonMsg.Value<int>("id");
        cur_building_id = jsonMsg.Value<int>("id");
        GangBuilding bd = SociatyManager.Singleton.gang.GetBuilding((int)buildType);
        // canUpgrade starts as the member's permission and can only be narrowed. An explicit
        // "upgrade" flag in the message wins over the building's own CanUpgrade check. Example:
        // with permission and "upgrade": false the button stays hidden; without permission,
        // neither the flag nor CanUpgrade is consulted.
        bool canUpgrade = SociatyManager.Singleton.member.HasPermission(GangCMDID.upgrade_building);
        if (canUpgrade)
        {
            Newtonsoft.Json.Linq.JToken toke;
            if (jsonMsg.TryGetValue("upgrade", out toke))
                canUpgrade &= toke.ToObject<bool>();
            else
                canUpgrade &= bd.CanUpgrade(SociatyManager.Singleton.member);
        }

        // Exactly one panel root is activated and the other two are hidden; an unknown type hides
        // all three and fills nothing.
        switch (buildType)
        {
            case BuildType.BUILD_YST:
                {
                    if (m_MainBuilding.m_Root) m_MainBuilding.m_Root.gameObject.SetActive(true);
                    if (m_Depot.m_Root) m_Depot.m_Root.gameObject.SetActive(false);
                    if (m_WuGuan.m_Root) m_WuGuan.m_Root.gameObject.SetActive(false);
                    m_MainBuilding.UpdateView(canUpgrade);
                }
                break;
            case BuildType.BUILD_WG:
                {
                    if (m_MainBuilding.m_Root) m_MainBuilding.m_Root.gameObject.SetActive(false);
                    if (m_Depot.m_Root) m_Depot.m_Root.gameObject.SetActive(false);
                    if (m_WuGuan.m_Root) m_WuGuan.m_Root.gameObject.SetActive(true);
                    m_WuGuan.UpdateView(canUpgrade);
                }
                break;
            case BuildType.BUILD_CK:
                {
                    if (m_MainBuilding.m_Root) m_MainBuilding.m_Root.gameObject.SetActive(false);
                    if (m_Depot.m_Root) m_Depot.m_Root.gameObject.SetActive(true);
                    if (m_WuGuan.m_Root) m_WuGuan.m_Root.gameObject.SetActive(false);
                    m_Depot.UpdateView(canUpgrade);
                }
                break;
            default:
                {
                    if (m_MainBuilding.m_Root) m_MainBuilding.m_Root.gameObject.SetActive(false);
                    if (m_Depot.m_Root) m_Depot.m_Root.gameObject.SetActive(false);
                    if (m_WuGuan.m_Root) m_WuGuan.m_Root.gameObject.SetActive(false);
                }
                break;
        }

        if (cur_building_id != (int)buildType)
        {
            cur_building_id = (int)buildType;
            SociatyManager.Singleton.AddEventListener(Event_Upgraded, GangEvent.gang_upgraded);
        }
    }

    /// <summary>
    /// Each button is wired to its own building handler. The quit and upgrade listeners are added
    /// once for the lifetime of the window.
    /// </summary>
    void Start()
    {
        if (m_MainBuilding.m_BtnUpgrade) m_MainBuilding.m_BtnUpgrade.onClick = YST_Upgrade;
        if (m_WuGuan.m_BtnUpgrade) m_WuGuan.m_BtnUpgrade.onClick = WG_Upgrade;
        if (m_Depot.m_BtnUpgrade) m_Depot.m_BtnUpgrade.onClick = CK_Upgrade;
        SociatyManager.Singleton.AddEventListener(Event_QuitGang, GangEvent.quit_member);
        SociatyManager.Singleton.AddEventListener(Event_Upgraded, GangEvent.gang_upgraded);
    }

    /// <summary>
    /// Removes the listeners added in Start so the manager stops calling into this window once it
    /// is destroyed.
    /// </summary>
    void OnDestroy()
    {
        SociatyManager.Singleton.RemoveEventListener(Event_QuitGang, GangEvent.quit_member);
        SociatyManager.Singleton.RemoveEventListener(Event_Upgraded, GangEvent.gang_upgraded);
    }

    /// <summary>
    /// Upgrade handler for building id 1, whose cooldown text comes from the hall. Checks run in
    /// order: having no gang or a war in progress returns silently. Missing feats, missing
    /// permission and an upgrade already running each show their own message. Only when every check
    /// passes does the confirm dialog open, with ConfirmUpgrade as its callback.
    /// </summary>
    void YST_Upgrade(GameObject go)
    {
        GangMember gang_member = SociatyManager.Singleton.member;
        if (gang_member.gang == null || gang_member.gang.war_state != null)
            return;

        // Stored before the checks so that ConfirmUpgrade later targets this building.
        cur_building_id = 1;
        GangBuilding bd = gang_member.gang.GetBuilding(cur_building_id);
        if (gang_member.gang.feats < bd.nextUpgradeNeedFeats)
        {
            MsgCenter.ShowMessageIgnoreSame(5816);
            return;
        }

        if (!gang_member.HasPermission(GangCMDID.upgrade_building))
        {
            MsgCenter.ShowMessageIgnoreSame(183);
            return;
        }

        if (bd.isUpgrading)
        {
            MsgCenter.ShowMessage(304, "Lv=" + bd.lv);
            return;
        }

        MsgCenter.ShowMessage(156, ConfirmUpgrade, "CDTime=" + Strings.FormatNatureTime(gang_member.gang.hall.upgradeCDTime, true, true));
    }

    /// <summary>
    /// Same flow as YST_Upgrade for building id 3, with the cooldown taken from storage.
    /// </summary>
    void CK_Upgrade(GameObject go)
    {
        GangMember gang_member = SociatyManager.Singleton.member;
        if (gang_member.gang == null || gang_member.gang.war_state != null)
            return;

        cur_building_id = 3;
        GangBuilding bd = gang_member.gang.GetBuilding(cur_building_id);
        if (gang_member.gang.feats < bd.nextUpgradeNeedFeats)
        {
            MsgCenter.ShowMessageIgnoreSame(5816);
            return;
        }

        if (!gang_member.HasPermission(GangCMDID.upgrade_building))
        {
            MsgCenter.ShowMessageIgnoreSame(183);
            return;
        }

        if (bd.isUpgrading)
        {
            MsgCenter.ShowMessage(304, "Lv=" + bd.lv);
            return;
        }

        MsgCenter.ShowMessage(156, ConfirmUpgrade, "CDTime=" + Strings.FormatNatureTime(gang_member.gang.storage.upgradeCDTime, true, true));
    }

    /// <summary>
    /// Same flow as YST_Upgrade for building id 2, with the cooldown taken from the dojo.
    /// </summary>
    void WG_Upgrade(GameObject go)
    {
        GangMember gang_member = SociatyManager.Singleton.member;
        if (gang_member.gang == null || gang_member.gang.war_state != null)
            return;

        cur_building_id = 2;
        GangBuilding bd = gang_member.gang.GetBuilding(cur_building_id);
        if (gang_member.gang.feats < bd.nextUpgradeNeedFeats)
        {
            MsgCenter.ShowMessageIgnoreSame(5816);
            return;
        }

        if (!gang_member.HasPermission(GangCMDID.upgrade_building))
        {
            MsgCenter.ShowMessageIgnoreSame(183);
            return;
        }

        if (bd.isUpgrading)
        {
            MsgCenter.ShowMessage(304, "Lv=" + bd.lv);
            return;
        }

        MsgCenter.ShowMessage(156, ConfirmUpgrade, "CDTime=" + Strings.FormatNatureTime(gang_member.gang.dojo.upgradeCDTime, true, true));
    }

    /// <summary>
    /// Dialog callback; only button 1 sends the upgrade, and any other choice just returns true.
    /// The checks are repeated because the gang can change while the dialog is open; here a war
    /// state shows a message instead of returning silently. A failed check returns false.
    /// </summary>
    bool ConfirmUpgrade(int iSelected)
    {
        if (iSelected == 1)
        {
            GangMember gang_member = SociatyManager.Singleton.member;
            SociatyGang theGang = gang_member.gang;
            GangBuilding building = theGang.GetBuilding(cur_building_id);

            if (theGang.war_state != null)
            {
                MsgCenter.ShowMessageIgnoreSame(5814);
                return false;
            }

            if (!gang_member.HasPermission(GangCMDID.upgrade_building))
            {
                MsgCenter.ShowMessageIgnoreSame(183);
                return false;
            }

            if (theGang.feats < building.nextUpgradeNeedFeats)
            {
                MsgCenter.ShowMessageIgnoreSame(5816);
                return false;
            }

            if (building.isUpgrading)
            {
                // For an upgrade already in progress, the message shown depends on whether
                // cdFinish equals 1.
                MsgCenter.ShowMessageIgnoreSame(building.cdFinish != 1 ? 5815 : 5813);
                return false;
            }

            // Sends the upgrade for cur_building_id, then moves back through the window stack.
            gang_member.UpgradeBuilding(cur_building_id);
            WindowActor.stack.JumpToWindow(null, WindowActor.JumpType.forback);
        }

        return true;
    }

    /// <summary>
    /// Closes the society window when the member passed in args[0] has a_bequit set; an argument of
    /// any other type is ignored.
    /// </summary>
    void Event_QuitGang(GangEvent evt, object sender, params object[] args)
    {
        GangMember gang_member = args[0] as GangMember;
        if (gang_member != null && gang_member.a_bequit)
            WindowActor.stack.CloseWindowTotally(Windows.NAME_SOCIETY);
    }

    /// <summary>
    /// Redraws from the stored id. The rebuilt message carries only "id", so the button falls back
    /// to the building's CanUpgrade check.
    /// </summary>
    void Event_Upgraded(GangEvent evt, object sender, params object[] args)
    {
        OnRecieveMessage(Strings.KV2Json(false, "id", cur_building_id));
    }
}
