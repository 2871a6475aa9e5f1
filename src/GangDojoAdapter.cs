/*
 * Drives the gang dojo skill-upgrade window. Start fills the gang level, gold and contribution
 * labels, builds one grid item per member skill, and subscribes to the skill-upgraded and
 * member-quit events. Selecting a skill switches the visible panels and plays tweens. UpdateSkill
 * and ChangeCurrentValue fill the detail labels, and each takes a tweener argument but is called
 * directly with null when no tween is assigned. Upgrade_Click checks the level, gold and
 * contribution of the next skill level before asking the gang to upgrade. A skill-upgraded event
 * only sets a flag, and the next Update then refreshes the grid, the detail view and the totals.
 */
using UnityEngine;
using ElviTix.Sociaty;
using com.elvitix.mo.message;

public class GangDojoAdapter : WindowAdapter {
  public UILabel levelLabel;
  public UILabel globalGoldNumLabel;
  public UILabel globalCorporationValueNumLabel;
  public UILabel upgradeNeedGoldNumLabel;
  public UILabel payContributionLabel;
  public UISprite srcSkillIcon;
  public UILabel srcSkillName;
  public UILabel srcSkillValue;
  public UILabel nextSkillValue;
  public UISprite srcSkillLevelBox;
  public UILabel srcSkillInfo;
  public BinaryControl levelIcon;
  public ButtonAgent upgradeButton;
  public UILabel[] skillValueLabels;
  public UILabel totalValueLabel;
  public GridSupport gridSupport;  

  public TweenCtrl skillContentCtrl;
  public Transform initContentPanel;
  public Transform skillContentPanel;
  public ButtonAgent btNoticePresident;

  /// <summary>
  /// Set from the event callback and cleared in Update, so the refresh runs at most once per frame
  /// however many events arrive.
  /// </summary>
  private bool hasSkillUpgradedEvent=false;
  /// <summary>
  /// The value -1 means nothing has been selected yet, which sends the first selection down a
  /// separate path in OnSkillSelected.
  /// </summary>
  private int selectedIndex = -1;

  void Start () {
    GangMember frontUser = SociatyManager.SINGLETON.myself;
    SociatyGang gang = frontUser.sociatyInfo;

    if(levelIcon) {
      levelIcon.index = gang.corporation.levelIndex;
    }

    if(levelLabel) {
      levelLabel.text = gang.corporation.level.ToString();
    }

    if(globalGoldNumLabel) {
      globalGoldNumLabel.text = PlayerManager.GetInstance().gold.ToString();
    }

    if (globalCorporationValueNumLabel)
    {
      globalCorporationValueNumLabel.text = frontUser.personalContribution.ToString();
    }

    if(upgradeButton) {
      upgradeButton.btnListener = this.Upgrade_Click;
    }

    if(btNoticePresident)
    {
      btNoticePresident.btnListener = this.NoticePresident_Click;
      // The notice-president button is shown only to members who lack the upgrade_building
      // permission.
      btNoticePresident.gameObject.SetActive(!frontUser.HasPermission(GangCMDID.upgrade_building));
    }

    if(gridSupport)
    {
      GridItem item;
      for(int i=0;i<frontUser.SkillCount();i++)
      {
        // Items are named "s0", "s1" and so on; initIcon is true only here, so later refreshes
        // leave the icons alone.
        item = gridSupport.AddItem("s"+i);
        SetSkillNode(item.transform,frontUser.SkillAt(i),true);
      }
      gridSupport.Reposition(false,new GridSupport.DefaultCompare(),true,false);
      gridSupport.selectedListener = OnSkillSelected;
      // Selecting -1 leaves nothing chosen, because OnSkillSelected returns on negative indexes.
      gridSupport.Select(-1);
    }


    // Each listener here has a matching removal in OnDestroy.
    SociatyManager.SINGLETON.AddEventListener(Event_SkillUpgraded, GangEvent.skill_upgraded);
    SociatyManager.SINGLETON.AddEventListener(Event_QuitGang, GangEvent.quit_member);

    if (skillContentPanel)
    {
      skillContentPanel.gameObject.SetActive(true);
    }

    if(initContentPanel)
    {
      initContentPanel.gameObject.SetActive(false);
    }

    // Fills at most four labels from the gang's skills. Ids below 4 show as a percent, so a
    // development of 0.25 shows "25%". Other ids round to a whole number, so 12.6 shows "13".
    for (int i = 0; i < Mathf.Min(4, skillValueLabels.Length); ++i)
    {
      if (skillValueLabels[i] == null) continue;
      GangSkill gangSkill =  SociatyManager.SINGLETON.myGang.SkillAt(i); 
      if (gangSkill.skillId < 4)
      {
        skillValueLabels[i].text = string.Format("{0:0%}", gangSkill.development);
      }
      else
      {
        skillValueLabels[i].text = string.Format("{0:0}", gangSkill.development); 
      }
    }


    if (totalValueLabel)
    {
      float totalvalue= 0;
      for (int i = 0; i < frontUser.SkillCount (); ++i) {
        GangSkill skill =  frontUser.SkillAt (i);
        totalvalue+=skill.level;
	  }
      // Sums the member's skill levels and divides by 90; for example, levels totalling 45 show
      // "50%".
      totalValueLabel.text = string.Format("{0:0%}", totalvalue/90.0f);

    }

  }

  void OnDestroy() {
    SociatyManager.SINGLETON.RemoveEventListener (Event_QuitGang, GangEvent.quit_member);
    SociatyManager.SINGLETON.RemoveEventListener(Event_SkillUpgraded, GangEvent.skill_upgraded);
  }

  void Update() {
    if(hasSkillUpgradedEvent) {
      hasSkillUpgradedEvent = false;
      UpdateState();
    }
  }

  private void SetSkillNode(Transform node, GangSkill skill, bool initIcon=false)
  {
    if(!node)
      return;

    // The names are looked up in array order, so index 0 is the name label and index 1 the level
    // label; each entry is tested before use.
    UILabel[] los = ComponentToolkit.FindChildrenCaseName<UILabel>(node, new string[] { "txtName","txtLevel" });

    if(los[0]) {
      los[0].text = skill.name;
    }

    if(los[1]) {
      // The level text is wrapped in color markup, green-coded "53f698" when the gang can upgrade
      // the skill and "f3586e" otherwise. For example, level 3 against a critical level of 5
      // renders "[53f698]3/5[-]".
      los[1].text = string.Format("[{0}]{1}/{2}[-]", 
        SociatyManager.SINGLETON.myGang.CanUpgradeSkill(skill.skillId) ? "53f698" : "f3586e",
        skill.level, SociatyManager.SINGLETON.gang.corporation.CriticalSkillLV(skill.skillId));
    }

    if(initIcon) {
      UISprite[] ss = ComponentToolkit.FindChildrenCaseName<UISprite>(node, new string[] { "sprIcon","IconBox" });
      if(ss[0])
        GHelper.setSprite(ss[0], skill.iconResId);

      if(ss[1]) 
        GHelper.setSprite(ss[1], Formatter.ReflectLevelBoxSpr(skill.skLevel));
    }

    // This parameter is declared before the loop below, where each tip rebuilds its name from its
    // template.
    UIParamsPool.instance.Declare("gskill_id", skill.skillId+1);
    var tp = node.GetComponentsInChildren<TipView>(true);
    for(int i=0;i<tp.Length;++i)
    {
      tp[i].ChangeName(Strings.DefaultComplateStr(tp[i].m_TipName));
    }
  }

  public void OnSkillSelected(int index)
  {
    // Negative indexes and re-selecting the current skill are ignored.
    if(index < 0 || index==this.selectedIndex)
      return;

    // On the first selection the panels swap and the tween plays backward. Later selections play a
    // round trip, or, when no tween is assigned, fill the details at once through UpdateSkill.
    if(selectedIndex == -1) {
      selectedIndex = index;
      if (initContentPanel && !initContentPanel.gameObject.activeSelf)
      {
        initContentPanel.gameObject.SetActive(true);
      }
      
      if(skillContentPanel && skillContentPanel.gameObject.activeSelf)
      {
        skillContentPanel.gameObject.SetActive(false);
      }

     if(skillContentCtrl) {
        skillContentCtrl.PlayForback();
      }
    }
    else {
      selectedIndex = index;
      if(skillContentCtrl) {
        skillContentCtrl.PlayRound();
      }
      else {
        UpdateSkill(null);
      }
    }
  }

  private void Upgrade_Click(GameObject go) {
    // An upgrade needs an active grid item; without one, the click does nothing.
    if(!gridSupport || gridSupport.activeIndex<0)
      return;


    GangMember myMem = SociatyManager.SINGLETON.myself;
    SociatyGang gang =  myMem.sociatyInfo;
    // Every check below uses the requirements of the next level, not the current one.
    GangSkill skill = myMem.SkillAt(gridSupport.activeIndex).next;

    if(   gang.corporation.level < skill.corp_level_limit) {
        MsgCenter.ShowMessageIgnoreSame(5822);
      return;
    }

    // A gold shortfall opens coin purchase for the difference; for example, needing 500 with 320
    // held calls BuyCoin(180).
    if(skill.gold > (int)PlayerManager.GetInstance().gold)
    {
      PropShopWindow.BuyCoin(skill.gold - (int)PlayerManager.GetInstance().gold);

      return;
    }

    if(skill.up_need_corporation > myMem.personalContribution)
    {
      MsgCenter.ShowMessageIgnoreSame(5819);
      return;
    }

    // The same active index whose next level passed all three checks is sent here.
    SociatyManager.SINGLETON.myGang.UpgradeSkill(gridSupport.activeIndex);
  }

  /// <summary>
  /// Only sets the flag, so the refresh is deferred to Update.
  /// </summary>
  void Event_SkillUpgraded(GangEvent type, System.Object obj, params System.Object[] sender) {
    hasSkillUpgradedEvent = true;
  }

  private void UpdateState() {
    if(gridSupport)
    {
      // Refreshes each grid item by position from the gang's skills, without touching icons.
      for(int i=0;i<gridSupport.itemCount;i++)
      {
        SetSkillNode(gridSupport.GetActiveItem(i).transform,SociatyManager.SINGLETON.myGang.SkillAt(i));
      }
    }

    // With an upgrade-button tween it plays forward; otherwise the detail view is updated
    // directly.
    if(upgradeButton && upgradeButton.m_Tween) {
      upgradeButton.m_Tween.PlayForward();
    }
    else {
      ChangeCurrentValue(null);
    }

      if(globalGoldNumLabel)
      {
        globalGoldNumLabel.text = PlayerManager.GetInstance().gold.ToString();
      }

      if (globalCorporationValueNumLabel)
      {
        globalCorporationValueNumLabel.text = SociatyManager.SINGLETON.myGang.personalContribution.ToString();
      }
  }

  void Event_QuitGang (GangEvent type, System.Object sender, params System.Object[] paras) {
    // The first extra argument is expected to be a GangMember, and the window closes only when
    // that member is the player.
    GangMember mem = paras[0] as GangMember;
    if (mem != null && mem.isMyself) {
      WindowActor.instance.CloseWindowTotally (GangConst.RETURN_WINDOW_ON_DISMISSION);
    }
  }

  private void ChangeCurrentValue (TweenCtrl.Tweener t) {
    // Returns early when no grid item is active.
    if (gridSupport.activeIndex< 0) return;

    GangMember myMem = SociatyManager.SINGLETON.myself;

     // Reads the member's skill at the grid's active index, whereas UpdateSkill reads the gang's
     // skill at selectedIndex.
     GangSkill gangSkill =   myMem.SkillAt (gridSupport.activeIndex);
    GangSkill next = gangSkill.next;
    if (srcSkillIcon) {
      GHelper.setSprite (srcSkillIcon, gangSkill.iconResId);
    }

    if (srcSkillLevelBox) {
      GHelper.setSprite (srcSkillLevelBox, Formatter.ReflectLevelBoxSpr(gangSkill.skLevel));
    }
    if (srcSkillName)
    {
      srcSkillName.text = gangSkill.name;
    }
    if (srcSkillInfo)
    {
      srcSkillInfo.text = gangSkill.info;
    }
    if (upgradeNeedGoldNumLabel)
    {
      upgradeNeedGoldNumLabel.text = next.gold.ToString();
    }
    if (payContributionLabel)
    {
      payContributionLabel.text = next.up_need_corporation.ToString();
    }

    if (srcSkillValue)
    {
      // The current skill's id picks the format for both the current and the next value.
      if (gangSkill.skillId < 4)
      {
        srcSkillValue.text = string.Format("{0:0%}", gangSkill.development);
      }
      else {
        srcSkillValue.text = string.Format("{0:0}", gangSkill.development);
      }
    }

    if (nextSkillValue)
    {
      if (gangSkill.skillId < 4)
      {
        nextSkillValue.text = string.Format("{0:0%}", next.development);
      }
      else {
        nextSkillValue.text = string.Format("{0:0}", next.development);
      }
    }

  }
  void UpdateSkill(TweenCtrl.Tweener b)
  {
    // Relies on OnSkillSelected having set selectedIndex before this runs.
    GangSkill gangSkill = SociatyManager.SINGLETON.myGang.SkillAt(this.selectedIndex);
    GangSkill next = gangSkill.next;
    
    
    
    if(srcSkillIcon) {
      GHelper.setSprite(srcSkillIcon, gangSkill.iconResId);
    }

    if(srcSkillLevelBox) {
      GHelper.setSprite(srcSkillLevelBox, Formatter.ReflectLevelBoxSpr(gangSkill.skLevel));
    }
    if (srcSkillName)
    {
      srcSkillName.text = gangSkill.name;
    }
    if (srcSkillInfo)
    {
      srcSkillInfo.text = gangSkill.info;
    }
    if (upgradeNeedGoldNumLabel)
    {
      upgradeNeedGoldNumLabel.text = next.gold.ToString();
    }
    if (payContributionLabel)
    {
      payContributionLabel.text = next.up_need_corporation.ToString();
    }

    if (srcSkillValue)
    {
      if (gangSkill.skillId < 4)
      {
        srcSkillValue.text = string.Format("{0:0%}", gangSkill.development);
      }
      else
      {
        srcSkillValue.text = string.Format("{0:0}", gangSkill.development); 
      }
    }

    if (nextSkillValue)
    {
      if (gangSkill.skillId < 4)
      {
        nextSkillValue.text = string.Format("{0:0%}", next.development);
      }
      else
      {
        nextSkillValue.text = string.Format("{0:0}", next.development);
      }
    }

  }

  private void NoticePresident_Click(GameObject go)
  {
    // Without a gang leader (supreme) nothing happens.
    var presiGang = SociatyManager.SINGLETON.gang.supreme;
    if (presiGang == null)
      return;
    //跳转到聊天界面
    WindowActor.instance.JumpToWindow("ChatWindow", WindowActor.JumpType.popup, null);
    ChatWindow chat_wd = WindowActor.instance.GetWindow("ChatWindow") as ChatWindow;
    if (chat_wd)
    {
      var chatData = DataManager.instance.chatDataList;
      // An existing chat contact is reused, or a new one is built from the leader's id, name,
      // level and online state, with 1 for online and 0 otherwise.
      var cted = chatData.getContacter(presiGang.id);
      if (cted == null)
      {
        FriendInfo mmb = new FriendInfo();
        mmb.roleId = presiGang.id;
        mmb.roleName = presiGang.name;
        mmb.online = presiGang.isOnLine ? 1 : 0;
        mmb.RoleLev = presiGang.level;
        cted = chatData.addContacter(mmb);
      }
      chat_wd.switchChat(ChatData.ChatType.Private, cted);
    }
  }
}
