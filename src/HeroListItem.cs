/*
 * Draws one hero card with head, job and rarity icons, name, three equipment slots, quality stars,
 * a level label and an experience bar. Assigning m_Actor (or cActor) moves the actor's
 * onDataChanged callback to this card. It then fills the card through OnDataChanged(-1) for an
 * unlocked hero or through SetLockedData for a locked one. OnDataChanged(-1) seeds the displayed
 * level, experience and requirement from the actor; after that, Update moves the bar toward the
 * actor's real values each frame, rolling across level boundaries. Labels are built by declaring
 * values in UIParamsPool before a dictionary string is formatted.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class HeroListItem : AutoBindMono
{
    /// <summary>
    /// Chooses how SetStarPosition spreads the visible stars along m_StarRange.
    /// </summary>
    public enum AlignType
    {
        gathor,
        dispersed,
        left,
        right,
    }
    public UISprite m_HeadIcon;
    public UILabel m_HeroName;
    public UISprite m_Occupation;
    public UISprite m_Rarity;
    public Transform m_Equipments;
    public UISprite m_Equip1;
    public UISprite m_Equip2;
    public UISprite m_Equip3;
    public UILabel m_Level;
    public UISlider m_ExpBar;
    public UILabel m_ExpLabel;
    public UISprite m_Quality;
    public Transform m_StarsContainer;

    public ButtonAgent m_BtnAgent;

    /// <summary>
    /// Width handed to the star layout; each alignment divides it by a star count.
    /// </summary>
    public float m_StarRange = 80f;
    /// <summary>
    /// Bar fraction moved per second at a step of one; Update scales it by Time.deltaTime.
    /// </summary>
    public float m_ExpSpeed = .5f;

    public AlignType m_StarsAlign;

    private int m_starsCount = 0;

    private UISprite[] m_Stars;

    private ActorData m_actor;
    /// <summary>
    /// Displayed level and experience, which lag behind m_actor while the bar animates; m_lvupExp
    /// is the requirement for the displayed level.
    /// </summary>
    private int m_lv;
    private float m_exp;
    private float m_currentLvBarPercent;
    private float m_lvupExp;
    private bool m_changing = false;
    // A listed hero (not a locked slot) takes experience items in item mode.
    public bool supportExp { get { return m_actor != null; } }

    public Transform m_ungetRoot;
    public Transform m_ungetHideRoot;

    private TipView[] m_TipViews;

    /// <summary>
    /// Template for the experience label, looked up on first use and kept.
    /// </summary>
    private string exp_lab = null;

    void Awake()
    {
        // Includes inactive children, so tips hidden at this point still get renamed.
        m_TipViews = this.transform.GetComponentsInChildren<TipView>(true);
        // Both badges start invisible so that SwitchJobRarityProcess can fade one of them in.
        m_Rarity.alpha = 0;
        m_Occupation.alpha = 0;
    }
    // Use this for initialization
    void Start()
    {
    }

    /// <summary>
    /// Reports m_changing, which Update sets to true once the displayed level and experience equal
    /// the actor's.
    /// </summary>
    public bool flashEnded
    {
        get { return m_changing; }
    }

    void Update()
    {
        if (m_actor != null && m_actor.isUnlocked)
        {
            // Compares the actor's values with the displayed ones as (level, experience) pairs.
            // m_exp is truncated to an int, so a lag smaller than one point counts as caught up.
            float exp_step = CompareExp((int)m_actor.mHeroNextLv, m_actor.mnExpNum, m_lv, (int)m_exp);
            m_changing = (exp_step == 0);

            if (exp_step != 0)
            {
                // On the same level, the bar moves only between the displayed and target
                // experience as fractions of the requirement. E.g. requirement 200, shown 50 and
                // target 150 give limits 0.25 and 0.75; at speed 0.5 and deltaTime 0.02 the bar
                // moves 0.01 a frame.
                if (m_actor.mHeroNextLv == m_lv)
                {
                    float min_exp = Mathf.Min(m_exp, m_actor.mnExpNum);
                    float max_exp = Mathf.Max(m_exp, m_actor.mnExpNum);

                    float lower_limit = min_exp / m_lvupExp;
                    float upper_limit = max_exp / m_lvupExp;

                    m_currentLvBarPercent = Mathf.Clamp(m_currentLvBarPercent + exp_step * m_ExpSpeed * Time.deltaTime, lower_limit, upper_limit);
                    // When the bar hits the limit it is moving toward, force copies the actor's
                    // exact experience, so the next comparison returns 0 and the animation stops.
                    UpdateLvAndExp(m_lv, m_currentLvBarPercent, m_currentLvBarPercent == lower_limit && exp_step < 0 || m_currentLvBarPercent == upper_limit && exp_step > 0);
                }
                else
                {
                    // Across levels, the bar runs over its full range. Once the shown experience
                    // fills the bar, the next level shows with an empty bar; once it drains, the
                    // previous level shows with a full bar. E.g. from level 3 to 5, the bar fills,
                    // 4 shows at 0, and it fills again.
                    float lower_limit = 0;
                    float upper_limit = 1;

                    m_currentLvBarPercent = Mathf.Clamp(m_currentLvBarPercent + exp_step * m_ExpSpeed * Time.deltaTime, lower_limit, upper_limit);

                    int showup_level = m_lv;
                    if (exp_step > 0 && m_exp >= m_lvupExp)
                    {
                        showup_level = m_lv + 1;
                        m_currentLvBarPercent = 0;
                    }
                    else if (exp_step < 0 && m_exp <= 0)
                    {
                        showup_level = m_lv - 1;
                        m_currentLvBarPercent = 1;
                    }

                    // Refreshed for the level about to be shown, so UpdateLvAndExp turns the
                    // fraction into experience with that level's requirement.
                    m_lvupExp = HeroToolkit.LookUpHeroUpgradeExp(showup_level);

                    m_ExpBar.value = m_currentLvBarPercent;
                    UpdateLvAndExp(showup_level, m_ExpBar.value);
                }
            }
        }
    }

    /// <summary>
    /// Returns 1 when (count, countMax) is ahead of (now, nowMax), -1 when behind and 0 when equal;
    /// levels decide first and experience only breaks ties.
    /// </summary>
    private float CompareExp(int count, int countMax, int now, int nowMax)
    {
        if (count > now)
        {
            return 1;
        }
        else if (count < now)
        {
            return -1;
        }
        
        if (countMax > nowMax)
        {
            return 1;
        }
        else if (countMax < nowMax)
        {
            return -1;
        }
        
        return 0;
    }

    /// <summary>
    /// Alias that reads and writes through m_Actor.
    /// </summary>
    public ActorData cActor { get { return m_Actor; } set { m_Actor = value; } }

    public ActorData m_Actor
    {
        get
        {
            return m_actor;
        }
        // Assigning the current actor returns early. The new value must be non-null, because its
        // data is read right after assignment. The old actor's callback is cleared first, so it
        // stops updating this card.
        set
        {
            if (m_actor == value)
            {
                return;
            }

            if (m_actor != null)
            {
                m_actor.onDataChanged = null;
            }
            m_actor = value;
            // The rarity icon is set only when Rank is positive; otherwise it keeps whatever sprite
            // it had before.
            if (m_actor.mHeroData.Rank > 0)
            {
                // The higher of quality level and star chooses the rarity icon.
                int rarity = Mathf.Max(m_actor.mnQualityLevel, m_actor.mHeroData.star);
                GHelper.setSprite(m_Rarity, Formatter.ReflectRarityIcon(Formatter.Quality2Rarity(rarity)));
            }
            // Passing true fades the occupation badge out and the rarity badge in.
            SwitchJobRarity(true);
            if (m_TipViews != null)
            {
                for (int i = 0; i < m_TipViews.Length; i++)
                {
                    // Under UIStat flag 2048 tip names are blanked; otherwise each tip is
                    // formatted from its own template.
                    m_TipViews[i].ChangeName(UIStat.HasAnyFlags(2048ul) ? string.Empty : Strings.DefaultComplateStr(m_TipViews[i].m_TipName));
                }
            }
            // Exactly one of the two roots is active, depending on whether the hero is unlocked.
            m_ungetHideRoot.gameObject.SetActive(m_actor.isUnlocked);
            m_ungetRoot.gameObject.SetActive(!m_actor.isUnlocked);
            if (m_actor.isUnlocked)
            {
                m_actor.onDataChanged = this.OnDataChanged;
                // Field -1 requests the full refresh that also seeds the displayed level and
                // experience, so a newly assigned hero appears without animating.
                this.OnDataChanged(-1);
            }
            else
            {
                SetLockedData();
            }
        }
    }

    /// <summary>
    /// Applies the level and bar fraction chosen by Update. The label is rebuilt only when the
    /// level, the whole-number experience or force changes, not on every frame. With force, m_exp
    /// takes the actor's exact experience instead of fraction times requirement.
    /// </summary>
    void UpdateLvAndExp(int level, float cur_percent, bool force = false)
    {
        float cur_exp = m_lvupExp * cur_percent;
        bool label_changed = m_lv != level || Mathf.Floor(cur_exp) != Mathf.Floor(m_exp) || force;

        if (m_lv != level)
        {
            m_lv = level;

            if (m_Level)
            {
                m_Level.text = m_lv.ToString();
            }
            // Levels below the player's level show white; the rest show green.
            if (m_lv < PlayerManager.GetInstance().PlayerLevel)
            {
                m_Level.color = Color.white;
            }
            else
            {
                m_Level.color = Color.green;
            }
        }

        if (force)
        {
            m_exp = m_actor.mnExpNum;
        }
        else
        {
            m_exp = cur_exp;
        }

        if (m_ExpLabel)
        {
            if (label_changed)
            {
                UpdateExpLabel((int)m_exp, (int)m_lvupExp, level);
            }
        }

        if (m_ExpBar)
        {
            m_ExpBar.value = cur_percent;
            // The bar is shown only under UIStat flag 2048, the same flag under which
            // OnDataChanged hides the equipment.
            m_ExpBar.gameObject.SetActive(UIStat.HasAnyFlags(2048ul));
        }
    }

    /// <summary>
    /// Redraws the level, bar and label directly from m_lv, m_exp and m_lvupExp with no animation.
    /// </summary>
    void UpdateLvAndExp()
    {
        if (m_Level)
        {
            m_Level.text = m_lv.ToString();
        }
        if (m_lv < PlayerManager.GetInstance().PlayerLevel)
        {
            m_Level.color = Color.white;
        }
        else
        {
            m_Level.color = Color.green;
        }

        // E.g. experience 30 of 120 gives 0.25. A requirement of zero or less shows a full bar
        // instead of dividing by it.
        m_currentLvBarPercent = (m_lvupExp > 0 ? Mathf.Clamp01(m_exp / m_lvupExp) : 1);
        if (m_ExpBar)
        {
            m_ExpBar.value = m_currentLvBarPercent;
            m_ExpBar.gameObject.SetActive(UIStat.HasAnyFlags(2048ul));
        }
        if (m_ExpLabel)
        {
            UpdateExpLabel((int)m_exp, (int)m_lvupExp, m_lv);
        }
    }

    void UpdateExpLabel(int exp, int maxexp, int lv)
    {
        if(string.IsNullOrEmpty(exp_lab) == true)
        {
            exp_lab = Strings.LookUpDictionary(240273);
        }
        // All three values are declared before the template is formatted, which fills them in.
        UIParamsPool.Instance.Declare("exp", exp);
        UIParamsPool.Instance.Declare("maxExp", maxexp);
        UIParamsPool.Instance.Declare("lv", lv);
        m_ExpLabel.text = Strings.DefaultComplateStr(exp_lab);
    }

    void OnDestroy()
    {
        // Unhooks the callback so the actor stops calling into a destroyed card.
        if (m_actor != null)
        {
            m_actor.onDataChanged = null;
        }
    }

    /// <summary>
    /// Each call refreshes the icons, equipment, stars and name. Only changedField -1 also resets
    /// the displayed level and experience; other values leave Update to animate toward the actor's
    /// new figures.
    /// </summary>
    void OnDataChanged(int changedField, object data = null)
    {
        if (m_Actor != null)
        {
            UIParamsPool.Instance.Declare("maxLv", MainToolkit.ConstInteger(26));

            GHelper.setSprite(m_HeadIcon, m_Actor.mModelData.PIC_);
            GHelper.setSprite(m_Occupation, Formatter.ReflectJobIconSpr(m_Actor.mjobType));
            m_Equipments.gameObject.SetActive(!UIStat.HasAnyFlags(2048ul));
            SetEquipment(m_Equip1, m_Actor.EquipsInBody[0], 1);
            SetEquipment(m_Equip2, m_Actor.EquipsInBody[1], 2);
            SetEquipment(m_Equip3, m_Actor.EquipsInBody[2], 3);

            // The number of stars follows the quality level.
            m_StarsCount = m_Actor.mnQualityLevel;
            if (changedField == -1)
            {
                m_lv = (int)m_actor.mHeroNextLv; 
                m_exp = m_actor.mnExpNum;
                m_lvupExp = HeroToolkit.LookUpHeroUpgradeExp(m_lv);
                UpdateLvAndExp();
            }


            // A positive advance level is appended, e.g. 2 gives Name+2, and the name is wrapped
            // in an NGUI colour tag chosen by quality.
            int star = Formatter.AdvanceLvOfQuality(m_Actor.mnQualityLevel);
            m_HeroName.text = string.Format("[{0}]{1}[-]", Formatter.RefectQualityHXColor(m_Actor.mnQualityLevel), star <= 0 ? m_Actor.mStrName : m_Actor.mStrName + "+" + star);

            // Resets the head icon to opaque white.
            m_HeadIcon.color = new Color(1, 1, 1, 1);
        }
    }

    /// <summary>
    /// Lab selects the slot's sprite family, J, D or F for slots 1 to 3; a quality outside 1 to 7, or
    /// no item, hides the slot.
    /// </summary>
    public static void SetEquipment(UISprite equip, BagData.Item item, int lab)
    {
        if (item)
        {
            equip.gameObject.SetActive(true);
            switch (lab)
            {
                case 1:
                    // When subtype is 2, the slot always shows the variant-5 sprite, whatever quality is.
                    if (item.dataBase.subtype == 2)
                    {
                        GHelper.setSprite(equip, "general.J5");
                    }
                    else if (item.m_ChildSuit)
                    {
                        switch (item.dataBase.quality)
                        {
                            case 1: GHelper.setSprite(equip, "general.J1"); break;
                            case 2: GHelper.setSprite(equip, "general.J2"); break;
                            case 3: GHelper.setSprite(equip, "general.J3"); break;
                            case 4: GHelper.setSprite(equip, "general.J4"); break;
                            case 5: GHelper.setSprite(equip, "general.J5"); break;
                            case 6: GHelper.setSprite(equip, "general.J6"); break;
                            case 7: GHelper.setSprite(equip, "general.J7"); break;
                            default: equip.gameObject.SetActive(false); break;
                        }
                    }
                    else
                    {
                        switch (item.dataBase.quality)
                        {
                            case 1: GHelper.setSprite(equip, "general.J1"); break;
                            case 2: GHelper.setSprite(equip, "general.J2"); break;
                            case 3: GHelper.setSprite(equip, "general.J3"); break;
                            case 4: GHelper.setSprite(equip, "general.J4"); break;
                            case 5: GHelper.setSprite(equip, "general.J5"); break;
                            case 6: GHelper.setSprite(equip, "general.J6"); break;
                            case 7: GHelper.setSprite(equip, "general.J7"); break;
                            default: equip.gameObject.SetActive(false); break;
                        }
                    }
                    break;
                case 2:
                    if (item.dataBase.subtype == 2)
                    {
                        GHelper.setSprite(equip, "general.D5");
                    }
                    else if (item.m_ChildSuit)
                    {
                        switch (item.dataBase.quality)
                        {
                            case 1: GHelper.setSprite(equip, "general.D1"); break;
                            case 2: GHelper.setSprite(equip, "general.D2"); break;
                            case 3: GHelper.setSprite(equip, "general.D3"); break;
                            case 4: GHelper.setSprite(equip, "general.D4"); break;
                            case 5: GHelper.setSprite(equip, "general.D5"); break;
                            case 6: GHelper.setSprite(equip, "general.D6"); break;
                            case 7: GHelper.setSprite(equip, "general.D7"); break;
                            default: equip.gameObject.SetActive(false); break;
                        }
                    }
                    else
                    {
                        switch (item.dataBase.quality)
                        {
                            case 1: GHelper.setSprite(equip, "general.D1"); break;
                            case 2: GHelper.setSprite(equip, "general.D2"); break;
                            case 3: GHelper.setSprite(equip, "general.D3"); break;
                            case 4: GHelper.setSprite(equip, "general.D4"); break;
                            case 5: GHelper.setSprite(equip, "general.D5"); break;
                            case 6: GHelper.setSprite(equip, "general.D6"); break;
                            case 7: GHelper.setSprite(equip, "general.D7"); break;
                            default: equip.gameObject.SetActive(false); break;
                        }
                    }
                    break;
                case 3:
                    if (item.dataBase.subtype == 2)
                    {
                        GHelper.setSprite(equip, "general.F5");
                    }
                    else if (item.m_ChildSuit)
                    {
                        switch (item.dataBase.quality)
                        {
                            case 1: GHelper.setSprite(equip, "general.F1"); break;
                            case 2: GHelper.setSprite(equip, "general.F2"); break;
                            case 3: GHelper.setSprite(equip, "general.F3"); break;
                            case 4: GHelper.setSprite(equip, "general.F4"); break;
                            case 5: GHelper.setSprite(equip, "general.F5"); break;
                            case 6: GHelper.setSprite(equip, "general.F6"); break;
                            case 7: GHelper.setSprite(equip, "general.F7"); break;
                            default: equip.gameObject.SetActive(false); break;
                        }
                    }
                    else
                    {
                        switch (item.dataBase.quality)
                        {
                            case 1: GHelper.setSprite(equip, "general.F1"); break;
                            case 2: GHelper.setSprite(equip, "general.F2"); break;
                            case 3: GHelper.setSprite(equip, "general.F3"); break;
                            case 4: GHelper.setSprite(equip, "general.F4"); break;
                            case 5: GHelper.setSprite(equip, "general.F5"); break;
                            case 6: GHelper.setSprite(equip, "general.F6"); break;
                            case 7: GHelper.setSprite(equip, "general.F7"); break;
                            default: equip.gameObject.SetActive(false); break;
                        }
                    }
                    break;
                // A slot number other than 1 to 3 also hides the slot.
                default:
                    equip.gameObject.SetActive(false);
                    break;
            }

        }
        else
        {
            equip.gameObject.SetActive(false);
        }

    }

    /// <summary>
    /// Sets the quality frame and shows only the first value stars; e.g. 3 with five star sprites
    /// shows indices 0 to 2 and hides the rest.
    /// </summary>
    public int m_StarsCount
    {
        set
        {
            m_starsCount = value;
            GHelper.setSprite(m_Quality, Formatter.ReflectLevelBoxSpr(m_starsCount, true));
            if (m_Stars == null)
            {
                // Built once, on the first set, from the children active at that moment, because
                // GetComponentsInChildren skips inactive objects by default.
                m_Stars = m_StarsContainer.GetComponentsInChildren<UISprite>();
            }
            for (int i = 0; i < m_Stars.Length; i++)
            {
                m_Stars[i].gameObject.SetActive(i < m_starsCount);
                if (i < m_starsCount)
                {
                    SetStarPosition(i);
                }
            }
        }
    }

    /// <summary>
    /// Called only for visible stars, so m_starsCount is at least 1 when the dispersed case divides
    /// by it.
    /// </summary>
    private void SetStarPosition(int position)
    {
        Vector3 pos = m_Stars[position].transform.localPosition;
        switch (m_StarsAlign)
        {
            case AlignType.gathor:
                // gathor and dispersed lay out only the visible stars; left and right use the full
                // HERO_MAX_QUALITY slots, and right fills from the far end.
                pos.x = MainToolkit.RangeValue(m_StarRange / GameDefines.HERO_MAX_QUALITY, m_starsCount, position);
                break;
            case AlignType.dispersed:
                pos.x = MainToolkit.RangeValue(m_StarRange / m_starsCount, m_starsCount, position);
                break;
            case AlignType.left:
                pos.x = MainToolkit.RangeValue(m_StarRange / GameDefines.HERO_MAX_QUALITY, GameDefines.HERO_MAX_QUALITY, position);
                break;
            case AlignType.right:
                pos.x = MainToolkit.RangeValue(m_StarRange / GameDefines.HERO_MAX_QUALITY, GameDefines.HERO_MAX_QUALITY, GameDefines.HERO_MAX_QUALITY - position - 1);
                break;
        }
        m_Stars[position].transform.localPosition = pos;
    }

    /// <summary>
    /// For a locked hero, the button reads 240256 when a compose tip exists for this hero id, and
    /// 240255 otherwise.
    /// </summary>
    void SetLockedData()
    {
        if (m_actor != null)
        {
            if (m_BtnAgent)
            {
                m_BtnAgent.Title = Strings.LookUpDictionary(TipView.TipManager.HasTip(string.Format("Hero.{0}.Compose", m_actor.mnHeroID)) ? 240256 : 240255);
            }
            GHelper.setSprite(m_HeadIcon, m_actor.mModelData.PIC_);
            GHelper.setSprite(m_Occupation, Formatter.ReflectJobIconSpr(m_actor.mjobType));
            // Gray and unknown hide types show the real name. Black and xman replace it with
            // question marks, and xman also swaps in a placeholder head.
            switch ((GameDefines.HideType)m_actor.mHeroData.type)
            {
                case GameDefines.HideType.gray:
                    m_HeroName.text = m_actor.mStrName;
                    break;
                case GameDefines.HideType.black:
                    m_HeroName.text = "?????";
                    break;
                case GameDefines.HideType.xman:
                    m_HeroName.text = "?????";
                    GHelper.setSprite(m_HeadIcon, "heroheads.xman");
                    break;
                default:
                    m_HeroName.text = m_actor.mStrName;
                    break;
            }
        }
    }

    void SwitchJobRarity(bool immediate)
    {
        // A rank of 0 forces the same order as immediate: occupation fades out and rarity fades
        // in.
        bool reflect = immediate || m_Actor.mHeroData.Rank == 0;
        StartCoroutine("SwitchJobRarityProcess", reflect);
    }

    /// <summary>
    /// Fades the first sprite to 0 and then the second to 1, one step per end of frame. Each step
    /// covers 30% of the remaining distance, e.g. 1, 0.7, 0.49. A value within 0.1 of the target
    /// snaps to it, which lets each loop end.
    /// </summary>
    IEnumerator SwitchJobRarityProcess(bool reflect)
    {
        UISprite sprite = (reflect ? m_Occupation : m_Rarity);

        while (sprite.alpha > 0)
        {
            if (Mathf.Abs(sprite.alpha) < 0.1f)
            {
                sprite.alpha = 0;
            }
            else
            {
                sprite.alpha = Mathf.Lerp(sprite.alpha, 0, 0.3f);
            }
            yield return new WaitForEndOfFrame();
        }

        sprite = (reflect ? m_Rarity : m_Occupation);

        while (sprite.alpha < 1.0f)
        {
            if (Mathf.Abs(sprite.alpha - 1.0f) < 0.1f)
            {
                sprite.alpha = 1.0f;
            }
            else
            {
                sprite.alpha = Mathf.Lerp(sprite.alpha, 1.0f, 0.3f);
            }
            yield return new WaitForEndOfFrame();
        }
    }
}
