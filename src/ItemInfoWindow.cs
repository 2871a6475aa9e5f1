/*
 * Shows a popup describing a reward or bag entry held in a SettlementData.ItemInfo. The entry
 * comes either from a property set before Start or from the window's open data. setData picks one
 * of three layouts by itemKind: equipment with attribute, gem and quote sections, a plain item
 * looked up in the ItemBase table, or a hero looked up in HeroBase. The window tweens forward on
 * Start, and a click plays the tween backward and closes the window when it finishes.
 */
using UnityEngine;
using ElviTix;
using ElviTix.TableUtility;
using com.elvitix.mo.message;


public class ItemInfoWindow : Window
{

    public GameObject equipInfo;

    //道具
    public UILabel tip;      //名称
    public UILabel single; // 单一属性

//装备
    public UILabel equipName; //名称
    public UILabel equipSingleAttName;
    public UILabel equipSingleAttValue;

    public UILabel equipAttName1;
    public UILabel equipAttValue1;
    public ButtonAgent descBtn;
    public ButtonAgent gemBtn;
    public UILabel gem;         //镶嵌名称
    public UILabel callofgem;   //召唤名称
    public UILabel desc;        //描述
    public UILabel quotation;  //名言
    public UISprite boxSprite;  //装备盒子
    public UISprite qualitySprite; //装备品质
    public UISprite iconSprite; //装备图标

    private TweenCtrl m_tween;
    SettlementData.ItemInfo m_ItemInfo;
    /// <summary>
    /// ii, m_itemInfo and itemInfo are three names for the same m_ItemInfo field.
    /// </summary>
    public SettlementData.ItemInfo ii { get { return m_ItemInfo; } set { m_ItemInfo = value; } }
    public SettlementData.ItemInfo m_itemInfo { get { return m_ItemInfo; } set { m_ItemInfo = value; } }

    /// <summary>
    /// Four labels match the four attribute lines setData fills or blanks.
    /// </summary>
    [SerializeField]
    public UILabel[] attLabel = new UILabel[4];

    /// <summary>
    /// Start and end points of the position tween in hide.
    /// </summary>
    Vector3 destpos = Vector3.zero;
    Vector3 srcpos = Vector3.zero;

    protected override void Start()
    {
        updateView();

        // 获取tween控制器
        m_tween = GetComponent<TweenCtrl>();

        // 初始座位未动画结束座位
        Vector3 position = transform.localPosition;
        // The window starts at z -1000 before the forward tween plays.
        position.z = -1000;	// 初始z坐标
        transform.localPosition = position;
        m_tween.Play(TweenCtrl.PlayMode.forward);
    }

    public void hide()
    {
        // The scale tween shrinks to 0.01 and its notify hides the window; the second tween moves
        // from srcpos to destpos.
        ACManager.instance.PlayForward("stack_alpha_x", 0.1f, gameObject, transform.localScale, new Vector3(0.01f, 0.01f, 0.01f), 2, tweenNotify);
        ACManager.instance.PlayForward("stack_alpha_x", 0.1f, gameObject, srcpos, destpos, 1, null);
    }

    private void tweenNotify(bool first)
    {
        showWindow(false);
    }

    private void OnClick()
    {
        // Clicks during a running tween are ignored, so a close cannot restart an animation
        // already in progress.
        if (m_tween.m_beginTween)  return;
        m_tween.onTweenOver2 = onTweenOver;
        m_tween.Play(TweenCtrl.PlayMode.forback);
    }

    private void onTweenOver(TweenCtrl.PlayMode pm, bool first) // 关闭动画结束
    {
        closeWindow();
    }

//数据初始化
    public SettlementData.ItemInfo itemInfo
    {
        get { return m_ItemInfo; }
        set { m_ItemInfo = value; }
    }

    // The data the window was opened with.
    object m_params { get { return mData; } }

    private void setData()
    {
        // An info assigned before Start takes priority, and the open data is only read when none
        // was set.
        if (m_ItemInfo == null)
        {
            m_ItemInfo = m_params as SettlementData.ItemInfo;
        }

        // itemKind 1 is equipment, 0 an item and 2 a hero; any other value leaves the labels as
        // they were.
        if (m_ItemInfo.itemKind == 1)//装备
        {
            equipInfo.SetActive(true);
            tip.gameObject.SetActive(false);
            EquipmentInfo equipment_info = m_ItemInfo.item as EquipmentInfo;
            BagData.Item info = BagData.Item.NewObject(equipment_info);
            ItemBase item_base = info.item_base;
            
            // The "enchant_quality" parameter is declared in UIParamsPool ahead of the dictionary
            // lookups that follow.
            UIParamsPool.Instance.Declare("enchant_quality", info.equip_attribute.quality);
            equipName.text = (info.item_name + Strings.DefaultComplateStr(Strings.LookUpDictionary(240242)));
            BagData.EquipAttribute equipAttribute = info.equip_attribute;
            AffixModel option = equipAttribute.affix_model;
    //单一属性    
            equipSingleAttName.text = Strings.LookUpDictionary(option.single_att);
            // option.single_att serves both as the dictionary key for the name and as the key into
            // atts for the value; random1 is used the same way below.
            equipSingleAttValue.text = (Formatter.FormatAttValueWithColor(info.equip_attribute.atts[option.single_att].att_type, info.equip_attribute.atts[option.single_att].att_value, 1)); 

            equipAttName1.text = Strings.LookUpDictionary(option.random1);
            equipAttValue1.text = Formatter.FormatAttValueWithColor(info.equip_attribute.atts[option.random1].att_type, info.equip_attribute.atts[option.random1].att_value, 1);
            
            GHelper.setSprite(iconSprite, item_base.res_icon);
            // Only qualities 1 to 5 set a "rarity_N" sprite; other values leave qualitySprite
            // unchanged.
            for (int i = 1; i < 6; ++i)
            {
                if (item_base.quality == i)
                {
                    GHelper.setSprite(qualitySprite, "rarity_" + i);
                }
            }
            GHelper.setSprite(boxSprite, Formatter.ReflectItemBoxSpr(info));
            
            int[] maken_tool_ids = item_base.maken_tool;
            // A nonzero first tool id shows the gem section, filling callofgem from id 0 and gem
            // from id 1.
            if (maken_tool_ids[0] != 0)
            {
                gemBtn.gameObject.SetActive(true);
                callofgem.text = GHelper.id2Str(maken_tool_ids[0]);
                gem.text = GHelper.id2Str(maken_tool_ids[1]);
            }
            else
            {
                gemBtn.gameObject.SetActive(false);
            }

            string gemDesc = info.exp_des;
            // The description button and its quote and text are shown only when exp_des is
            // non-empty.
            if (string.IsNullOrEmpty(gemDesc))
            {
                descBtn.gameObject.SetActive(false);
            }
            else
            {
                descBtn.gameObject.SetActive(true);
                quotation.text = (gemDesc);
                desc.text = ("    " + info.item_description);
            }
            
            BagData.Item clone = BagData.Item.NewObject(equipment_info);
           
            BagData.EquipAttribute equip_att = clone.equip_attribute;

            bool isValueffect = false;
            int c = 0;
            foreach (BagData.EquipAttributeValue att in equip_att.att_values.Values)
            {
                // At most four attributes are shown. Example: six values fill labels 0 to 3 and
                // then stop, while two values fill 0 and 1 and the loop below blanks 2 and 3.
                if (c > 3)
                {
                    break;
                }
                string valueStr = Formatter.FormatAttValueWithColor(att.att_type, att.att_value, 1);
                string nameStr = Strings.LookUpDictionary((int)att.att_type);
                attLabel[c++].text = nameStr + valueStr;
                isValueffect = true;
            }
            for (;c < 4;c++)
            {
                attLabel[c].text = string.Empty;
            }

            // The single line with the wrapped description appears only when the equipment has no
            // attribute values.
            if (isValueffect)
            {
                single.gameObject.SetActive(false);
            }
            else
            {
                single.gameObject.SetActive(true);
                single.text = (Strings.WrapString(GHelper.id2Str(item_base.description), 60, "..."));
            }
        }
        else if (m_ItemInfo.itemKind == 0) //道具
        {
            equipInfo.SetActive(false);
            tip.gameObject.SetActive(true);
            ItemInfo item_info = m_ItemInfo.item as ItemInfo;
            // The plain item is looked up by its ItemId, while the hero branch uses
            // m_ItemInfo.itemId directly.
            ItemBase item_base = (TableManager.GetInstance().GetDataByKey(typeof(ItemBase), item_info.ItemId) as ItemBase);
            tip.text = (Strings.WrapString(GHelper.id2Str(item_base.description), 60, "..."));
            equipName.text = GHelper.id2Str(item_base.name);
        }
        else if (m_ItemInfo.itemKind==2)//仆从
        {
            equipInfo.SetActive(false);
            tip.gameObject.SetActive(true);
            HeroBase hero_base = TableManager.GetInstance().GetDataByKey(typeof(HeroBase), m_ItemInfo.itemId) as HeroBase;
            tip.text = (Strings.WrapString(GHelper.id2Str(hero_base.description), 60, "..."));
            equipName.text = GHelper.id2Str(hero_base.name);
        }
    }

    public void updateView()//每次打开都要刷新
    {
        setData();
    }
}
