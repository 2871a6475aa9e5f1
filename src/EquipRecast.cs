/*
 * Runs the equipment recast panel inside the upgrade window. Init wires the buttons and the bag
 * and player listeners, then loads the equipment item and fills one row per attribute with its
 * recast progress, lock toggle and cost slots. Lock clicks, bag-count changes and player-data
 * changes all recompute costs and button states through SetEquipRecastCostInfo. A recast click
 * only sets a flag. Update sends the request, with the locked attribute types, once the window's
 * grid stops springing, and hands the reply to the window's EquipRecastOver. The per-row lock
 * flags are saved per account, character and equipment key, and restored on load.
 */
using System;
using System.Collections.Generic;
using System.Text;
using UnityEngine;
using ElviTix.TableUtility;
using com.elvitix.mo.message;
using System.Linq;

public class EquipRecast : MonoBehaviour
{ 
    /// <summary>
    /// Item id of the recast stone, used both for its table row and for counting it in the bag.
    /// </summary>
    public const int EQUIP_RECAST_STONE_ID = 514;
    /// <summary>
    /// Item id of the second recast material (the "gold" slot), used the same way as the stone id.
    /// </summary>
    public const int EQUIP_RECAST_GOLD_ID = 515;

    public Transform m_RecastRoot;
    public UILabel m_RecastDescription;
    private TweenCtrl m_RecastDescTween;
    /// <summary>
    /// Index of the next string to show from m_RecastDestList; ChangeInfomation wraps it back to 0
    /// at the end of the list.
    /// </summary>
    private int m_curId;
    public Transform m_RecastUse;
    public Transform m_RecastUseGold;
    public UISprite m_EquipRecastIcon;
    public UISprite m_EquipRecastBg;
    public UISprite m_Job;
    public UISprite m_EquipPart;
    public ButtonAgent m_RecastBtn;
    public ButtonAgent m_RecastTenTimesBtn;
    public UIToggle[] m_RecastCheckmark;
    public UILabel[] m_EquipRecastContent;
    public UISlider[] m_EquipRecastSlider;
    public UILabel[] m_planLabel;
    public UISprite[] m_EquipRecastFull;
    public UILabel[] m_AddLabel;
    public Transform[] m_EquipRecastItem;
    public UILabel costOtherLabel;
    public UILabel costUseLabel;

    [NonSerialized]
    public int coinsCount;
    [NonSerialized]
    public int m_RecastTime;
    /// <summary>
    /// One flag per attribute row: 1 when the row is locked, 0 when it is not. OnLockClick fills
    /// it, and it is persisted by SetEquipRecastLock and restored by GetEquipRecastLock.
    /// </summary>
    [NonSerialized]
    public int[] m_CheckAtt;
    [NonSerialized]
    public Effect[] m_Vfx;
    [NonSerialized]
    public int[] m_AttributeValue;
    /// <summary>
    /// Allocated by SetEquipLvAdd as each row's value divided by the window's total icon count.
    /// </summary>
    [NonSerialized]
    public int[] m_AddValue;
    [NonSerialized]
    public float[] m_pg;
    [NonSerialized]
    public int m_MaxValue;
    [NonSerialized]
    public float[] m_AddProgress;
    // The attributes' values as shown before a recast; its reply counts each gain from them.
    [NonSerialized]
    public int[] mOldAddAttribute;
    // The recast state under the names the upgrade window and the recast reply use.
    public int[] mCheckMarkCount { get { return m_AttributeValue; } }
    public int[] mAddAttribute { get { return m_AddValue; } set { m_AddValue = value; } }
    public int totalCheckMarkCount { get { return m_MaxValue; } }
    public float[] totalCheckMarkEffects { get { return m_AddProgress; } set { m_AddProgress = value; } }
    public float[] finalEffect { get { return m_pg; } }
    public int mRecastMoney { get { return coinsCount; } }
    [NonSerialized]
    public int m_CurRecastTimes;

    private int m_StoneIdx;
    private int m_GoldIdx;
    private BagData.Item m_Weapon;
    private UpGradeWindow m_EquipRecastWindow;
    private float leftPos;
    private float rightPos;
    /// <summary>
    /// Set by onEquipRecat and cleared by Update once the request has been sent, so each confirmed
    /// click sends one request.
    /// </summary>
    private bool m_SeverFinish;
    /// <summary>
    /// Seconds left until the description tween plays again, counted down in real time.
    /// </summary>
    private float m_TimeCounter = 5f;
    public float m_RecastDescTween_change_time = 5f;
    private List<string> m_RecastDestList = new List<string>();

    /// <summary>
    /// Must run before the panel is used, since every later method reads m_EquipRecastWindow. Both
    /// buttons share one handler, which tells them apart by the sender. The two subscriptions added
    /// here are removed in OnDestroy.
    /// </summary>
    public void Init()
    {
        m_EquipRecastWindow = WindowManager.GetInstance().findWindow("UpGradeWindow") as UpGradeWindow;
        this.m_RecastBtn.onClick = RecastBtn_Click;
        this.m_RecastTenTimesBtn.onClick = RecastBtn_Click;
        BagData.GetInstance().onItemCountChanged.Add(onItemCountChanged);
        PlayerManager.GetInstance().onDataChange.Add(onPlayerDataChange);
        InitEquipRecastInfo();
    }
	

    private void Update()
    {
        // RealTime.deltaTime is used, so the countdown goes on even when the game time scale is
        // changed.
        m_TimeCounter -= RealTime.deltaTime;
        if (m_TimeCounter <= 0f)
        {
            if (m_RecastDescTween == null)
            {
                this.m_RecastDescTween = m_RecastDescription.gameObject.GetComponent<TweenCtrl>();
            }
            // Plays the description tween forward each time the counter runs out (every 5 seconds
            // by default). InitEquipRecastInfo zeroes the counter, so the first play happens on
            // the first frame.
            m_RecastDescTween.PlayForward();
            m_TimeCounter = m_RecastDescTween_change_time;
        }

        // The request waits until the grid has stopped springing, which onEquipRecat may have
        // started.
        if (m_SeverFinish && !m_EquipRecastWindow.mGrid.isSpringing)
        {
            PacketDistributed req = PacketDistributed.CreatePacket(MessageID.CSEquipRecast);

            CSEquipRecast csEquipRecast = req as CSEquipRecast;
            // The equipment key is kept as a string on the attribute and parsed to the long the
            // packet needs. A non-numeric key would throw here.
            csEquipRecast.equipmentKey = long.Parse(m_Weapon.m_attribute.__KEY);
            csEquipRecast.recastType = m_CurRecastTimes;
            int idx = 0;
            // Attributes are paired with the toggles by position in the value group, which is the
            // same order ShowEquipRecastInfo used to fill the rows. A checked row sends its
            // attribute type as a locked slot.
            foreach (BagData.EquipAttributeValue att in m_Weapon.m_attribute.m_valueGroup.Values)
            {
                if (m_RecastCheckmark[idx].isChecked)
                {
                    csEquipRecast.AddLockSlot((int)att.m_Type);
                }
                idx++;
            }


            // Saves the lock flags as they stand when the recast is sent, so a reload shows the
            // same locks.
            SetEquipRecastLock();


            MainToolkit.GetInstance().Request(req, MessageID.SCEquipRecast, new MainToolkit.RecieveNetMsgBrodcast(m_EquipRecastWindow.EquipRecastOver));


            m_SeverFinish = false;
        }

    }

    private void OnDestroy()
    {
        BagData.GetInstance().onItemCountChanged.Remove(onItemCountChanged);
        PlayerManager.GetInstance().onDataChange.Remove(onPlayerDataChange);
    }

    /// <summary>
    /// Prepares the panel for the equipment stored under "EQUIPINFO". Every later call works on
    /// m_Weapon, so it must be loaded here before ShowEquipRecastInfo.
    /// </summary>
    private void InitEquipRecastInfo()
    {
        m_RecastDescription.gameObject.SetActive(false);
        // A zero counter makes Update play the description tween on the next frame.
        m_TimeCounter = 0;
        m_RecastDescription.text = string.Empty;
        m_RecastDestList.Add(TableManager.GetInstance().GetData<Dictionary>(120573).m_Desc);
        m_RecastDestList.Add(TableManager.GetInstance().GetData<Dictionary>(120574).m_Desc);
	
		if(m_RecastDescTween == null)
        {
			this.m_RecastDescTween = m_RecastDescription.gameObject.GetComponent<TweenCtrl>();
		}
		
        // The window's coin-use widget is cloned into this panel only once; the child-count check
        // stops repeated calls from adding copies. The window's own widget is then hidden.
        if (m_RecastUseGold.GetChildCount() == 0)
        {
            GameObject _go = Instantiate(m_EquipRecastWindow.m_TxtUseGold.gameObject) as GameObject;
            _go.transform.parent = m_RecastUseGold;
            m_RecastUseGold.GetChild(0).localPosition = Vector3.zero;
            m_RecastUseGold.GetChild(0).localScale = Vector3.one;
            m_RecastUseGold.GetChild(0).gameObject.SetActive(true);
        }
        m_EquipRecastWindow.m_TxtUseGold.gameObject.SetActive(false);

        if (m_RecastUse.GetChildCount() == 0)
        {
            GameObject _go = Instantiate(m_EquipRecastWindow.m_Use.gameObject) as GameObject;
            _go.transform.parent = m_RecastUse;
            m_RecastUse.GetChild(0).localPosition = Vector3.zero;
            m_RecastUse.GetChild(0).localScale = Vector3.one;
            m_RecastUse.GetChild(0).gameObject.SetActive(true);
        }
        m_EquipRecastWindow.m_Use.gameObject.SetActive(false);

        m_EquipRecastWindow.m_TxtTitle.text = Strings.LookUpDictionary(120571, new string[0]);
        m_Weapon = DataManager.GetInstance().m_datas.GetValue<BagData.Item>("EQUIPINFO");
        UIParamsPool.GetInstance().Declare("enchant_quality", m_Weapon.m_attribute.Enchantquality);
        m_EquipRecastIcon.transform.parent.gameObject.SetActive(false);
        m_EquipRecastIcon.gameObject.SetActive(true);
        m_EquipRecastBg.gameObject.SetActive(true); 
        // m_job[0] picks the job icon and is also passed to IsImportanceAttr; m_job[1] goes to the
        // equipment-part sprite.
        GHelper.setSprite(m_Job, Formatter.ReflectJobIconSpr((JobType)this.m_Weapon.m_attribute.Condition.m_job[0]));
        HeroListItem.SetEquipment(m_EquipPart, this.m_Weapon, this.m_Weapon.m_attribute.Condition.m_job[1]);
        // Both objects were activated just above, so the icon and frame sprites are set here.
        if (m_EquipRecastBg.gameObject.activeSelf && m_EquipRecastIcon.gameObject.activeSelf)
        {
            GHelper.setSprite(m_EquipRecastIcon, this.m_Weapon.now.Avatar);
            GHelper.setSprite(m_EquipRecastBg, Formatter.ReflectItemBoxSpr(this.m_Weapon));
        }
        ShowEquipRecastInfo(m_Weapon);
    }


    /// <summary>
    /// Rebuilds every attribute row from m_Weapon; the item argument is not read. If the equipment
    /// has no recast cost row, nothing is rebuilt and the rows keep their old content.
    /// </summary>
    public void ShowEquipRecastInfo(BagData.Item item)
    {
        EquipmentRecastCost equipRecastCost = TableManager.GetInstance().GetData<EquipmentRecastCost>(m_Weapon.now.equipRecast);
        if (equipRecastCost == null)
            return;
        string[] _attStr = new string[m_EquipRecastContent.Length];
        int idx = 0;
        int[] _valueStr = new int[m_EquipRecastContent.Length];
        m_AttributeValue = new int[m_EquipRecastContent.Length];
        mOldAddAttribute = new int[m_EquipRecastContent.Length];
        m_CheckAtt = new int[m_EquipRecastContent.Length];
        m_Vfx = new Effect[m_EquipRecastContent.Length];
        // Runs after m_CheckAtt is reallocated, so saved locks land in a fresh array. Rows without
        // a saved value stay 0 (unlocked).
        GetEquipRecastLock();
        foreach (BagData.EquipAttributeValue att in m_Weapon.m_attribute.m_valueGroup.Values)
        {
            // Attributes flagged as important for the equipment's first job get the white label
            // color; the others get the box-text color.
            if (IsImportanceAttr((int)att.m_Type, m_Weapon.m_attribute.Condition.m_job[0]))
            {
                _attStr[idx] = string.Format(GameDefines.COLORWHITE + "{0}:[-]" + GameDefines.ITEM_MINUS + "+{1}", Strings.LookUpDictionary((int)att.m_Type, new string[0]), Formatter.FormatAttValue(att.m_Type, (float)att.m_value));
            }
            else
            {
                _attStr[idx] = string.Format(GameDefines.COLORBOXTEXT + "{0}:[-]" + GameDefines.ITEM_MINUS + "+{1}", Strings.LookUpDictionary((int)att.m_Type, new string[0]), Formatter.FormatAttValue(att.m_Type, (float)att.m_value));
            }
            _valueStr[idx] = (int)att.m_RecastTimes;
            mOldAddAttribute[idx] = (int)att.m_value;
            idx++;
        }
        m_RecastTime = 0;
        // Only the first AttributeNumber rows are shown; the rest are hidden and unchecked.
        for (int i = 0; i < m_EquipRecastContent.Length; i++)
        {
            if (i >= 0 && i < equipRecastCost.AttributeNumber)
            {
                m_EquipRecastContent[i].gameObject.SetActive(true);
                m_RecastCheckmark[i].gameObject.SetActive(true);
                m_EquipRecastSlider[i].gameObject.SetActive(true);
                m_planLabel[i].gameObject.SetActive(true);
                m_AddLabel[i].gameObject.SetActive(false);
                m_EquipRecastContent[i].text = _attStr[i] != null ? _attStr[i] : string.Empty;
                ((UISprite)m_EquipRecastSlider[i].foregroundWidget).spriteName = AttSliderColor(m_Weapon.now.equipRank);
                // The slider shows recast count over the maximum. For example, 3 recasts with
                // MaxRecovery 10 gives 0.3.
                m_EquipRecastSlider[i].value = _valueStr[i] / (float)equipRecastCost.MaxRecovery;
                m_MaxValue = equipRecastCost.MaxRecovery;
                m_AttributeValue[i] = _valueStr[i];
                // A row counts as full only when its count equals MaxRecovery exactly. At the rank
                // given by constant 349 the full marker stays hidden and dictionary text 240526 is
                // shown instead of 120576.
                if (_valueStr[i] == equipRecastCost.MaxRecovery)
                {
                    if (m_Weapon.now.equipRank == MainToolkit.ConstInteger(349))
                    {
                        m_EquipRecastFull[i].gameObject.SetActive(false);
                        m_planLabel[i].text = Strings.LookUpDictionary(240526, new string[0]);
                    }
                    else
                    {
                        m_EquipRecastFull[i].gameObject.SetActive(true);
                        m_planLabel[i].text = string.Empty;
                        m_planLabel[i].text = Strings.LookUpDictionary(120576, new string[0]);
                    }
                }
                else
                {
                    m_EquipRecastFull[i].gameObject.SetActive(false);
                    m_planLabel[i].text = string.Empty;
                }
				
                // Restored locks re-check their toggles, and m_RecastTime counts them because each
                // lock raises the gold cost.
                if (m_CheckAtt[i] == 1)
                {
                    m_RecastCheckmark[i].isChecked = true;
                    m_RecastTime++;
                }
                else
                {
                    m_RecastCheckmark[i].isChecked = false;
                }
                UIEventListener.Get(m_RecastCheckmark[i].gameObject).onClick = OnLockClick;
            }
            else
            {
                m_EquipRecastContent[i].gameObject.SetActive(false);
                m_RecastCheckmark[i].isChecked = false;
                m_RecastCheckmark[i].gameObject.SetActive(false);
                m_EquipRecastSlider[i].gameObject.SetActive(false);
                m_planLabel[i].gameObject.SetActive(false);

            }
        }
        SetEquipRecastCostInfo(m_Weapon, m_RecastTime);
    }


    /// <summary>
    /// Fills the stone slot (0) and, when needed, the gold slot (1), records per-slot split values
    /// on the window, sets the coin label and enables the 1x and 10x buttons. It is rerun whenever
    /// locks, bag counts or player data change.
    /// </summary>
    public void SetEquipRecastCostInfo(BagData.Item item, int recastTime)
    {
        costOtherLabel.gameObject.SetActive(false);
        costUseLabel.gameObject.SetActive(false);

        EquipmentRecastCost equipRecastCost = TableManager.GetInstance().GetData<EquipmentRecastCost>(item.now.equipRecast);
        ItemBase itemBase = TableManager.GetInstance().GetData<ItemBase>(EQUIP_RECAST_STONE_ID);
        ItemBase itemBaseG = TableManager.GetInstance().GetData<ItemBase>(EQUIP_RECAST_GOLD_ID);

        UISprite icon = null;
        UISprite bg = null;
        UILabel count = null;

		// The shared item widget is cloned into a slot only when the slot is empty, so repeated
		// refreshes reuse it.
		if(m_EquipRecastItem[0].GetChildCount() == 0)
        {
			CloneItem(m_EquipRecastItem[0]);
		}

        m_EquipRecastWindow.GetItemUseComponents(
            m_EquipRecastItem[0].GetChild(0),
            out icon,
            out bg,
            out count
            );

        GHelper.setSprite(icon, itemBase.m_Icon);
        GHelper.setSprite(bg, Formatter.ReflectItemBaseBoxSpr(itemBase));
        icon.transform.parent.Find("m_FragIcon").gameObject.SetActive(false);

        count.text = string.Format(
            Formatter.ConsumeFormat(BagData.GetInstance().CountItem(EQUIP_RECAST_STONE_ID), equipRecastCost.m_recastStone),
            BagData.GetInstance().CountItem(EQUIP_RECAST_STONE_ID),
            equipRecastCost.m_recastStone
        );

        // The window receives the owned count capped at IconCount, the need divided by that cap,
        // and the owned count minus the remainder. For example, owning 7 with IconCount 5 and need
        // 12 gives 5, 2, and 7 − 2 = 5. A cap of 0 writes 0 to both, which avoids dividing by
        // zero.
        m_EquipRecastWindow.m_iconCount[0] = Mathf.Min(BagData.GetInstance().CountItem(EQUIP_RECAST_STONE_ID), m_EquipRecastWindow.IconCount);
        m_EquipRecastWindow.m_constBagItem[0] = m_EquipRecastWindow.m_iconCount[0] != 0 ? equipRecastCost.m_recastStone / m_EquipRecastWindow.m_iconCount[0] : 0;
        m_EquipRecastWindow.m_remainderBagItem[0] = m_EquipRecastWindow.m_iconCount[0] != 0 ? BagData.GetInstance().CountItem(EQUIP_RECAST_STONE_ID) - equipRecastCost.m_recastStone % m_EquipRecastWindow.m_iconCount[0] : 0;
        m_EquipRecastWindow.m_localCount[0] = equipRecastCost.m_recastStone;

        // The gold cost is m_Gold plus locks times m_goldGrow; for example, 2 + 2 × 3 = 8. The
        // slot is shown only when the base cost or the lock growth is positive.
        if (equipRecastCost.m_Gold > 0 || recastTime * equipRecastCost.m_goldGrow > 0)
        {
			m_EquipRecastItem[1].gameObject.SetActive(true);

			if(m_EquipRecastItem[1].GetChildCount() == 0)
            {
				CloneItem(m_EquipRecastItem[1]);
			}

            m_EquipRecastWindow.GetItemUseComponents(
                m_EquipRecastItem[1].GetChild(0),
                out icon,
                out bg,
                out count
                );

            GHelper.setSprite(icon, itemBaseG.m_Icon);
            GHelper.setSprite(bg, Formatter.ReflectItemBaseBoxSpr(itemBaseG));
            icon.transform.parent.Find("m_FragIcon").gameObject.SetActive(false);

            count.text = string.Format(
                Formatter.ConsumeFormat(BagData.GetInstance().CountItem(EQUIP_RECAST_GOLD_ID), equipRecastCost.m_Gold + recastTime * equipRecastCost.m_goldGrow),
                BagData.GetInstance().CountItem(EQUIP_RECAST_GOLD_ID),
                equipRecastCost.m_Gold + recastTime * equipRecastCost.m_goldGrow
            );

            m_EquipRecastWindow.m_iconCount[1] = Mathf.Min(BagData.GetInstance().CountItem(EQUIP_RECAST_GOLD_ID), m_EquipRecastWindow.IconCount);
            m_EquipRecastWindow.m_constBagItem[1] = m_EquipRecastWindow.m_iconCount[1] != 0 ? (equipRecastCost.m_Gold + recastTime * equipRecastCost.m_goldGrow) / m_EquipRecastWindow.m_iconCount[1] : 0;
            m_EquipRecastWindow.m_remainderBagItem[1] = m_EquipRecastWindow.m_iconCount[1] != 0 ? BagData.GetInstance().CountItem(EQUIP_RECAST_GOLD_ID) - (equipRecastCost.m_Gold + recastTime * equipRecastCost.m_goldGrow) % m_EquipRecastWindow.m_iconCount[1] : 0;
            m_EquipRecastWindow.m_localCount[1] = equipRecastCost.m_Gold + recastTime * equipRecastCost.m_goldGrow;
        }
        else
        {
			m_EquipRecastItem[1].gameObject.SetActive(false);
        }


        // Slots from index 2 onward are never used by the recast and are kept hidden.
        for (int i = 2; i < m_EquipRecastItem.Length; i++)
        {
            m_EquipRecastItem[i].gameObject.SetActive(false);
        }

        CenterChildren comItem = m_EquipRecastItem[0].transform.parent.GetComponent<CenterChildren>();
        if (comItem)
        {
            comItem.reCenter();
        }

        // The coin cost does not depend on locks; it is stored for the mRecastMoney property and
        // passed on to the window.
        coinsCount = equipRecastCost.m_coins;
        m_EquipRecastWindow.SetCoinsConsume(equipRecastCost.m_coins);

        UILabel coinsCountLabel = m_RecastUseGold.GetChild(0).GetComponent<UILabel>();
        coinsCountLabel.text = string.Format(Formatter.ConsumeFormat((int)PlayerManager.GetInstance().m_Coins, coinsCount), PlayerManager.GetInstance().m_Coins, coinsCount);

        // A button is enabled only when a recast of that size is affordable at the current lock
        // count.
        m_RecastBtn.isEnabled = CheckEquipRecast(m_Weapon, 1, recastTime);

        m_RecastTenTimesBtn.isEnabled = CheckEquipRecast(m_Weapon, 10, recastTime);
    }

    /// <summary>
    /// Recounts locks from every toggle rather than flipping one flag, so m_CheckAtt and
    /// m_RecastTime always match the toggles as they stand when the handler runs.
    /// </summary>
    void OnLockClick(GameObject go)
    {
        m_RecastTime = 0;
        for (int i = 0; i < m_RecastCheckmark.Length; i++)
        {
            if (m_RecastCheckmark[i].isChecked)
            {
                if (m_RecastCheckmark[i].gameObject == go)
                {
                    // Effect 1235 plays only on the row that was clicked, and only when that row
                    // is now checked.
                    m_Vfx[i] = EffectManager.GetInstance().play(1235, null, m_EquipRecastContent[i].gameObject, null);
                }
                m_RecastTime++;
                m_CheckAtt[i] = 1;
            }
            else
            {
                m_CheckAtt[i] = 0;
            }
        }
        // The refresh is needed because the gold cost grows with each lock.
        SetEquipRecastCostInfo(m_Weapon, m_RecastTime);
    }



    /// <summary>
    /// Returns whether Recast recasts can be paid for with recastTime locks. It also resets the
    /// window's s_lastBtnResult to 0 on every call.
    /// </summary>
    public static bool CheckEquipRecast(BagData.Item item, int Recast, int recastTime)
    {
        UpGradeWindow.s_lastBtnResult = 0;
        EquipmentRecastCost equipRecastCost = TableManager.GetInstance().GetData<EquipmentRecastCost>(item.now.equipRecast);
        if (equipRecastCost == null)
        {
            LogManager.GetInstance().LogError("装备洗练配表没有该ID:" + item.now.ID);
            return false;
        }

        // Every cost is multiplied by the number of recasts; for example, a 10x recast with
        // m_coins 100 needs 1000 coins. The check also fails when every attribute is full and
        // every attribute is locked.
        if ((int)PlayerManager.GetInstance().m_Coins < Recast * equipRecastCost.m_coins || BagData.GetInstance().CountItem(EQUIP_RECAST_STONE_ID) < Recast * equipRecastCost.m_recastStone ||
            BagData.GetInstance().CountItem(EQUIP_RECAST_GOLD_ID) < Recast * (equipRecastCost.m_Gold + recastTime * equipRecastCost.m_goldGrow) || (CheckAttrIsFull(item) && recastTime == equipRecastCost.AttributeNumber))
            return false;

        return true;
    }


    /// <summary>
    /// The sender decides the size: the single button gives 1, any other sender gives 10.
    /// </summary>
    void RecastBtn_Click(GameObject go)
    {
        if (go == m_RecastBtn.gameObject)
        {
            m_CurRecastTimes = 1;
        }
        else 
        {
            m_CurRecastTimes = 10;
        }
        // When every attribute is already full, message 210 is shown and the recast only continues
        // through its callback.
        if (CheckAttrIsFull(m_Weapon))
        {
            MsgCenter.ShowMessage(210, onEquipRecat11);
            return;
        }
        onEquipRecat(m_CurRecastTimes);
    }

    /// <summary>
    /// Continues the recast only for results 1 and 3; the return value is always true.
    /// </summary>
    public bool onEquipRecat11(int result)
    {
        if (result == 3 || result == 1)
        {
            onEquipRecat(m_CurRecastTimes);
        }
        return true;
    }

    /// <summary>
    /// Starts a recast by arming m_SeverFinish; the request itself is sent later by Update.
    /// </summary>
    public void onEquipRecat(int times)
    {
        // The allowed scroll band runs from (maxPerLine − 2.5) cells up to maxPerLine cells. For
        // example, maxPerLine 4 with 100-unit cells gives 150 to 400. Outside that band the grid
        // springs item maxPerLine into view.
        leftPos = m_EquipRecastWindow.mGrid.maxPerLine * m_EquipRecastWindow.mGrid.cellSize.y;
        rightPos = (m_EquipRecastWindow.mGrid.maxPerLine - 2.5f) * m_EquipRecastWindow.mGrid.cellSize.y;
        Vector3 localPos = m_EquipRecastWindow.mGrid.transform.parent.localPosition;
        if (localPos.y > leftPos || m_EquipRecastWindow.mGrid.transform.parent.localPosition.y < rightPos)
        {
            m_EquipRecastWindow.mGrid.SpringItemToVisible(m_EquipRecastWindow.mGrid.maxPerLine, 10f);
        }
        m_EquipRecastWindow.mGrid.scrollView.springPanel.enabled = false;
        m_SeverFinish = true;
	}

	/// <summary>
	/// valueStr must have at least as many entries as there are attribute rows. For example, icon
	/// counts 5 and 3 give a sum of 8, so a value of 4 becomes 0.5. A zero sum gives 0 for every
	/// row.
	/// </summary>
	public void SetEquipLvAdd(int[] valueStr)
    {
        int sum = 0;
        for (int i = 0; i < m_EquipRecastWindow.m_iconCount.Length; i++)
        {
            sum = sum + m_EquipRecastWindow.m_iconCount[i];
        }
        m_pg = new float[m_EquipRecastContent.Length];
        for (int i = 0; i < m_EquipRecastContent.Length; i++)
        {
            m_pg[i] = sum != 0 ? valueStr[i] / (float)sum : 0;
        }
    }

    /// <summary>
    /// Shows the current description, then advances the index and wraps it, so the two dictionary
    /// texts alternate.
    /// </summary>
    public void ChangeInfomation(TweenCtrl.Tweener tween)
    {
        m_RecastDescription.text = m_RecastDestList[m_curId++];
        if (m_curId >= m_RecastDestList.Count)
        {
            m_curId = 0;
        }
    }


    /// <summary>
    /// Returns true only when each of the first AttributeNumber attributes has reached MaxRecovery
    /// exactly. A missing cost row gives false, and AttributeNumber 0 gives true.
    /// </summary>
    public static bool CheckAttrIsFull(BagData.Item item)
    {
        EquipmentRecastCost equipRecastCost = TableManager.GetInstance().GetData<EquipmentRecastCost>(item.now.equipRecast);
        if (equipRecastCost == null)
        {
            return false;
        }
        // Attributes missing from the value group leave 0 in the array, so they count as full only
        // when MaxRecovery is 0.
        int[] _valueStr = new int[equipRecastCost.AttributeNumber];
        int index = 0;
        foreach (BagData.EquipAttributeValue att in item.m_attribute.m_valueGroup.Values)
        {
            _valueStr[index] = (int)att.m_RecastTimes;
            index++;
        }
		
        int count = 0;
        for (int i = 0; i < equipRecastCost.AttributeNumber; i++)
        {
            if (_valueStr[i] == equipRecastCost.MaxRecovery)
            {
                count++;
            }
        }

        if (equipRecastCost.AttributeNumber == count)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Expects parent to be empty, since child 0 is taken to be the new clone; both callers check
    /// this first.
    /// </summary>
    void CloneItem(Transform parent)
    {
        GameObject go = Instantiate(m_EquipRecastWindow.m_SharedRoot.gameObject) as GameObject;
        go.transform.parent = parent;

        parent.GetChild(0).localScale = Vector3.one;
        parent.GetChild(0).localPosition = Vector3.zero;
        parent.GetChild(0).gameObject.SetActive(true);

        UIEventListener.Get(parent.GetChild(0).gameObject).onClick = OnStuffClick;
    }

    /// <summary>
    /// Works out the material from the slot that holds the clicked widget, and opens its source
    /// path for the stone or gold. Clicks in any other slot do nothing.
    /// </summary>
    void OnStuffClick(GameObject go)
    {
        ItemBase itemBase = null;
        if (go.transform.parent == m_EquipRecastItem[0])
        {
            itemBase = TableManager.GetInstance().GetData<ItemBase>(EQUIP_RECAST_STONE_ID);
            ItemPathWindow.ShowPath(new ItemPathWindow.SrcInfo(new BagData.Item(itemBase.m_id), m_StoneIdx), WindowActor.JumpType.forward);
        }
        else if (go.transform.parent == m_EquipRecastItem[1])
        {
            itemBase = TableManager.GetInstance().GetData<ItemBase>(EQUIP_RECAST_GOLD_ID);
            ItemPathWindow.ShowPath(new ItemPathWindow.SrcInfo(new BagData.Item(itemBase.m_id), m_GoldIdx), WindowActor.JumpType.forward);
        }
    }

    /// <summary>
    /// Only changes to the stone or gold count trigger a refresh, and none happens while the window
    /// is still initiating.
    /// </summary>
    void onItemCountChanged(int id, int count)
    {
        int itemChangedId = -1;
        if (id == EQUIP_RECAST_STONE_ID || id == EQUIP_RECAST_GOLD_ID)
        {
            itemChangedId = id;
        }
        if (itemChangedId == -1)
        {
            return;
        }

        if (m_EquipRecastWindow.Initiating)
        {
            return;
        }

        SetEquipRecastCostInfo(m_Weapon, m_RecastTime);
    }

    /// <summary>
    /// Only data-change code 1002 refreshes the costs, which also redraws the coin label from
    /// PlayerManager.
    /// </summary>
    void onPlayerDataChange(int param, object data = null)
    {
        if (param == 1002)
        {
            if (m_EquipRecastWindow.Initiating)
            {
                return;
            }

            SetEquipRecastCostInfo(m_Weapon, m_RecastTime);
        }
    }

    /// <summary>
    /// Static check for whether an item can be recast at all: the feature flag 2048 must be held,
    /// the item needs rank above 1, tag 1 and an affix model, and at least one attribute must be
    /// below MaxRecovery.
    /// </summary>
    public static bool CheckAnyEquipRecast(BagData.Item item, bool checkCount=true)
    {
        if (PlayerManager.GetInstance().HasAnyFunc(2048u) == false)
        {
            return false;
        }
        if(item.now.equipRank <= 1 || item.now.tag != 1 || item.mEquipAttribute.affixModel == null)
        {
            return false;
        }
        //装备洗练
        EquipmentRecastCost equipRecastCost = TableManager.GetInstance().GetData<EquipmentRecastCost>(item.now.equipRecast);
        if (equipRecastCost == null)
        {
            LogManager.GetInstance().LogError("装备洗练配表没有该ID:" + item.now.ID);
            return false;
        }

		// With checkCount set, the item must also be affordable for one recast with no locks, so
		// m_goldGrow is not counted.
		if(checkCount)
        {
			if ((int)PlayerManager.GetInstance().m_Coins < equipRecastCost.m_coins || BagData.GetInstance().CountItem(EQUIP_RECAST_STONE_ID) < equipRecastCost.m_recastStone ||
				BagData.GetInstance().CountItem(EQUIP_RECAST_GOLD_ID) < equipRecastCost.m_Gold)
            {
				return false;
			}
		}
		
        // An item with no attributes returns false.
        foreach (BagData.EquipAttributeValue att in item.m_attribute.m_valueGroup.Values)
        {
            if ((int)att.m_RecastTimes < equipRecastCost.MaxRecovery)
            {
                return true;
            }
        }
        return false;
    }

    public void SetEquipRecastLock()
    {
        // The key joins account name, character id and equipment key, so each piece of equipment
        // keeps its own locks per character.
        string lockKey = string.Format("{0}.{1}.{2}.EquipRecastKey", PlayerManager.GetInstance().m_AccountName, PlayerManager.GetInstance().m_CurrentPlayerUID, m_Weapon.m_attribute.__KEY);
        string lockStr = MainToolkit.ArrayToString<int>(m_CheckAtt, ',');
        RecordManager.GetInstance().m_PrivateRecord.SetString(lockKey, lockStr);
    }

    public void GetEquipRecastLock()
    {
        string lockKey = string.Format("{0}.{1}.{2}.EquipRecastKey", PlayerManager.GetInstance().m_AccountName, PlayerManager.GetInstance().m_CurrentPlayerUID, m_Weapon.m_attribute.__KEY);
        string lockStr = RecordManager.GetInstance().m_PrivateRecord.GetString(lockKey, string.Empty);

        if (string.IsNullOrEmpty(lockStr) == false)
        {
            string[] _checkStr = lockStr.Split(',');
	        for (int i = 0; i < _checkStr.Length; i++)
            {
                int _checkValue;
                // Entries that fail to parse leave that row's flag unchanged.
                if (int.TryParse(_checkStr[i], out _checkValue))
                {
                    m_CheckAtt[i] = _checkValue;
                }
            }
        }
    }

    /// <summary>
    /// Job 0 returns false without a table lookup. Jobs 1 to 4 check the affix row's Strength,
    /// Agility, Intellect or Recovery flag for the value 1, and any other job returns false.
    /// </summary>
    public bool IsImportanceAttr(int attType, int job)
    {
        if (job == 0)
            return false;
        AffixProperty useAT = TableManager.GetInstance().GetData<AffixProperty>(attType);

        if (job == 1)
        {
            if (useAT.m_Strength == 1)
            {
                return true;
            }
        }
        else if (job == 2)
        {
            if (useAT.m_Agility == 1)
            {
                return true;
            }
        }
        else if (job == 3)
        {
            if (useAT.m_Intellect == 1)
            {
                return true;
            }
        }
        else if (job == 4)
        {
            if (useAT.m_Recovery == 1)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Ranks 2 to 6 each map to a slider sprite; any other rank falls back to the same blue sprite
    /// as rank 2.
    /// </summary>
    public static string AttSliderColor(int qColor)
    {
        if (qColor == 2)
        {
            return "Slider_Blue";
        }
        else if (qColor == 3)
        {
            return "Slider_yellow";
        }
        else if (qColor == 4)
        {
            return "Slider_orange";
        }
        else if (qColor == 5)
        {
            return "Slider_Red";
        }
        else if (qColor == 6)
        {
            return "Slider_Green";
        }
        return "Slider_Blue";
    }
}
