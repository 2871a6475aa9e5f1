/*
 * Panel that shows one skill. Reset fills the name, level, cooldown and target labels from a
 * SkillMsg, rebuilds the rate icons, and splits the translated description across the description
 * labels. It then sets a flag. On the next Update the panel resizes, repositions its table and
 * asks the parent window to re-center, so layout runs after the labels hold their new text.
 */
using UnityEngine;

public class SkillDescriptView : AutoBindMono {
    public UILabel skillName;
    public UILabel flvDesc;
    public UILabel nlvDesc;
    public UILabel[] descripts;
    public UILabel skillCD;
    public Transform childRoot;
    public UILabel skillEnergyCost;
    public UILabel skilltargetCount;
    public Transform skillRateRoot;
    public UITable skillRateGrid;
    public SkillDescriptWindow parentWindow;
    UITable m_xTable;
    UIResize m_pResize;
    float m_iSkillHurt = 0f;
    bool m_bResizeFlag = false;

    private void Update() {
        if(m_bResizeFlag) {
            m_bResizeFlag = false;
            if((bool)m_pResize) {
                m_pResize.resize();
            }
            if((bool)m_xTable) {
                m_xTable.Reposition();
            }
            if((bool)parentWindow) {
                parentWindow.needResetPos = true;
            }
        }
    }

    public void Reset(SkillMsg skillObject) {
        // The name and current-level labels come from dictionary templates that read parameters
        // declared beforehand, such as skill_name here.
        UIParamsPool.Pool.Declare("skill_name",skillObject.SkillName);
        string lv_d = Strings.LookUpDictionary(240098);
        skillName.text = Strings.DefaultComplateStr(lv_d);
        // 当前等级
        lv_d = Strings.LookUpDictionary(240099);
        flvDesc.text = Strings.DefaultComplateStr(lv_d);
        lv_d = Strings.LookUpDictionary(240100);
        nlvDesc.text = skillObject.FlvDesc;
        skillCD.text = skillObject.NextLvDesc;
        if ((bool)skilltargetCount) {
            lv_d = Strings.LookUpDictionary (240269);
            skilltargetCount.text = Strings.GetComplateStrWithBuilder (lv_d);
        }

        ResetSkillRate(skillObject.m_iMP,skillObject.Family,skillEnergyCost);
        lv_d = skillObject.Descript;
        // The description is translated with a hurt parameter from m_iSkillHurt, formatted with no
        // decimals. Each line, split on newlines, goes to its own label.
        string s_hurt = string.Format ("hurt={0:0}", m_iSkillHurt);
        lv_d = MsgLang.Translate (lv_d,s_hurt);
        string[] showDescript = lv_d.Split (new char[]{'\n'});
        SetDescript(showDescript);
        // Both components are looked up once and then cached.
        if (!m_xTable)
            m_xTable = childRoot.GetComponent<UITable>();
        if (!m_pResize)
            m_pResize = childRoot.GetComponent<UIResize>();
        m_bResizeFlag = true;
    }

    /// <summary>
    /// Shows one icon per rate point, using child 0 as the template. The loop runs to the larger of
    /// the existing child count and the rate, cloning when short and hiding extras. Example: 2
    /// children and rate 4 clone two more; 5 children and rate 3 hide the last two. Rate 0 hides
    /// every child, including the template. The family sprite is set on the template first, so new
    /// clones copy it.
    /// </summary>
    private void ResetSkillRate(int rate,GameDefines.HurtType family,UILabel lax) {
        UISprite bsr = skillRateGrid.transform.GetChild(0).GetComponent<UISprite> ();
        GHelper.setSprite (bsr, SkillFamilyIcon (family));
        int oldcount = skillRateGrid.transform.childCount;
        for (int i = Mathf.Max (oldcount,rate), j = 0; j < i; ++j) {
            bool flag = j < rate;
            Transform ct = j >= oldcount ? null : skillRateGrid.transform.GetChild (j);
            if (!ct) {
                if (flag) {
                    ct = ComponentToolkit.Instantiate (skillRateGrid.transform, null, skillRateGrid.transform.GetChild(0).gameObject).transform;
                }
            }
            if (flag) {
                ct.gameObject.SetActive (true);
            }
            else if((bool)ct) {
                ct.gameObject.SetActive (false);
            }
        }
        // Lets the table lay out the changed icons.
        skillRateGrid.reposition = true;
        if((bool)lax) {
            UIParamsPool.Pool.Declare ("skill_rate", rate);
            string desc = Strings.LookUpDictionary (120089);
            desc = Strings.DefaultComplateStr (desc);
            lax.text = desc;
            lax.gameObject.SetActive (true);
        }
    }

    void SetDescript(string[] showDescript) {
        if (descripts == null)
            return;
        // Labels beyond the line count are hidden, and lines beyond the label count are not shown.
        for(int n = 0; n < descripts.Length; ++n) {
            if ((bool)descripts[n]) {
                descripts[n].gameObject.SetActive(n < showDescript.Length);
                if (n < showDescript.Length)
                    descripts[n].text = showDescript[n];
            }
        }
    }

    /// <summary>
    /// Any family not listed falls back to the empty icon.
    /// </summary>
    string SkillFamilyIcon(GameDefines.HurtType family) {
        switch(family) {
        case GameDefines.HurtType.phy: return "herolist.skill_physics";
        case GameDefines.HurtType.fire: return "herolist.skill_fire";
        case GameDefines.HurtType.light: return "herolist.skill_light";
        case GameDefines.HurtType.nature: return "herolist.skill_natural";
        case GameDefines.HurtType.dark: return "herolist.skill_black";
        case GameDefines.HurtType.ice: return "herolist.skill_ice";
        default: return "herolist.skill_empty";
        }
    }
}
