/*
 * Drives the star-map screen for the selected hero. Start wires the buttons, registers the window
 * with StarMapManager, adds one scroll page per reached layer, and subscribes to money and
 * bag-item events, which OnDestroy removes. When a star is chosen, ShowSelectStarWindow runs
 * OpenSelectStarWindowProcess. That coroutine mounts the detail popup on the star item, fills the
 * attribute gains through ShowSelectStarAtt, and caches the level-up cost in needNumber_Money,
 * needNumber_items and is_Star_enough. OnMoneyChanged and onItemCountChanged recolour the cost
 * labels from that cache and call Refresh once the cost becomes affordable. Update replays a tween
 * on the information label at a fixed interval, and ChangeInfomation rotates that label's text.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using ElviTix.TableUtility;
using com.elvitix.mo.message;

/// <summary>
/// 星图界面
/// </summary>
public class StarMapWindow : WindowActor
{
    /// <summary>
    /// Holds one page per star-map layer, added in Start; the page index shown is mirrored into
    /// StarMapManager.currentLayer by Start and onPageChanged.
    /// </summary>
    public UIScrollPage mapPage;

    public CenterChildren center_children;

    /// <summary>
    /// Returned by WindowName and also checked against the navigator at the end of Start.
    /// </summary>
    public const string WINDOW_NAME = "Starmap";
    public override string WindowName
    {
        get
        {
            return WINDOW_NAME;
        }
    }

    /// <summary>
    /// Single backing field for four properties: m_starMap, starmap, mEffectCtrl and CurrentStarMap
    /// all return it, and starmap and CurrentStarMap can also replace it.
    /// OpenSelectStarWindowProcess reads its first layer's scale factor, so it must be set before a
    /// star popup opens.
    /// </summary>
    private StarMap star_map;
    public StarMap m_starMap { get { return star_map; } }
    public StarMap starmap { get { return star_map; } set { star_map = value; } }
    public StarMap mEffectCtrl { get { return star_map; } }
    //正在升星的英雄与其等级
    public int mCurStarMapHeroId;
    public int mCurLevel;
    public StarMap CurrentStarMap
    {
        get
        {
            return star_map;
        }
        set
        {
            star_map = value;
        }
    }

    /// <summary>
    /// Both buttons share LevelUp_Click, which picks the level-up type by comparing the clicked
    /// GameObject with this button.
    /// </summary>
    public ButtonAgent Button_FastLight;    //快速点亮按钮
    public ButtonAgent Button_Light;        //点亮按钮

    public UILabel label_level_up;          //角色升级（黄色：主角升级 绿色：副角升级）

    public ButtonAgent leftBt;              //左右的按钮
    public ButtonAgent rightBt;

    /// <summary>
    /// Parallel to StarMapManager.item_ids: slot i shows the icon and bag count of item_ids[i] and
    /// opens that item's path window when clicked, so this array must not be longer than item_ids.
    /// </summary>
    public ButtonAgent[] show_material;

    public UILabel label_Money;             //金币
    public ButtonAgent button_money = null;

    //角色默认文字与奖励文字的切换
    public UILabel label_information;       //角色描述 && 奖励描述

    /// <summary>
    /// Seconds between two rotations of the information label; Update reloads its countdown from
    /// this value.
    /// </summary>
    public float information_change_time = 10f;

    //主角头像
    public UISprite sprite_hero_head;
    //星轨层数
    public UILabel label_star_layer_title;

    //曲线
    public AnimationCurve line_show_curve;
    //角色信息
    public ButtonAgent show_attr_win;       //角色信息按钮


    public GameObject attribute_win_object;                             //角色信息窗口
    /// <summary>
    /// Three name/value slots in the attribute window, filled by ShowAttributeWindow;
    /// GetAttributeTypeLabel maps an attribute type back to one of the value labels.
    /// </summary>
    public UILabel[] label_attr_name = new UILabel[3] { null, null, null };
    public UILabel[] label_attr_value = new UILabel[3] { null, null, null };

    public UILabel label_hero_name;
    public UILabel label_attr_skill_point;  //技能点
    public UILabel label_attr_force_value;  //战力

    public Popup add_attr_win_popup;        //加点窗口   

    public UITable ui_table;
    public UIResize ui_resize;

    public GameObject add_attr_win_object;  //加点窗口
    public UILabel label_state;             //状态   
    public UILabel label_gain;              //属性增加
    public UILabel[] label_add_attr_name = new UILabel[3] { null, null, null };
    public UILabel[] label_add_attr_value = new UILabel[3] { null, null, null };

    /// <summary>
    /// One row per added-attribute slot in the popup; ShowSelectStarAtt shows a row only when its
    /// attribute actually grows between the two stars.
    /// </summary>
    public GameObject[] object_attribute = new GameObject[3] { null, null, null };

    /// <summary>
    /// Parallel to StarMapManager.item_ids and needNumber_items. A label turns red when the bag
    /// holds fewer than needed, and that red colour is read back later as the shortage flag.
    /// </summary>
    public ButtonAgent[] cost_material;
    public UILabel label_cost_money;
    public ButtonAgent button_cost_money = null;

    public UILabel label_add_attr_skill_point;

    public UILabel label_win_title;

    public GameObject object_condition;
    public GameObject object_skill_point;

    #region 插值
    public AnimationCurve line_show_curve_all;
    public float active_show_time = 0.5f; //星图条最短的显示时间
    public float active_show_time_all = 0.5f; //星图条最长的显示时间
    public float active_all_effect_time = 0.5f;
    #endregion

    /// <summary>
    /// 界面资源变更时间
    /// </summary>
    public float resource_ui_change_time = 0.5f;

    // 属性表格配置
    private int[] attr_array = new int[3] { 0, 0, 0 };

    //窗体关闭打开时间
    public float close_open_time = 0.2f;


    /// <summary>
    /// Countdown to the next information-label rotation. Start and ShowSelectStarWindow(false) set
    /// it to 0, so the next Update rotates at once.
    /// </summary>
    private float information_change_interval = 10f;

    /// <summary>
    /// TweenCtrl on label_information; Update fetches it lazily if Start did not find it.
    /// </summary>
    private TweenCtrl tween_information;

    /// <summary>
    /// Texts rotated through by ChangeInfomation; Start adds two dictionary entries, so the index
    /// alternates between 0 and 1.
    /// </summary>
    List<string> information_texts = new List<string>();

    /// <summary>
    /// Order matters here: the window registers itself and resets the star ids before Refresh, and
    /// the pages are built before showPage and the arrow checks. Unlike the name label above, the
    /// line setting mCurStarMapHeroId dereferences CurrentSelectedHero without a check, so a
    /// selected hero is required when the window starts.
    /// </summary>
    protected override void Start()
    {
        base.Start();
        sprite_hero_head.Nonlinear = true;
        label_hero_name.text = StarMapManager.CurrentSelectedHero == null ? string.Empty : StarMapManager.CurrentSelectedHero.name;
        show_attr_win.onClick = ShowAttrWin_Click;
        Button_FastLight.onClick = LevelUp_Click;
        Button_Light.onClick = LevelUp_Click;
        leftBt.onClick = onLeftClick;
        rightBt.onClick = onRightClick;
        for (int i = 0; i < show_material.Length; i++)
        {
            show_material[i].onClick = OnRequireCost;
        }
        // Chained assignment: the money display button and the cost-money button both open the
        // store.
        button_money.onClick = button_cost_money.onClick = OnRequireMoney;

        // Registering here lets StarMapManager reach this window; both star ids are cleared to 0
        // before the first Refresh reads the current star item.
        StarMapManager.CurrentWindow = this;
        mCurStarMapHeroId = StarMapManager.CurrentSelectedHero.m_iHeroID;
        StarMapManager.currentStarId = 0;
        StarMapManager.prevStarId = 0;
        Refresh();
        RefreshResourceUI();

        int currentStarId = StarMapManager.GetCurrentStarId(StarMapManager.CurrentSelectedHero);
        // The star id carries its layer in the hundreds and thousands digits. For example, 20312
        // gives (20312 / 100) % 100 = 3. Max keeps at least one layer, so id 0 yields layerCount
        // 1.
        int layerCount = Mathf.Max(1, (currentStarId / 100) % 100);
        // The last two digits of the id, e.g. 12 for 20312; the next check compares them against
        // MAX_layer for this layer.
        int playerCurrentLayer = currentStarId % 100;
        // When the last two digits equal this layer's MAX_layer entry and more layers exist, one
        // extra page is unlocked. For example, layer 3 with MAX_layer[2] == 12 and id 20312 gives
        // layerCount 4.
        if (playerCurrentLayer == StarMapManager.MAX_layer[layerCount - 1] && layerCount < StarMapManager.MAX_LAYER_COUNT)
        {
            layerCount += 1;
        }
        // Title key is 122000 plus the one-based layer number; onPageChanged uses 122000 + index +
        // 1 for the same mapping from its zero-based index.
        label_star_layer_title.text = TableManager.GetInstance().GetData<Dictionary>(122000 + layerCount).name;

        // Adds pages UI_Starmap_1 through UI_Starmap_layerCount, clearing the two scroll flags
        // before each add.
        for (int i = 1; i <= layerCount; i++)
        {
            this.mapPage.mIsFbUIScroll = false;
            this.mapPage.mIsBiogUIScroll = false;
            mapPage.addItem(UILayout.FromRoot + "UI_Starmap_" + i);
        }
        // Opens on the highest unlocked page; pages are zero-based, so layerCount 4 shows index 3,
        // and currentLayer stores the same index.
        mapPage.showPage(layerCount - 1);
        StarMapManager.currentLayer = layerCount - 1;

        mapPage.OnPageChangedFunc = onPageChanged;
        // The left arrow appears only past the first page, the right one only before the last;
        // onPageChanged keeps the same rule after each flip.
        leftBt.gameObject.SetActive(layerCount > 1);
        rightBt.gameObject.SetActive(layerCount < mapPage.GetPageCount());

        if (StarMapManager.CurrentSelectedHero != null) GHelper.setSprite(sprite_hero_head, StarMapManager.CurrentSelectedHero.heroTemplate.AvatarResId);

        // Zero makes the very next Update play the information tween, so the empty label is filled
        // on the first frame's rotation.
        information_change_interval = 0f;
        label_information.text = string.Empty;
        if (null == tween_information)
            tween_information = label_information.GetComponent<TweenCtrl>();
        information_texts.Add(ElviTix.TableUtility.TableManager.GetInstance().GetData<ElviTix.TableUtility.Dictionary>(120173).name);
        information_texts.Add(ElviTix.TableUtility.TableManager.GetInstance().GetData<ElviTix.TableUtility.Dictionary>(120174).name);

        // Prefix and suffix placed around the required hero level when ChangeInfomation shows the
        // level requirement in red.
        need_level_prefix = ElviTix.TableUtility.TableManager.GetInstance().GetData<ElviTix.TableUtility.Dictionary>(120171).name;
        need_level_suffix = ElviTix.TableUtility.TableManager.GetInstance().GetData<ElviTix.TableUtility.Dictionary>(120172).name;

        // These two subscriptions are removed in OnDestroy; keep both lists paired so the shared
        // managers do not keep calling a destroyed window.
        PlayerManager.GetInstance().OnDataChanged.Add(OnMoneyChanged);
        BagData.Instance.OnItemCountNotify.Add(onItemCountChanged);
        // Unless the navigator reports this window as its target, star 0 is selected as the
        // default.
        if (!WindowActor.Navigator.IsTargetWindow(WINDOW_NAME))
            StarMapManager.SelectStar(0);
    }

    string need_level_prefix = string.Empty;
    string need_level_suffix = string.Empty;
    /// <summary>
    /// Removes exactly the handlers added in Start.
    /// </summary>
    protected override void OnDestroy()
    {
        base.OnDestroy();
        PlayerManager.GetInstance().OnDataChanged.Remove(OnMoneyChanged);
        BagData.Instance.OnItemCountNotify.Remove(onItemCountChanged);
    }
    /// <summary>
    /// Counts down by RealTime.deltaTime. If the tween was not cached yet, this round only fetches
    /// it, and the tween plays on the next expiry. Either way the countdown restarts at
    /// information_change_time, e.g. 10 seconds.
    /// </summary>
    protected override void Update()
    {
        information_change_interval -= RealTime.deltaTime;
        if (information_change_interval <= 0)
        {
            if (null == tween_information) tween_information = label_information.GetComponent<TweenCtrl>();
            else
            {
                tween_information.PlayForward();
            }
            information_change_interval = information_change_time;
        }
    }

    int information_index = 0;
    /// <summary>
    /// Post-increment shows the current text, then advances. With two texts, index 0 shows the
    /// first and becomes 1; index 1 shows the second, reaches 2 and wraps to 0. Colour is reset to
    /// white first so a previous red requirement does not linger.
    /// </summary>
    public void ChangeInfomation(TweenCtrl.Tweener tweener)
    {
        label_information.text = information_texts[information_index++];
        label_information.color = Color.white;
        if (information_index >= information_texts.Count)
            information_index = 0;
        // While the star popup is open and the hero's level is below the selected star's
        // need_level, the rotating text is overridden by the red requirement text.
        if (add_attr_win_object.activeSelf)
        {
            var si = StarMapManager.CurrentStarItem;
            ElviTix.TableUtility.TableStarMap ts = ElviTix.TableUtility.TableManager.GetInstance().GetData<ElviTix.TableUtility.TableStarMap>(si.starID);
            if (ts != null && StarMapManager.CurrentSelectedHero != null && StarMapManager.CurrentSelectedHero.level < ts.need_level)
            {
                label_information.text = need_level_prefix + ts.need_level + need_level_suffix;
                label_information.color = Color.red;
            }
        }

    }

    /// <summary>
    /// 刷新资源界面
    /// </summary>
    public void RefreshResourceUI()
    {
        // Money label is empty when there is no PlayerManager; ResourceUIProcess later parses this
        // label as an integer.
        label_Money.text = PlayerManager.GetInstance() == null ? string.Empty : PlayerManager.GetInstance().money.ToString();
        BagData.Item item_Info = null;
        // Each material slot gets the icon of the item at the same index in item_ids and the bag's
        // current count of that item.
        for (int i = 0; i < show_material.Length; i++)
        {
            item_Info = new BagData.Item(StarMapManager.item_ids[i]);
            GHelper.setSprite(show_material[i].m_Icon, item_Info.template.icon);
            show_material[i].m_Label.text = DataManager.Instance.bag.CountItem(item_Info.template.itemId).ToString();
        }
    }

    /// <summary>
    /// 刷新星图
    /// </summary>
    public void Refresh()
    {
        // Redraws the star map first, then sets the fast-light button from the current star's
        // state. Unactivated hides it; activated and max level show and enable it; any other state
        // leaves it as it was. Nothing is adjusted when no star item is selected.
        if (null != star_map)
        {
            star_map.Refresh();
        }
        if (null != StarMapManager.CurrentStarItem)
        {
            switch (StarMapManager.CurrentStarItem.currentState)
            {
                case StarItem.STATE_UNACitvated:
                    Button_FastLight.gameObject.SetActive(false);
                    break;
                case StarItem.STATE_ACTIVATED:
                    Button_FastLight.gameObject.SetActive(true);
                    Button_FastLight.isEnabled = true;
                    break;
                case StarItem.STATE_MAXLEVEL:
                    Button_FastLight.gameObject.SetActive(true);
                    Button_FastLight.isEnabled = true;
                    break;
                default: break;
            }
            updateLightBtn();
        }
    }

    /// <summary>
    /// 展示人物属性窗口
    /// </summary>
    private void ShowAttrWin_Click(GameObject obj)
    {
        // Toggles the attribute window; passing true for play_tween also recomputes the displayed
        // force value.
        ShowAttributeWindow(!attribute_win_object.activeSelf, true);
    }

    /// <summary>
    /// 点亮 || 快速点亮
    /// </summary>
    private void LevelUp_Click(GameObject obj)
    {
        // The clicked object decides the type: the fast-light button requests FAST, any other
        // caller NORMAL.
        if (Button_FastLight.gameObject == obj)
            StarMapManager.LevelUp((int)StarMapManager.LEVEL_TYPE.FAST);
        else
            StarMapManager.LevelUp((int)StarMapManager.LEVEL_TYPE.NORMAL);
    }

    /// <summary>
    /// 向左（下）翻页
    /// </summary>
    private void onLeftClick(GameObject go)
    {
        // The left arrow calls flipRight and the right arrow calls flipLeft. Both put the popup
        // back under this window with unit scale, undoing the star-item mount and scale from
        // OpenSelectStarWindowProcess, then hide it and reselect star 0.
        mapPage.flipRight();
        add_attr_win_object.transform.parent = this.transform;
        add_attr_win_object.transform.localScale = Vector3.one;
        add_attr_win_object.SetActive(false);
        StarMapManager.SelectStar(0);
    }

    /// <summary>
    /// 向右（上）翻页
    /// </summary>
    private void onRightClick(GameObject go)
    {
        mapPage.flipLeft();
        add_attr_win_object.transform.parent = this.transform;
        add_attr_win_object.transform.localScale = Vector3.one;
        add_attr_win_object.SetActive(false);
        StarMapManager.SelectStar(0);
    }

    /// <summary>
    /// 翻页结束
    /// </summary>
    /// <param name="index"></param>
    /// <param name="page"></param>
    private void onPageChanged(int index, GameObject page)
    {
        // index is zero-based. On the first of three pages the left arrow hides, the right arrow
        // shows, and the title key is 122001.
        mapPage.showPage(index);
        StarMapManager.currentLayer = index;
        leftBt.gameObject.SetActive(index > 0);
        rightBt.gameObject.SetActive(index < mapPage.GetPageCount() - 1);
        label_star_layer_title.text = ElviTix.TableUtility.TableManager.GetInstance().GetData<Dictionary>(122000 + index + 1).name;
    }

    /// <summary>
    /// 请求材料
    /// </summary>
    private void OnRequireCost(GameObject go)
    {
        // Finds which slot was clicked and opens the path popup for the item at the same index in
        // item_ids.
        for (int i = 0; i < show_material.Length; i++)
        {
            if (show_material[i].gameObject == go)
            {
                ElviTix.TableUtility.ItemBase ib = ElviTix.TableUtility.TableManager.GetInstance().GetData<ElviTix.TableUtility.ItemBase>(StarMapManager.item_ids[i]);
                ItemPathWindow.ShowPath(ib, WindowActor.JumpType.popup);
            }
        }
    }

    /// <summary>
    /// 请求乐元素
    /// </summary>
    private void OnRequireLYS(GameObject go)
    {

    }

    /// <summary>
    /// 请求莲花基金
    /// </summary>
    private void OnRequireLHJH(GameObject go)
    {

    }

    /// <summary>
    /// 请求金币
    /// </summary>
    private void OnRequireMoney(GameObject go)
    {
        // Both money buttons route here and open the store as a forward jump.
        ElviTix.Store.GameStore.OpenStore(4, WindowActor.JumpType.forward);
    }

    /// <summary>
    /// Only event type 1002 is handled; other types are ignored. Before any popup has computed a
    /// cost, needNumber_Money is 0, so the cost label stays white.
    /// </summary>
    private void OnMoneyChanged(int type, object data = null)
    {
        if (type == 1002)
        {
            RefreshResourceUI();
            if (PlayerManager.GetInstance().money < needNumber_Money)
            {
                label_cost_money.color = Color.red;
            }
            else
            {
                label_cost_money.color = Color.white;
            }
            // Material shortage is read from the cost labels' colours, which
            // OpenSelectStarWindowProcess and onItemCountChanged keep current.
            bool is_enough = is_Star_enough;
            bool material_enough = true;
            for (int i = 0; i < cost_material.Length; i++)
            {
                if (cost_material[i].m_Label.color == Color.red)
                    material_enough = false;
            }
            is_Star_enough = (label_cost_money.color == Color.white) && material_enough;
            // Refresh runs only on a change from not affordable to affordable. A change the other
            // way only updates the flag and colours.
            if (!is_enough && is_Star_enough)
            {
                Refresh();
            }
        }
    }

    /// <summary>
    /// Returns the value label for the first slot whose attribute type matches. A match beyond the
    /// label count wraps by subtracting it: with three labels and six types, a match at index 4
    /// returns value label 1. With no match, the skill-point label is returned. Because attr_array
    /// starts as zeros, type 0 matches slot 0 until ShowAttributeWindow replaces it.
    /// </summary>
    public GameObject GetAttributeTypeLabel(int att_type)
    {
        for (int i = 0; i < attr_array.Length; i++)
        {
            if (att_type == attr_array[i])
            {
                if (i < label_attr_name.Length)
                {
                    return label_attr_value[i].gameObject;
                }
                else
                {
                    return label_attr_value[i - label_attr_name.Length].gameObject;
                }
            }
        }
        return label_attr_skill_point.gameObject;
    }


    /// <summary>
    /// ShowAttributeWindow_ShowAttr
    /// </summary>
    /// <param name="active">控制窗口是否显示</param>
    /// <param name="play_tween">是否刷新战力显示</param>
    public void ShowAttributeWindow(bool active, bool play_tween)
    {
        // The window is shown or hidden regardless; contents are filled only when showing and a
        // hero is selected.
        attribute_win_object.SetActive(active);

        if (active && StarMapManager.CurrentSelectedHero != null)
        {
            label_hero_name.text = StarMapManager.CurrentSelectedHero.name;
            // Stats come from the table row of the hero's current star id; a missing row leaves
            // the window's previous texts.
            ElviTix.TableUtility.TableStarMap ts = ElviTix.TableUtility.TableManager.GetInstance().GetData<ElviTix.TableUtility.TableStarMap>(StarMapManager.CurrentSelectedHero.currentStarId);
            if (ts != null)
            {
                label_attr_skill_point.text = ts.fund.ToString();

                if (play_tween)
                {
                    label_attr_force_value.text = Mathf.Ceil(HeroToolkit.TheHeroForce(StarMapManager.CurrentSelectedHero)).ToString();
                }

                // Occupation is one-based: occupation 1 uses hero_attr_types[0].
                attr_array = StarMapManager.hero_attr_types[StarMapManager.CurrentSelectedHero.roleInfo.Occupation - 1];

                for (int i = 0; i < attr_array.Length; i++)
                {
                    int id = 0;
                    id = i;

                    // From MAX_SHOW_ATTR_LAYERS on, the first label-count attributes are hidden,
                    // and the later ones are shown in slots counted from zero. With six types and
                    // three labels: i 0 to 2 hide slots 0 to 2, then i 3 to 5 refill slots 0 to 2.
                    // Below that layer, only the first three attributes are shown.
                    if (StarMapManager.currentLayer >= StarMapManager.MAX_SHOW_ATTR_LAYERS)
                    {
                        if (i < label_attr_name.Length)
                        {
                            label_attr_value[id].gameObject.SetActive(false);
                            label_attr_name[id].gameObject.SetActive(false);
                            continue;
                        }
                        else
                        {
                            id = i - label_add_attr_value.Length;
                            if (id < label_attr_name.Length)
                            {
                                label_attr_value[id].gameObject.SetActive(true);
                                label_attr_name[id].gameObject.SetActive(true);
                            }
                        }
                    }
                    else
                    {
                        if (i >= label_attr_name.Length)
                            break;
                        label_attr_value[id].gameObject.SetActive(true);
                        label_attr_name[id].gameObject.SetActive(true);
                    }

                    // Each case looks up the attribute's display name by its type id and formats
                    // the hero's grown value of the matching star-table field; other types skip
                    // the slot.
                    switch ((HeroAttType)attr_array[i])
                    {
                        case HeroAttType.attack_36:
                            label_attr_name[id].text = ElviTix.TableUtility.TableManager.GetInstance().GetData<Dictionary>(attr_array[i]).name;
                            label_attr_value[id].text = Formatter.FormatAttValue(HeroAttType.attack_36, StarMapManager.CurrentSelectedHero.GetGrowAttributeValue(HeroAttType.attack_36, ts.attack));
                            break;
                        case HeroAttType.def_37:
                            label_attr_name[id].text = ElviTix.TableUtility.TableManager.GetInstance().GetData<Dictionary>(attr_array[i]).name;
                            label_attr_value[id].text = Formatter.FormatAttValue(HeroAttType.def_37, StarMapManager.CurrentSelectedHero.GetGrowAttributeValue(HeroAttType.def_37, ts.def));
                            break;
                        case HeroAttType.hurt_boost_7:
                            label_attr_name[id].text = ElviTix.TableUtility.TableManager.GetInstance().GetData<Dictionary>(attr_array[i]).name;
                            label_attr_value[id].text = Formatter.FormatAttValue(HeroAttType.hurt_boost_7, StarMapManager.CurrentSelectedHero.GetGrowAttributeValue(HeroAttType.hurt_boost_7, ts.hurt_boost));
                            break;
                        case HeroAttType.toughness_8:
                            label_attr_name[id].text = ElviTix.TableUtility.TableManager.GetInstance().GetData<Dictionary>(attr_array[i]).name;
                            label_attr_value[id].text = Formatter.FormatAttValue(HeroAttType.toughness_8, StarMapManager.CurrentSelectedHero.GetGrowAttributeValue(HeroAttType.toughness_8, ts.toughness));
                            break;
                        case HeroAttType.hp_25:
                            label_attr_name[id].text = ElviTix.TableUtility.TableManager.GetInstance().GetData<Dictionary>(attr_array[i]).name;
                            label_attr_value[id].text = Formatter.FormatAttValue(HeroAttType.hp_25, StarMapManager.CurrentSelectedHero.GetGrowAttributeValue(HeroAttType.hp_25, ts.hp));
                            break;
                        case HeroAttType.cri_pro_1:
                            label_attr_name[id].text = ElviTix.TableUtility.TableManager.GetInstance().GetData<Dictionary>(attr_array[i]).name;
                            label_attr_value[id].text = Formatter.FormatAttValue(HeroAttType.cri_pro_1, StarMapManager.CurrentSelectedHero.GetGrowAttributeValue(HeroAttType.cri_pro_1, ts.cri_pro));
                            break;
                        case HeroAttType.hitrate_pro_39:
                            label_attr_name[id].text = ElviTix.TableUtility.TableManager.GetInstance().GetData<Dictionary>(attr_array[i]).name;
                            label_attr_value[id].text = Formatter.FormatAttValue(HeroAttType.hitrate_pro_39, StarMapManager.CurrentSelectedHero.GetGrowAttributeValue(HeroAttType.hitrate_pro_39, ts.hitrate_pro));
                            break;
                        case HeroAttType.quick_14:
                            label_attr_name[id].text = ElviTix.TableUtility.TableManager.GetInstance().GetData<Dictionary>(attr_array[i]).name;
                            label_attr_value[id].text = Formatter.FormatAttValue(HeroAttType.quick_14, StarMapManager.CurrentSelectedHero.GetGrowAttributeValue(HeroAttType.quick_14, ts.quick_att_boost));
                            break;
                        case HeroAttType.pre_pro_40:
                            label_attr_name[id].text = ElviTix.TableUtility.TableManager.GetInstance().GetData<Dictionary>(attr_array[i]).name;
                            label_attr_value[id].text = Formatter.FormatAttValue(HeroAttType.pre_pro_40, StarMapManager.CurrentSelectedHero.GetGrowAttributeValue(HeroAttType.pre_pro_40, ts.pre_pro_att_boost));
                            break;
                        default: continue;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Cost cache from the last opened star popup. needNumber_items stays null until then, and
    /// is_Star_enough says whether money and every material suffice.
    /// </summary>
    int needNumber_Money;//金币
    int[] needNumber_items;
    bool is_Star_enough;
    /// <summary>
    /// 角色升级窗口显示
    /// </summary>
    public IEnumerator OpenSelectStarWindowProcess()
    {
        if (add_attr_win_object.activeSelf)
        {
            if (null != add_attr_win_popup)
                add_attr_win_popup.InactiveThis();
            else
                add_attr_win_object.SetActive(false);

            yield return new WaitForSeconds(close_open_time);
        }

        if (null != add_attr_win_popup)
            add_attr_win_popup.ActiveThis();
        else
            add_attr_win_object.SetActive(true);
        // Mounted on the selected star item. Scale is divided by the map's first-layer scale
        // factor so the popup keeps its size: a factor of 0.5 gives scale 2.
        add_attr_win_object.transform.parent = StarMapManager.CurrentStarItem.attribute_win_mount;
        add_attr_win_object.transform.localScale = Vector3.one / this.CurrentStarMap.m_layers[0].m_scale_factor;
        add_attr_win_object.transform.localPosition = Vector3.one * 9999f;

        StarItem si = StarMapManager.CurrentStarItem;
        // The popup title comes from the star's credit_id, and the information tween is replayed
        // so its text refreshes with the new star.
        ElviTix.TableUtility.TableStarMap ts = ElviTix.TableUtility.TableManager.GetInstance().GetData<ElviTix.TableUtility.TableStarMap>(si.starID);
        if (ts != null)
        {
            ElviTix.TableUtility.Dictionary td = ElviTix.TableUtility.TableManager.GetInstance().GetData<ElviTix.TableUtility.Dictionary>(ts.credit_id);
            if (td != null && null != label_win_title)
            {
                label_win_title.text = td.name;
            }
            if (null != tween_information)
            {
                tween_information.PlayForward();
            }
        }

        // For an unactivated star, the gain shown runs from the preceding star id to the selected
        // one in white, and the cost area stays hidden.
        if (si.currentState == StarItem.STATE_UNACitvated)
        {
            label_gain.text = StarMapManager.line_property;
            label_state.text = StarMapManager.current_state;
            object_condition.SetActive(false);

            int current_id = StarMapManager.currentStarId;
            int before_id = StarMapManager.GetPreviousStarId(current_id);
            ShowSelectStarAtt(before_id, current_id, Color.white);
        }
        else
        {
            // Otherwise the state text distinguishes the hero's next star from an already passed
            // one. Gains run from the hero's current star to the selected star in high_color,
            // followed by the cost.
            if (si.starID == StarMapManager.GetNextStarId(StarMapManager.CurrentSelectedHero))
            {
                label_state.text = StarMapManager.highest;
                label_gain.text = StarMapManager.line_property;
            }
            else
            {
                label_state.text = StarMapManager.passed;
                label_gain.text = StarMapManager.previous_gain;
            }
            object_condition.SetActive(true);

            int current_id = StarMapManager.CurrentSelectedHero == null ? 0 : StarMapManager.CurrentSelectedHero.currentStarId;
            int next_id = StarMapManager.currentStarId;
            ShowSelectStarAtt(current_id, next_id, StarMapManager.high_color);


            int moneyMax = 0;
            StarMapManager.GetLevelUpResource(StarMapManager.CurrentSelectedHero, next_id, out needNumber_Money, out needNumber_items, out moneyMax);
            // The money row is shown only for a positive cost.
            if (needNumber_Money > 0)
            {
                button_cost_money.gameObject.SetActive(true);
                label_cost_money.gameObject.SetActive(true);
                label_cost_money.text = needNumber_Money.ToString();

            }
            else
            {
                button_cost_money.gameObject.SetActive(false);
                label_cost_money.gameObject.SetActive(false);
            }

            if (PlayerManager.GetInstance().money < needNumber_Money)
            {
                label_cost_money.color = Color.red;
            }
            else
            {
                label_cost_money.color = Color.white;
            }
            BagData.Item tp = null;
            bool material_enough = true;
            // Slot i reads needNumber_items[i], so the cost array from GetLevelUpResource must
            // cover every cost slot. Slots needing nothing are hidden but still get a colour.
            for (int i = 0; i < cost_material.Length; i++)
            {
                if (needNumber_items[i] > 0)
                {
                    cost_material[i].gameObject.SetActive(true);
                    tp = new BagData.Item(StarMapManager.item_ids[i]);
                    GHelper.setSprite(cost_material[i].m_Icon, tp.template.icon);
                    cost_material[i].m_Label.text = needNumber_items[i].ToString();
                }
                else
                {
                    cost_material[i].gameObject.SetActive(false);
                }

                if (DataManager.Instance.bag.CountItem(StarMapManager.item_ids[i]) < needNumber_items[i])
                {
                    cost_material[i].m_Label.color = Color.red;
                    material_enough = false;
                }
                else
                {
                    cost_material[i].m_Label.color = Color.white;
                }
            }

            // Affordable only when the money label is white and no material is short; both event
            // handlers compare their new result with this value.
            is_Star_enough = (label_cost_money.color == Color.white) && material_enough;
        }
        // Layout runs a frame after the rows above were toggled, so the table positions their new
        // active states.
        yield return null;

        ui_table.Reposition();
        ui_resize.UpdateSizeImmediately = true;
    }

    /// <summary>
    /// 角色升级窗口关闭
    /// </summary>
    public void ShowSelectStarWindow(bool active)
    {
        // Opening goes through the coroutine so an already open popup can close first. Closing
        // zeroes the countdown, so the next Update replaces any red requirement text.
        if (active)
        {
            StartCoroutine(OpenSelectStarWindowProcess());
        }
        else
        {
            if (null != add_attr_win_popup)
                add_attr_win_popup.InactiveThis();
            else
                add_attr_win_object.SetActive(false);
            information_change_interval = 0;
        }
    }

    /// <summary>
    /// 填充不同星的属性
    /// </summary>
    /// <param name="star_from"></param>
    /// <param name="star_to"></param>
    public void ShowSelectStarAtt(int star_from, int star_to, Color color)
    {
        // Both star ids must have table rows; each shown gain is the difference between the two
        // rows. For example, a fund of 5 going to 8 shows 3 skill points.
        ElviTix.TableUtility.TableStarMap star_before = ElviTix.TableUtility.TableManager.GetInstance().GetData<ElviTix.TableUtility.TableStarMap>(star_from);
        ElviTix.TableUtility.TableStarMap star_now = ElviTix.TableUtility.TableManager.GetInstance().GetData<ElviTix.TableUtility.TableStarMap>(star_to);

        if (star_now.fund - star_before.fund > 0)
        {
            object_skill_point.SetActive(true);
            label_add_attr_skill_point.text = (star_now.fund - star_before.fund).ToString();
        }
        else
        {
            object_skill_point.SetActive(false);
        }
        
        // Uses the first entry of hero_attr_types when no hero is selected; otherwise the list for
        // the hero's one-based occupation.
        int[] star_attr_array = StarMapManager.hero_attr_types[StarMapManager.CurrentSelectedHero == null ? 0 : StarMapManager.CurrentSelectedHero.roleInfo.Occupation - 1];
        for (int i = 0; i < star_attr_array.Length; i++)
        {
            int id = 0;
            id = i;

            // Same layer split as ShowAttributeWindow: from MAX_SHOW_ATTR_LAYERS on, the later
            // attributes reuse rows from index 0; below it, only the first row-count attributes
            // are processed.
            if (StarMapManager.currentLayer >= StarMapManager.MAX_SHOW_ATTR_LAYERS)
            {
                if (i < label_add_attr_value.Length)
                {
                    object_attribute[id].SetActive(false);
                    continue;
                }
                else
                {
                    id = i - label_add_attr_value.Length;
                    // Visibility here also depends on attr_array, the field ShowAttributeWindow
                    // last set. With six types and three rows, every id from 0 to 2 passes, but
                    // the switch below then sets the row again from the actual gain.
                    object_attribute[id].SetActive(i > id && id < attr_array.Length - label_add_attr_value.Length);
                }
            }
            else
            {
                if (i >= label_add_attr_value.Length)
                    break;
            }
            // Colour is applied before the gain check, so even hidden rows carry the colour passed
            // in.
            label_add_attr_value[id].color = color;

            switch ((HeroAttType)star_attr_array[i])
            {
                // Each case shows its row only for a positive gain; a zero or negative difference
                // hides it.
                case HeroAttType.attack_36:
                    if (star_now.attack - star_before.attack > 0)
                    {
                        object_attribute[id].SetActive(true);
                        label_add_attr_name[id].text = ElviTix.TableUtility.TableManager.GetInstance().GetData<Dictionary>(star_attr_array[i]).name;
                        label_add_attr_value[id].text = Formatter.FormatAttValue(HeroAttType.attack_36, StarMapManager.CurrentSelectedHero.GetGrowAttributeValue(HeroAttType.attack_36, star_now.attack - star_before.attack));
                    }
                    else
                    {
                        object_attribute[id].SetActive(false);
                    }
                    continue;
                case HeroAttType.def_37:
                    if (star_now.def - star_before.def > 0)
                    {
                        object_attribute[id].SetActive(true);
                        label_add_attr_name[id].text = ElviTix.TableUtility.TableManager.GetInstance().GetData<Dictionary>(star_attr_array[i]).name;
                        label_add_attr_value[id].text = Formatter.FormatAttValue(HeroAttType.def_37, StarMapManager.CurrentSelectedHero.GetGrowAttributeValue(HeroAttType.def_37, star_now.def - star_before.def));
                    }
                    else
                    {
                        object_attribute[id].SetActive(false);
                    }
                    continue;
                case HeroAttType.hurt_boost_7:
                    if ((star_now.hurt_boost - star_before.hurt_boost) > 0)
                    {
                        object_attribute[id].SetActive(true);
                        label_add_attr_name[id].text = ElviTix.TableUtility.TableManager.GetInstance().GetData<Dictionary>(star_attr_array[i]).name;
                        label_add_attr_value[id].text = Formatter.FormatAttValue(HeroAttType.hurt_boost_7, StarMapManager.CurrentSelectedHero.GetGrowAttributeValue(HeroAttType.hurt_boost_7, (star_now.hurt_boost - star_before.hurt_boost)));
                    }
                    else
                    {
                        object_attribute[id].SetActive(false);
                    }
                    continue;
                case HeroAttType.toughness_8:
                    if (star_now.toughness - star_before.toughness > 0)
                    {
                        object_attribute[id].SetActive(true);
                        label_add_attr_name[id].text = ElviTix.TableUtility.TableManager.GetInstance().GetData<Dictionary>(star_attr_array[i]).name;
                        label_add_attr_value[id].text = Formatter.FormatAttValue(HeroAttType.toughness_8, StarMapManager.CurrentSelectedHero.GetGrowAttributeValue(HeroAttType.toughness_8, star_now.toughness - star_before.toughness));
                    }
                    else
                    {
                        object_attribute[id].SetActive(false);
                    }
                    continue;
                case HeroAttType.hitrate_pro_39:
                    if (star_now.hitrate_pro - star_before.hitrate_pro > 0)
                    {
                        object_attribute[id].SetActive(true);
                        label_add_attr_name[id].text = ElviTix.TableUtility.TableManager.GetInstance().GetData<Dictionary>(star_attr_array[i]).name;
                        label_add_attr_value[id].text = Formatter.FormatAttValue(HeroAttType.hitrate_pro_39, StarMapManager.CurrentSelectedHero.GetGrowAttributeValue(HeroAttType.hitrate_pro_39, star_now.hitrate_pro - star_before.hitrate_pro));
                    }
                    else
                    {
                        object_attribute[id].SetActive(false);
                    }
                    continue;
                case HeroAttType.hp_25:
                    if (star_now.hp - star_before.hp > 0)
                    {
                        object_attribute[id].SetActive(true);
                        label_add_attr_name[id].text = ElviTix.TableUtility.TableManager.GetInstance().GetData<Dictionary>(star_attr_array[i]).name;
                        label_add_attr_value[id].text = Formatter.FormatAttValue(HeroAttType.hp_25, StarMapManager.CurrentSelectedHero.GetGrowAttributeValue(HeroAttType.hp_25, star_now.hp - star_before.hp));
                    }
                    else
                    {
                        object_attribute[id].SetActive(false);
                    }
                    continue;
                case HeroAttType.cri_pro_1:
                    if (star_now.cri_pro - star_before.cri_pro > 0)
                    {
                        object_attribute[id].SetActive(true);
                        label_add_attr_name[id].text = ElviTix.TableUtility.TableManager.GetInstance().GetData<Dictionary>(star_attr_array[i]).name;
                        label_add_attr_value[id].text = Formatter.FormatAttValue(HeroAttType.cri_pro_1, StarMapManager.CurrentSelectedHero.GetGrowAttributeValue(HeroAttType.cri_pro_1, star_now.cri_pro - star_before.cri_pro));
                    }
                    else
                    {
                        object_attribute[id].SetActive(false);
                    }
                    continue;
                case HeroAttType.quick_14:
                    if ((star_now.quick_att_boost - star_before.quick_att_boost) > 0)
                    {
                        object_attribute[id].SetActive(true);
                        label_add_attr_name[id].text = ElviTix.TableUtility.TableManager.GetInstance().GetData<Dictionary>(star_attr_array[i]).name;
                        label_add_attr_value[id].text = Formatter.FormatAttValue(HeroAttType.quick_14, StarMapManager.CurrentSelectedHero.GetGrowAttributeValue(HeroAttType.quick_14, (star_now.quick_att_boost - star_before.quick_att_boost)));
                    }
                    else
                    {
                        object_attribute[id].SetActive(false);
                    }
                    continue;
                case HeroAttType.pre_pro_40:
                    if ((star_now.pre_pro_att_boost - star_before.pre_pro_att_boost) > 0)
                    {
                        object_attribute[id].SetActive(true);
                        label_add_attr_name[id].text = ElviTix.TableUtility.TableManager.GetInstance().GetData<Dictionary>(star_attr_array[i]).name;
                        label_add_attr_value[id].text = Formatter.FormatAttValue(HeroAttType.pre_pro_40, StarMapManager.CurrentSelectedHero.GetGrowAttributeValue(HeroAttType.pre_pro_40, (star_now.pre_pro_att_boost - star_before.pre_pro_att_boost)));
                    }
                    else
                    {
                        object_attribute[id].SetActive(false);
                    }
                    continue;
                default: continue;
            }
        }
    }

    protected override bool OnCloseThisClick()
    {
        // Clears the previous star id before the base class handles the close.
        StarMapManager.prevStarId = 0;
        return base.OnCloseThisClick();
    }

    /// <summary>
    /// Ignores the play mode and hands alpha_changed to the delayed coroutine.
    /// </summary>
    public void onStopHandle(TweenCtrl.PlayMode vTm, bool alpha_changed)
    {
        StartCoroutine(DelayPlayTween(alpha_changed));
    }
    public IEnumerator DelayPlayTween(bool alpha_changed)
    {
        // After 0.3 seconds, the hero's force is reset and recomputed into the force label. The
        // label's tween plays only if the attribute window is visible and alpha_changed is set,
        // and in that case the information tween's onFinished is cleared.
        yield return new WaitForSeconds(0.3f);
        if (StarMapManager.CurrentSelectedHero != null)
        {
            StarMapManager.CurrentSelectedHero.ResetForce();
        }
        label_attr_force_value.text = Mathf.Ceil(HeroToolkit.TheHeroForce(StarMapManager.CurrentSelectedHero)).ToString();

        if (attribute_win_object.activeSelf && alpha_changed)
        {
            GameObject ft = label_attr_force_value.gameObject;
            var vTc = ft.GetComponent<TweenCtrl>();
            if (null != vTc)
            {
                vTc.Play(TweenCtrl.PlayMode.Forward);
            }
            tween_information.onFinished = null;
        }
    }

    /// <summary>
    /// 资源消耗显示
    /// </summary>
    /// <param name="selectedValue"></param>
    /// <returns></returns>
    public IEnumerator ResourceUIProcess(int selectedValue)
    {
        // The start values are parsed from the labels' current text, so each label must hold an
        // integer; an empty money label would make int.Parse throw.
        var cacc = new int[StarMapManager.item_ids.Length];
        var yun = new int[StarMapManager.item_ids.Length];
        for (int i = 0; i < show_material.Length; i++)
        {
            yun[i] = int.Parse(show_material[i].m_Label.text);
        }
        int originalHeroMoney = int.Parse(label_Money.text);
        ElviTix.TableUtility.TableStarMap ts = ElviTix.TableUtility.TableManager.GetInstance().GetData<ElviTix.TableUtility.TableStarMap>(selectedValue);
        // Table item costs are indexed like show_material, and the table money is subtracted from
        // the displayed money.
        cacc = ts.items;
        int needmoney = ts.money;

        float count = 0.0f;
        // Linear count-down over resource_ui_change_time using Time.deltaTime. With a count of 10,
        // a cost of 4 and a duration of 0.5, the label shows round(10 - 4 * 0.25 / 0.5) = 8 at
        // 0.25 seconds.
        while (count < resource_ui_change_time)
        {
            for (int i = 0; i < show_material.Length; i++)
            {
                show_material[i].m_Label.text = Mathf.RoundToInt(yun[i] - cacc[i] * count / resource_ui_change_time).ToString();
            }
            label_Money.text = Mathf.RoundToInt(originalHeroMoney - needmoney * count / resource_ui_change_time).ToString();
            yield return null;
            count += Time.deltaTime;
        }

        // Exact final values are written after the loop, because the last interpolated frame may
        // stop short of the full cost.
        for (int i = 0; i < show_material.Length; i++)
        {
            show_material[i].m_Label.text = (yun[i] - cacc[i]).ToString();
        }
        label_Money.text = (originalHeroMoney - needmoney).ToString();
    }

    private void onItemCountChanged(int id, int count)
    {
        // Items outside item_ids skip the recolouring but still go through the affordability check
        // below.
        List<int> itpt_icon = new List<int>(StarMapManager.item_ids);
        // needNumber_items is null until a star window has computed a cost; until then there are
        // no cost colours to set.
        if (itpt_icon.Contains(id) && needNumber_items != null)
        {
            for (int i = 0; i < cost_material.Length; i++)
            {
                if (DataManager.Instance.bag.CountItem(StarMapManager.item_ids[i]) < needNumber_items[i])
                {
                    cost_material[i].m_Label.color = Color.red;
                }
                else
                {
                    cost_material[i].m_Label.color = Color.white;
                }
            }
        }

        // Shortage is read back from the label colours, including colours left from the last popup
        // when no recolouring happened above.
        bool material_enough = true;
        for (int i = 0; i < cost_material.Length; i++)
        {
            if (cost_material[i].m_Label.color == Color.red)
                material_enough = false;
        }

        RefreshResourceUI();

        bool is_enough = is_Star_enough;
        is_Star_enough = (label_cost_money.color == Color.white) && material_enough;
        // As in OnMoneyChanged, Refresh runs only when the cost becomes affordable.
        if (!is_enough && is_Star_enough)
        {
            Refresh();
        }
    }

    /// <summary>
    /// Only active buttons are updated: each GameObject is renamed to a True or False variant
    /// according to StarMapManager.IsCanLevelUp for its type.
    /// </summary>
    public void updateLightBtn()
    {
        if (Button_FastLight.gameObject.activeSelf)
        {
            if (StarMapManager.IsCanLevelUp((int)StarMapManager.LEVEL_TYPE.FAST))
            {
                Button_FastLight.name = "FastLightTrue";
            }
            else
            {
                Button_FastLight.name = "FastLightFalse";
            }
        }
        if (Button_Light.gameObject.activeSelf)
        {
            if (StarMapManager.IsCanLevelUp((int)StarMapManager.LEVEL_TYPE.NORMAL))
            {
                Button_Light.name = "LightTrue";
            }
            else
            {
                Button_Light.name = "LightFalse";
            }
        }
    }


    protected override void OnEnable()
    {
        base.OnEnable();
        // Hides the shared UI background while this window is enabled; OnDisable shows it again,
        // so both checks guard the same object.
        if (GRoot.Instance.m_UIBg)
        {
            GRoot.Instance.m_UIBg.SetActive(false);
        }
    }
    protected override void OnDisable()
    {
        base.OnDisable();
        if (GRoot.Instance.m_UIBg)
        {
            GRoot.Instance.m_UIBg.SetActive(true);
        }
    }
}
