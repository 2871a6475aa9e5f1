/*
 * Drives one hero portrait in the dispatch hero picker: it fills the portrait from an ActorData,
 * and clicks add or remove that hero in the dispatch window's selection. OnHeroLoad draws the
 * static parts and binds the click handlers. Unless names are hidden, it then calls OnHeroReload,
 * which refreshes the traits highlight effect and the check mark from the selection. A click edits
 * DispatchTaskWindow.SelectHeroDict and the parallel ChildArray slot table, both of which this
 * item and the window share. When a hero is added, a copy of the head icon flies into its slot in
 * the EffectQueue coroutine, and ButtonAgent.mIsClick stays false until the flight has finished.
 */
using UnityEngine;
using System;
using System.Collections;
using com.elvitix.mo.message;
using System.Collections.Generic;
using ElviTix.TableUtility;
/// <summary>
/// 派遣選角色頭像
/// </summary>
public class DispatchHeroListItem : GridItem
{
    /// <summary>
    /// Key of a bool in the UI stat store; when true, OnHeroLoad treats names as hidden, and
    /// OnDestroy removes the key.
    /// </summary>
    [NonSerialized]
    public const string careerIsMaxDraw = "ISALLHEROWIN";

    ActorData mData;
    /// <summary>
    /// Its label lists the hero's mastery names, and clicking it opens the mastery detail in the
    /// dispatch window.
    /// </summary>
    public ButtonAgent m_MasteryName;      //派遣精通 
    public ButtonAgent m_HeadIconBtn;      //英雄按鈕
    public UILabel m_HeroName = null;   //英雄名稱
    public UISprite m_Occupation = null;   //派遣職業圖標
    public UISprite m_Rarity = null;    //派遣顏稀有度色
    public Transform m_ungetRoot;    //若英雄處於出征狀態，該物件為當此列表Icon的狀態顯示
    public UISprite m_Unselect;      //派遣未選圖示
    public UISprite m_Checked;       //派遣勾選圖示

    //只派遣特性指定
    public int[] mSpecial;
    public DispatchMissionInfo mDisMisInfo;

    
    /// <summary>
    /// Effect 1293 on the head button while the hero fits the missing traits; kept so repeated
    /// reloads neither stack nor leak it.
    /// </summary>
    public Effect m_NeedSpecial;
    /// <summary>
    /// 名稱被隱藏的情況下處理
    /// </summary>
    bool mIsHide = false;
    bool mIsRemoved = false;
    int mFilterValue;
    /// <summary>
    /// Flight tuning for EffectQueue: the step starts at mspeed and grows by 2 × mspeed each step,
    /// and m_endDelay is the pause after arrival.
    /// </summary>
    float m_delay = 0.0001f;
    float m_endDelay = 0.3f;
    float mspeed = 0.01f;
    
    public ActorData Actor
    {
        get {return this.mData;}
        set {this.mData = value;}
    }

    void Start()
    {
    }

    void OnDestroy()
    {
        mData = null;
        m_NeedSpecial = null;
        mIsRemoved = false;
        DataManager.Instance.uiStat.RemoveValue<bool>(careerIsMaxDraw); 
    }

    /// <summary>
    /// 更新頭像
    /// </summary>
    public void OnHeroReload(ActorData actor)
    {
        // The highlight is shown only for an unselected hero that is not IsGetOff and for which
        // ProSpecialFull says it adds a required trait.
        mData = actor;
        //判斷是不是適合出征特性的
        if (!DispatchTaskWindow.SelectHeroDict.Contains(mData) &&
            !mData.IsGetOff &&
            DispatchTaskWindow.ProSpecialFull(DispatchTaskWindow.SelectHeroDict, mData, mSpecial))
        {
            if (m_NeedSpecial == null)
            {
                m_NeedSpecial = EffectManager.instance.play(1293, null, m_HeadIconBtn.gameObject,null,null,0);
            }
        }
        else
        {
            if (m_NeedSpecial != null)
            {
                m_NeedSpecial.stop();
                m_NeedSpecial = null;
            }
        }
        
        //判斷是否已經被選擇
        m_Checked.gameObject.SetActive(DispatchTaskWindow.SelectHeroDict.Contains(mData) && !mIsHide);
    }

    /// <summary>
    /// 標記各項屬性
    /// </summary>
    public void OnHeroLoad(ActorData actor)
    {
        // Any effect left from the actor bound before is stopped first, so OnHeroReload may start
        // a fresh one.
        this.mData = actor;
        if (m_NeedSpecial != null)
            m_NeedSpecial.stop();
        m_NeedSpecial = null;
        mIsHide = UIStat.Instance.GetValue<bool>(careerIsMaxDraw);  //若角色頭像被隱藏
        
        GHelper.setSprite(m_HeadIconBtn.m_Icon, mData.HeadIconData.key);
        GHelper.setSprite(m_HeadIconBtn.m_SubIcon, Formatter.ReflectLevelBoxSpr(mData.mQuality,true));
        GHelper.setSprite(m_Occupation, Formatter.ReflectJobIconSpr(mData.mOccupation));

        // gray and unknown types show the real name, black hides the name, and xman hides both the
        // name and the portrait.
        switch ((GameDefines.HideType)mData.mBase.type)
        {
            case GameDefines.HideType.gray:
                m_HeroName.text = mData.Name;
                break;
            case GameDefines.HideType.black:
                m_HeroName.text = "?????";
                break;
            case GameDefines.HideType.xman:
                m_HeroName.text = "?????";
                GHelper.setSprite(m_HeadIconBtn.m_Icon, "heroheads.xman");
                break;
            default:
                m_HeroName.text = mData.Name;
                break;
        }

        // For example, name "A" with 2 extra advance levels becomes "[colour]A+2[-]"; with 0 it
        // stays "[colour]A[-]".
        int extraAvanceLv = Formatter.AdvanceLvOfQuality(mData.mQuality);
        // Wraps the name set by the switch above in an NGUI colour tag, adding
        // "+N" when the quality carries extra advance levels.
        m_HeroName.text = string.Format("[{0}]{1}[-]", 
            Formatter.RefectQualityHXColor(mData.mQuality),
            (extraAvanceLv > 0) ? m_HeroName.text + "+" + extraAvanceLv : m_HeroName.text);

        ElviTix.TableUtility.HeroBase table = TableManager.GetInstance().GetData<HeroBase>(mData.mHeroTableId);
        int[] masteryPro = null;
        // The table string is split on commas; an empty result shows "None", otherwise the names
        // are joined, for example ids 3,7 give "[u]name3[/u]·[u]name7[/u]".
        masteryPro = MainToolkit.StringToIntArray(table.masteryProperty, ',', false);

        if (masteryPro.Length < 1)
        {
            m_MasteryName.m_Label.text = "None";
        }
        else
        {
            m_MasteryName.m_Label.text = string.Empty;
            for (int v = 0; v < masteryPro.Length; v++)
            {
                if (v == masteryPro.Length - 1)
                    m_MasteryName.m_Label.text += string.Format("[u]{0}[/u]", MainToolkit.LookUpDictionary(masteryPro [v]));
                else
                    m_MasteryName.m_Label.text += string.Format("[u]{0}[/u]·", MainToolkit.LookUpDictionary(masteryPro [v]));
            }
        }

        m_HeadIconBtn.m_Icon.color = new Color(1f, 1f, 1f, 1f);
        
        // With a famiState of 0 or less the rarity sprite is not set here and keeps whatever it
        // showed before.
        if(mData.mBase.famiState > 0)
            GHelper.setSprite(m_Rarity, Formatter.ReflectRarityIcon(mData.mBase.famiState));

        // The overlay shows only when the hero is neither dispatched nor IsGetOff; IsGetOff heroes
        // get the unselect mark instead.
        m_ungetRoot.gameObject.SetActive(!mData.mIsDispatch && !mData.IsGetOff);
        m_Unselect.gameObject.SetActive(mData.IsGetOff);
        m_Checked.gameObject.SetActive(false);

        // When names are hidden the select handler is not bound and OnHeroReload is skipped, so no
        // effect or check mark appears.
        if (mIsHide)
        {
            m_HeadIconBtn.mDisable = false;
        }
        else
        {
            m_HeadIconBtn.mDisable = true;
            m_HeadIconBtn.voidDelegate = this.HeadIconBtn_Click;
            this.OnHeroReload(mData);
        }

        m_MasteryName.voidDelegate = this.MasteryNameBtn_Click;
        mFilterValue = HeroListGridItem.GetActorFilters(mData);
    }

    /// <summary>
    /// Copies the head icon under the slot transform and moves it to this item's icon position,
    /// which is where the flight starts. GetChild(0) is the copy because the caller only calls this
    /// on an empty slot.
    /// </summary>
    void CloneItem(Transform _trans)
    {
        DispatchTaskWindow wnd = WindowManager.Instance.findWindow("UI_DispatchTask") as DispatchTaskWindow;
        if (wnd != null)
        {
            GameObject m_Icon = GameObject.Instantiate(m_HeadIconBtn.m_Icon.gameObject)as GameObject;
            m_Icon.transform.parent = _trans;
            _trans.GetChild(0).localScale = Vector3.one;
            _trans.GetChild(0).position = m_HeadIconBtn.m_Icon.transform.position;
            _trans.GetChild(0).gameObject.SetActive(true);

        }
    }

    /// <summary>
    /// 點選展示專精視窗
    /// </summary>
    public void MasteryNameBtn_Click(GameObject go)
    {
        DispatchTaskWindow wnd = WindowManager.Instance.findWindow("UI_DispatchTask") as DispatchTaskWindow;
        if (wnd != null)
        {
            wnd.ShowMasteryDetail(mData);           
        }
    }

    /// <summary>
    /// A second click on a selected hero removes it, and a click on an unselected hero adds it if
    /// there is room. Mission state must be 2, and IsGetOff heroes are refused.
    /// </summary>
    public void HeadIconBtn_Click(GameObject gobj)
    {
        if (mDisMisInfo.state != 2)
        {
            MsgCenter.ShowMessageIgnoreSame(248);
            return;
        }
        if (mData.IsGetOff)
        {
            MsgCenter.ShowMessageIgnoreSame(232);
            return;
        }
        DispatchTaskWindow wnd = WindowManager.Instance.findWindow("UI_DispatchTask") as DispatchTaskWindow;
        if (wnd)
        {
            mIsRemoved = false;
            int SameFindIndex = 0;
            // The removal path clears the hero's ChildArray slot, destroys its flying copy, blanks
            // the slot frame to level box 1, and refreshes the window. SameFindIndex stays 0 if no
            // slot matches.
            for (int i = 0; i < DispatchTaskWindow.SelectHeroDict.Count; i++)
            {
                if (mData == DispatchTaskWindow.SelectHeroDict[i])
                {
                    DispatchTaskWindow.SelectHeroDict.Remove(mData);
                    for (int j = 0; j < DispatchTaskWindow.ChildArray.Length; j++)
                    {
                        if (DispatchTaskWindow.ChildArray[j] == mData)
                        {
                            DispatchTaskWindow.ChildArray[j] = null;
                            SameFindIndex = j;
                            break;
                        }
                    }
                    if (wnd.childArray[SameFindIndex].childCount != 0)
                        GHelper.destroyChilds(wnd.childArray[SameFindIndex]);

                    if (wnd.Pitems[SameFindIndex].gameObject.activeSelf)
                    {
                        wnd.Pitems[SameFindIndex].m_Icon.gameObject.SetActive(false);
                        GHelper.setSprite(wnd.Pitems[SameFindIndex].m_SubIcon, Formatter.ReflectLevelBoxSpr(1, false));
                    }
                    mIsRemoved = true;
                    wnd.UpdateHeroDispatch();
                    break;
                }
            } 

            // The capacity check comes after the removal path, so removing a hero from a full team
            // still works; after a removal the count has already dropped.
            if (DispatchTaskWindow.SelectHeroDict.Count >= DispatchTaskWindow.mMission.maxHeroNum)
            {
                MsgCenter.ShowMessageIgnoreSame(233);
                return;
            }

            //還沒被選擇才增加
            if (!mIsRemoved)
            {
                // Clicks stay blocked until EffectQueue sets this back to true at the end of the
                // flight.
                ButtonAgent.mIsClick = false;
                DispatchTaskWindow.SelectHeroDict.Add(mData);
                int ChildIndex = 0;
                // The hero takes the first empty slot; ChildIndex stays 0 when every slot is
                // taken.
                for (int i = 0; i < DispatchTaskWindow.ChildArray.Length; i++)
                {
                    if (DispatchTaskWindow.ChildArray[i] == null)
                    {
                        DispatchTaskWindow.ChildArray[i] = mData;
                        ChildIndex = i;
                        break;
                    }
                }
                if (wnd.childArray[ChildIndex].childCount == 0)
                {
                    CloneItem(wnd.childArray[ChildIndex]);
                }
                StartCoroutine(EffectQueue(wnd.childArray[ChildIndex].GetChild(0).gameObject,wnd.Pitems[ChildIndex].transform));
            }
        }
    }

    /// <summary>
    /// Steps accumulate as mspeed × (1+3+5+…), so after n steps the copy has moved 0.01·n²: 1 unit
    /// takes 10 steps. Each step waits m_delay, then after arrival it waits m_endDelay and
    /// refreshes the window. If obj is inactive nothing runs.
    /// </summary>
    IEnumerator EffectQueue(GameObject obj, Transform Position)
    {
        if (obj && obj.gameObject.activeSelf)
        {
            Effect dpEffect = EffectManager.instance.play(1292, null, obj, null, null, 0);
            int factor = 1;
            while (obj && Vector3.Distance(obj.transform.position, Position.transform.position) > 0.0001)
            {
                obj.transform.position = Vector3.MoveTowards(obj.transform.position, Position.transform.position, mspeed * factor);
                factor += 2;
                yield return new WaitForSeconds(m_delay);
            }
            yield return new WaitForSeconds(m_endDelay);
            DispatchTaskWindow wn = WindowManager.Instance.findWindow("UI_DispatchTask") as DispatchTaskWindow;
            if (wn)
            {
                wn.UpdateHeroDispatch();
            }
            EffectManager.instance.stop(dpEffect);
            ButtonAgent.mIsClick = true;
        }
    }
}
