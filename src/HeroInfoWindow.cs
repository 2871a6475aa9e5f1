/*
 * Shows a hero's name, level, head icon and grade frame, plus one EquipInfo slot per equipment
 * entry. Start reads the hero from UIStat under CUR_HERO_KEY and closes the window when none is
 * set; otherwise it builds the slots. OnDestroy removes the value under the same key from the
 * player data center.
 */
using UnityEngine;
using ElviTix;

public class HeroInfoWindow : WindowActor {

    public const string WINDOW_NAME = "HeroInfoWindow";

    [System.NonSerialized]
    public const string CUR_HERO_KEY = "CURHERO";     //为 ActorData 类型，设置 curActor 数据

    /// <summary>
    /// Must be non-null before UpdateAllEquip runs, since every header field and the slot count are
    /// read from it.
    /// </summary>
    public ActorData curActor = null;


    public UISprite HeadIconSprite;
    public UISprite HeadBoxSprite;
    public UILabel HeroNameLb;
    public UILabel HeroLvLb;
    public Transform equipTransform;

	private EquipInfo[] equipSlot=null;
    public EquipInfo mainEquipSlot;

    public override string WindowName
    {
        get
        {
            return WINDOW_NAME;
        }
    }
    protected override void Start()
    {
        base.Start();
        BagData.instance.m_NotifyCenter_Count.Add(notifyItemCountChanged);
        curActor = UIStat.instance.GetValue<ActorData>(CUR_HERO_KEY);
        if (curActor == null)
        {
            // Closing does not stop this method, so it returns here before UpdateAllEquip.
            this.CloseThisWindow(false);
            return;
        }
        UpdateAllEquip();
    }
    protected override void OnDestroy()
    {
        base.OnDestroy();
        DataManager.manager.m_DataCenter_Player.RemoveValue<ActorData>(CUR_HERO_KEY);

    }

    public void UpdateAllEquip()
    {
        if (HeroNameLb)
        {
            HeroNameLb.text = curActor.name;
        }
        if (HeroLvLb)
        {
            HeroLvLb.text = string.Format("Lv:{0}", curActor.level);
        }
        if (HeadIconSprite)
        {
            GHelper.setSprite(HeadIconSprite, curActor.mOccu.m_IconAtlas);
        }
        if (HeadBoxSprite)
        {
            GHelper.setSprite(HeadBoxSprite, Formatter.ReflectLevelBoxSpr(curActor.grade));
        }
        // The slot array is sized from the equipment count; the loop still checks each index
        // against equips.Length and for a null entry.
        MainToolkit.TryMalloc(ref equipSlot, curActor.equips.Length);

        // The scene's main slot always fills index 0 and is the template cloned for further slots,
        // so the loop never creates slot 0.
        equipSlot[0] = mainEquipSlot;
        for (int i = 0; i < equipSlot.Length; i++)
        {
            if (i < curActor.equips.Length && curActor.equips[i] != null)
            {
                EquipInfo slot = equipSlot[i];//取出数组
                if (!slot)
                {
                    GameObject copyObj = ComponentToolkit.Copy(equipSlot[0].gameObject);

                    // Clones are parented under equipTransform so the UITable below lays them out
                    // with the main slot.
                    copyObj.transform.parent = equipTransform;
                    slot = copyObj.GetComponent<EquipInfo>();//赋值给数组
                    equipSlot[i] = slot;
                }
                slot.SetEquipInfo(curActor.equips[i]);
                slot.gameObject.SetActive(true);
            }
            else if (equipSlot[i])
            {
                equipSlot[i].gameObject.SetActive(false);
            }
        }

        UITable table = equipTransform.transform.GetComponent<UITable>();
        if (table)
        {
            // Makes the table lay out again after slots were shown or hidden.
            table.repositionNow = true;
        }
    }

    void notifyItemCountChanged(int id, int count)
    {
    }
}
