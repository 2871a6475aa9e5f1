/*
 * Window that receives skills as a JSON message and shows the first one. When a second entry
 * follows, a cloned view shows both. It also offers level-up and level-to-max buttons. Views set
 * needResetPos after their layout, and Update then re-centers, re-anchors and moves the window to
 * the screen center once. On success, a single-level upgrade rebuilds the skill list and redraws,
 * while level-to-max closes the window; both notify the hero detail skill tree.
 */
using UnityEngine;

public class SkillDescriptWindow : WindowActor {

	public const string kWindowName = "SkillDescriptWindow";

    UIResize m_mainSize;

    public ButtonAgent m_okBtn;
    public ButtonAgent m_lvUpBtn;

    public SkillDescriptView view;
    public CenterChildren centerer;
    public UILabel lvLabel;

    public UIAnchor m_pPanelAnchor;
    public UIAnchor m_pPageAnchor;
    
    SkillDescriptView viewCopy = null;
    SkillMsg[] skillObjects = null;
    bool m_bUpgradeAll = false;
    bool m_bNeedResetPos = false;

    public override string panelName { get { return kWindowName; } }

    protected override void OnRecievedMsg(string msg) {
        if (!m_mainSize)
            m_mainSize = GetComponent<UIResize>();
        skillObjects = SkillMsg.DeserializeJson(msg);
        UpdateSkills(skillObjects);
    }

    void UpdateSkills(SkillMsg[] msgs) {
        // An empty message closes the window.
        if(msgs.Length == 0) {
            m_WindowProcessor.CloseWindowTotally(kWindowName);
            return;
        }
        if((bool)m_pPageAnchor) {
            // The page anchor shows only when a second entry exists.
            m_pPageAnchor.gameObject.SetActive(msgs.Length > 1);
        }
        SkillMsg curSkill = msgs[0];
        ActorData hero = HeroManager.GetInstance().GetUnlockedActor(curSkill.hero);
        // Both buttons need the skill's can_upgrade flag and enough to afford one level; the
        // level-up button also needs a level above zero.
        bool canLvUpSkill = curSkill.can_upgrade && UpgradeManager.CanUpgradeSkill(curSkill, 1);
        if ((bool)m_lvUpBtn) {
            m_lvUpBtn.gameObject.SetActive(curSkill.Level > 0 && canLvUpSkill);
            if (m_lvUpBtn.gameObject.activeSelf) {
                m_lvUpBtn.onClick = LvUp_Click;
            }
        }
        if((bool)m_okBtn) {
            // Level-to-max needs at least two levels left and hero level of at least the number of
            // remaining levels. Example: Cur 3, Max 6 shows only at hero level 3 or more. A missing
            // hero hides it.
            m_okBtn.gameObject.SetActive(curSkill.Level > 0 && curSkill.MaxLevel > curSkill.CurLevel + 1 && canLvUpSkill != false && hero != null && hero.HeroLevel >= curSkill.MaxLevel - curSkill.CurLevel);
            if (m_okBtn.gameObject.activeSelf) {
                m_okBtn.onClick = LvUpAll_Click;
            }
        }
        bool hasCopy = msgs.Length > 1;
        view.parentWindow = this ;
        SkillDescriptView targetView;
        // With two entries, the clone shows the current skill and the original view shows the
        // second entry. The clone is made once and reused, and hidden when there is only one
        // entry.
        if (hasCopy) {
            if(!viewCopy) {
                GameObject copy = ComponentToolkit.Instantiate(view.transform.parent, "COPYSKILL", view.gameObject);
                viewCopy = copy.GetComponent<SkillDescriptView>() ;
                viewCopy.parentWindow = this ;
            }
            viewCopy.gameObject.SetActive(true);
            targetView = viewCopy;
            // DeclareUIParam runs before each Reset so the templates read that skill's values.
            skillObjects[1].DeclareUIParam();
            view.Reset(skillObjects[1]);
        }
        else {
            if(viewCopy)
                viewCopy.gameObject.SetActive(false);
            targetView = view;
        }
        curSkill.DeclareUIParam();
        targetView.Reset(curSkill);
        if((bool)lvLabel) {
            lvLabel.gameObject.SetActive(hero != null);
            if (hero != null)
                lvLabel.text = hero.HeroLevel.ToString();
        }
    }

    /// <summary>
    /// Returns relativeTo's offset from the bounds center and twice the bounds size; without a
    /// transform it returns zero. Example: center (10,0), size (100,50) and local position (30,20)
    /// give (20,20,200,100).
    /// </summary>
    Vector4 GetClipRangeFromBounds(Bounds bounds, Transform relativeTo) {
        if (!relativeTo) {
            return Vector4.zero;
        }
        Vector3 center = bounds.center;
        Vector4 result = new Vector4();
        result.x = relativeTo.localPosition.x - center.x;
        result.y = relativeTo.localPosition.y - center.y;
        Vector3 vect3 = bounds.size * 2f;
        result.z = vect3.x;
        result.w = vect3.y;
        return result;
    }

    protected override void Update() {
        // Runs once per request. Each anchor is applied by one manual Update and then left
        // disabled.
        if(m_bNeedResetPos) {
            m_bNeedResetPos = false;
            if ((bool)centerer) {
                centerer.reCenter();
            }
            if((bool)m_pPanelAnchor) {
                m_pPanelAnchor.enabled = false;
                m_pPanelAnchor.Update();
            }
            if ((bool)m_mainSize) {
                m_mainSize.resize();
                var mainRange = m_mainSize.bounds;
                var parentRange = MainToolkit.UIScreenBounds(transform);
                // Moves the window by the gap between the screen center and its own bounds center;
                // z is zeroed so depth is kept. Example: window center (40,-10) on screen center
                // (0,0) moves it by (-40,10).
                var vec2 = (parentRange.center - mainRange.center);
                vec2.z = 0;
                transform.localPosition += vec2;
            }
            if ((bool)m_pPageAnchor && m_pPageAnchor.gameObject.activeSelf) {
                m_pPageAnchor.enabled = false;
                m_pPageAnchor.Update();
            }
        }
    }

    /// <summary>
    /// Only true is stored, so a false from one view cannot cancel another view's request; Update
    /// clears the flag.
    /// </summary>
    public bool needResetPos {
        set {
            if (value)
                m_bNeedResetPos = value;
        }
    }

    void OnClick() {
        m_WindowProcessor.CloseWindowTotally(panelName);
    }

    void LvUp_Click(GameObject go) {
        SkillMsg msg = skillObjects[0];
        if (skillObjects != null && skillObjects.Length > 0 && UpgradeManager.CanUpgradeSkill(msg, 1)) {
            m_bUpgradeAll = false;
            UpgradeManager.UpdateSkill(HeroManager.GetInstance().GetUnlockedActor(msg.hero), msg.SkillId, 1, OnUpgradeRet);
        }
    }

    void LvUpAll_Click(GameObject go) {
        SkillMsg msg = skillObjects[0];
        // Requests every remaining level. Example: current 3 and max 6 request 3.
        int updateCount = msg.MaxLevel - msg.CurLevel;
        if (skillObjects != null && skillObjects.Length > 0 && UpgradeManager.CanUpgradeSkill(msg, updateCount)) {
            m_bUpgradeAll = true;
            UpgradeManager.UpdateSkill(HeroManager.GetInstance().GetUnlockedActor(msg.hero), msg.SkillId, updateCount, OnUpgradeRet);
        }
    }

    void OnUpgradeRet(int code, object result) {
        if (0 == code) {
            SkillMsg msg = skillObjects[0];
            if (m_bUpgradeAll) {
                // After level-to-max the window closes instead of redrawing, and the skill tree is
                // told about the upgrade.
                m_WindowProcessor.CloseWindowTotally(kWindowName, false);
                HeroDetailWindow window = m_WindowProcessor.GetWindow("HeroDetailWindow") as HeroDetailWindow;
                if ((bool)window) {
                    window.m_HeroSkillTreeV2.NotifyUpgrade(msg.SkillId,true);
                }
            }
            else {
                ActorData unlockHero = HeroManager.GetInstance().GetUnlockedActor(msg.hero);
                HeroDetailWindow window = m_WindowProcessor.GetWindow("HeroDetailWindow") as HeroDetailWindow;
                if ((bool)window) {
                    window.m_HeroSkillTreeV2.NotifyUpgrade(msg.SkillId,true);
                }
                // Rebuilds the entry from the hero's talent level for this skill, using at least
                // 1. When the display level is below max and equals the current level, a
                // next-level entry is added so the side-by-side pair shows again.
                SkillMsg nextSkillInfo = new SkillMsg(unlockHero, skillObjects[0].SkillId, Mathf.Max(1, unlockHero.GetTalentLv(msg.SkillId)));
                if (nextSkillInfo.DisplayLevel < nextSkillInfo.MaxLevel && nextSkillInfo.CurLevel == nextSkillInfo.DisplayLevel) {
                    skillObjects = new SkillMsg[2];
                    skillObjects[0] = nextSkillInfo;
                    skillObjects[1] = new SkillMsg(unlockHero, nextSkillInfo.SkillId, nextSkillInfo.DisplayLevel + 1);
                }
                else {
                    skillObjects = new SkillMsg[1];
                    skillObjects[0] = nextSkillInfo;
                }
                UpdateSkills(skillObjects);
            }
        }
    }
}
