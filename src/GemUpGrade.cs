/*
 * Runs the gem upgrade panel inside the upgrade window. Init wires the buttons, subscribes to bag
 * count changes and fills the panel: the current gem comes from a divination table value, and the
 * next-level gem is previewed from its table row. SetSunGemCostInfo then picks two random
 * same-level gems as materials and enables the upgrade button only when all three slots are
 * filled. Clicking a material slot either opens the replace window through UIStat values or shows
 * ways to obtain gems. Bag count changes for same-level gems re-run the selection, and the upgrade
 * button sends a compose request whose reply goes to the window.
 */
using UnityEngine;
using System.Collections.Generic;
using ElviTix.TableUtility;
using com.elvitix.mo.message;

public class GemUpGrade : MonoBehaviour
{
	#region 宝石升级

	public Transform m_GemUpGradeRoot = null;                                       /// <類型：Transform，m_GemUpGradeRoot(宝石升级根节点)>
	public Transform m_GemUpGradeMagic = null;                                      /// <類型：Transform，m_GemUpGradeMagic(宝石升级仙女节点)>
	public UILabel TxtGemDescription = null;                                        /// <類型：Label，TxtGemDescription(宝石描述Label)>
	public UISprite m_GemUpGradeIcon = null;                                        /// <類型：UISprite，m_GemUpGradeIcon(选择热宝石显示Icon)>
	public UISprite m_GradeBg = null;                                               /// <類型：UISprite，m_GradeBg(宝石品质背景)>
	public UILabel m_GemUpGradeName = null;                                         /// <類型：Label，m_GemUpGradeName(选择合成宝石Label)>
	public Transform[] m_MaterialUse = null;                                        /// <類型：Transform，m_MaterialUse(材料需求区域)>
	/// <summary>
	/// Slot 0 shows the gem being upgraded, and slots 1 and 2 show the two random materials held in
	/// m_NeedChangeGem and m_RandomGem2.
	/// </summary>
	public ButtonAgent[] m_Material = null;                                        /// <類型：ButtonAgent，m_Material(材料兑换)>
	public ButtonAgent m_GemUpLvBtn = null;                                       /// <類型：ButtonAgent，m_GemUpLvBtn(升级宝石按钮)>
	public UISprite m_AllHeroAttr = null;											 /// <類型：UISprite，m_AllHeroAttr(所有英雄属性加成图标)>
	public UILabel m_AllHeroAttrDetail = null;										 /// <類型：Label，m_AllHeroAttrDetail(所有英雄属性加成区域)>
	public UILabel m_GemPlayerTip = null;                                         /// 需要角色等级
	public UILabel m_GemPlayer_lv = null;                                         /// 角色等级
	public UILabel[] m_GemContent = null;                                           /// <類型：Label[]，m_GemContent(宝石内容区域)>
	public UISprite[] m_GemSprite = null;                                           /// <類型：UISprite[]，m_GemSprite(宝石属性图标)>
	/// <summary>
	/// Built by InitGemUpGradeInfo from the current gem's higherItem, so it only previews the
	/// result and is not a bag item.
	/// </summary>
	[System.NonSerialized]
	public BagData.Item m_SelectGem = null;                                         /// 選擇的寶石	
	[System.NonSerialized]
	public BagData.Item[] m_RandomGem = null;                                       /// 隨機的寶石
	[System.NonSerialized]
	public BagData.Item m_GemLvUpInfo = null;                                       /// 寶石升級信息
	[System.NonSerialized]
	public BagData.Item m_NeedChangeGem = null;                                      /// 需要被替換的寶石
	[System.NonSerialized]
	public BagData.Item m_RandomGem2 = null;                                       /// 隨機的寶石
	/// <summary>
	/// Result of RandomItems; indices 0 and 1 feed the second and third material slots, and a null
	/// entry marks that slot as missing.
	/// </summary>
	private BagData.Item[] m_NeedUseGem = null;										// 需要的寶石
	[System.NonSerialized]
	public int m_CurClickConsumeItemId = 0;											// 当前点击材料的ID
	[System.NonSerialized]
	public BagData.Item m_SellVipGem = null;										// vip出售的宝石
	// The gems under the names the upgrade window uses: the gem it upgrades, the gem chosen to
	// change one of the materials, and which material it changes (1 or 2).
	public BagData.Item mReceiveStone { get { return m_SelectGem; } set { m_SelectGem = value; } }
	public BagData.Item mGemStoneLv { get { return m_NeedChangeGem; } set { m_NeedChangeGem = value; } }
	public BagData.Item mUpGradeStone { get { return m_RandomGem2; } set { m_RandomGem2 = value; } }
	[System.NonSerialized]
	public BagData.Item mGemStone;
	[System.NonSerialized]
	public int mChangeIndex;
	/// <summary>
	/// Found by name in Init, before anything else runs; every later method writes titles, icon
	/// counts or callbacks through it.
	/// </summary>
	private UpGradeWindow m_IptUpGradeWindow = null;								// 強化界面
	

	public void Init()
	{
		m_IptUpGradeWindow = WindowManager.Singleton.findWindow("UpGradeWindow") as UpGradeWindow;
		
		BoxCollider tmpBoxCollider = null;
		// Colliders are enabled for every slot except index 0, so only the two material slots take
		// clicks; slot 0 is also disabled by buttonEnabled later.
		for (int i = 0 ; i < m_Material.Length ; ++i)
		{
			if (i != 0)
			{
				tmpBoxCollider = m_Material[i].GetComponent<BoxCollider>();
				if (tmpBoxCollider)
				{
					tmpBoxCollider.enabled = true;
				}
			}

			MakeZero(m_Material[i].transform);
			m_Material[i].onClick = ChangeGem_Click;
		}
		m_GemUpLvBtn.onClick = GemUpLvBtn_Click;
		
		// Subscribing here and removing in OnDestroy keeps the bag from calling back into a
		// destroyed component.
		BagData.Singleton.m_DelegateOnCount.Add(onItemCountChanged);
		InitGemUpGradeInfo();
	}
	void Update()
	{
	}

	void OnDestroy()
	{
		BagData.Singleton.m_DelegateOnCount.Remove(onItemCountChanged);
	}

	private void InitGemUpGradeInfo()
	{
		// 界面大標題
		m_IptUpGradeWindow.m_TxtTitle.text = Strings.LookUpDictionary(120562);
		m_IptUpGradeWindow.m_TxtDescription.gameObject.SetActive(false);
		TxtGemDescription.gameObject.SetActive(true);
		TxtGemDescription.text = Strings.LookUpDictionary(120328);

		// 寶石升級數據
		m_GemLvUpInfo = DataManager.Singleton.TableDivination.GetValue<BagData.Item>("GEMLVUPINFO");
		TableGem gemData = TableManager.GetInstance().GetData<TableGem>(m_GemLvUpInfo.m_Define.id);
		if (null == gemData)
		{
			return;
		}
		// A negative higherItem means there is no next level, so the preview and the cost slots
		// are left unset.
		if (gemData.higherItem < 0)
		{
			return;
		}

		// 預覽寶石
		m_SelectGem = new BagData.Item(gemData.higherItem);

		TableGem gemMaxData = TableManager.GetInstance().GetData<TableGem>(m_SelectGem.m_Define.id);
		if (null == gemMaxData)
		{
			return;
		}

		{
			m_GemUpGradeName.gameObject.SetActive(true);
			m_GemUpGradeIcon.gameObject.SetActive(true);
			m_GradeBg.gameObject.SetActive(true);
			m_GemPlayerTip.gameObject.SetActive(true);
			m_GemPlayer_lv.gameObject.SetActive(true);
		}
		if (m_GemPlayerTip.gameObject.activeSelf && m_GemPlayer_lv.gameObject.activeSelf && m_GemUpGradeName.gameObject.activeSelf && m_GemUpGradeIcon.gameObject.activeSelf)
		{
			GHelper.setSprite(m_GemUpGradeIcon, m_SelectGem.m_Define.sprite);
			GHelper.setSprite(m_GradeBg, Formatter.ReflectItemBoxSpr(m_SelectGem));
			m_GemUpGradeName.text = m_SelectGem.m_No.ToString();
			string str = TableManager.GetInstance().GetData<ElviTix.TableUtility.Dictionary>(120327).chinese;
			m_GemPlayerTip.text = str.ToString();
			m_GemPlayer_lv.text = gemMaxData.needRoleLv.ToString();
		}
		
		// Attribute type 4 shows one all-hero bonus line built from attTypes[0] with grow level 0.
		// Other types fill one label per m_GemContent entry with level i + 1, so attTypes and
		// initValues must have at least that many entries, and m_GemSprite must be as long as
		// m_GemContent.
		if (gemMaxData.attType == 4)
		{
			for (int j = 0 ; j < m_GemSprite.Length ; ++j)
			{
				m_GemSprite[j].gameObject.SetActive(false);
				m_GemContent[j].gameObject.SetActive(false);
			}
			{
				m_AllHeroAttr.gameObject.SetActive(true);
				m_AllHeroAttrDetail.gameObject.SetActive(true);
			}
			m_AllHeroAttrDetail.text = string.Format("{0}: +{1}", Strings.LookUpDictionary(gemMaxData.attTypes[0]), Formatter.FormatAttValue((HeroAttType)gemMaxData.attTypes[0], ActorData.GetGrowAttributeValue((HeroAttType)gemMaxData.attTypes[0], gemMaxData.initValues[0], 0)));
		}
		else
		{
			// 寶石內容
			for (int i = 0 ; i < m_GemContent.Length ; ++i)
			{
				m_GemSprite[i].gameObject.SetActive(true);
				m_GemContent[i].gameObject.SetActive(true);
			}
			{
				m_AllHeroAttr.gameObject.SetActive(false);
				m_AllHeroAttrDetail.gameObject.SetActive(false);
			}
			for (int i = 0 ; i < m_GemContent.Length ; i ++)
			{
				m_GemContent[i].text = string.Format("{0}: +{1}", Strings.LookUpDictionary(gemMaxData.attTypes[i]), Formatter.FormatAttValue((HeroAttType)gemMaxData.attTypes[i], ActorData.GetGrowAttributeValue((HeroAttType)gemMaxData.attTypes[i], gemMaxData.initValues[i], i + 1)));
			}
		}


		// This is skipped by each early return above, so the cost slots and the upgrade button
		// keep their previous state in those cases.
		SetSunGemCostInfo(m_GemLvUpInfo);
	}

	/// <summary>
	///   <para> 设置升级宝石花费信息 </para>
	/// </summary>
	/// <param name="target"> 选中的宝石 </param>
	public void SetSunGemCostInfo(BagData.Item target)
	{
		// 获取随机消耗的宝石
		GemLevelFilter filter = new GemLevelFilter(m_GemLvUpInfo.m_GemLevel);
		List<BagData.Item> pd = new List<BagData.Item>();
		pd = BagData.Singleton.SumItems(filter);
		// One copy of the gem being upgraded is taken off its stack so that it is not also drawn
		// as a material. For example, three owned copies leave two eligible, and a single copy
		// removes the entry at index i. Iterating backwards keeps RemoveAt from skipping entries.
		for (int i = pd.Count - 1 ; i >= 0 ; i--)
		{
			if (pd[i].m_DefineId == m_GemLvUpInfo.m_DefineId)
			{
				BagData.Item it = pd[i];
				it.m_Count--;
				if (pd[i].m_Count == 0)
				{
					pd.RemoveAt(i);
				}
			}
		}

		// Asks for two random items, and the code below reads indices 0 and 1, so the result must
		// have at least two slots.
		m_NeedUseGem = BagData.Singleton.RandomItems(pd, filter, 2);
		int i_index = 0;
		// With IconCount at 1, each m_IconCounts entry set below becomes 0 or 1, meaning the
		// material is either missing or present.
		m_IptUpGradeWindow.IconCount = 1;

		// ==========================================================
		// 第1个材料框体的要求物品
		if (i_index >= 0 && i_index < m_Material.Length)
		{
			m_GemLvUpInfo = target;
			m_Material[i_index].m_Icon.gameObject.SetActive(true);
			m_Material[i_index].m_SubIcon.gameObject.SetActive(true);
			m_Material[i_index].m_Label.gameObject.SetActive(true);
			GHelper.setSprite(m_Material[i_index].m_Icon, target.m_Define.sprite);
			GHelper.setSprite(m_Material[i_index].m_SubIcon, Formatter.ReflectItemBoxSpr(target));
			m_Material[i_index].m_Label.text = TableManager.GetInstance().GetData<ElviTix.TableUtility.Dictionary>(120331).chinese.ToString();
			m_Material[i_index].buttonEnabled = false;

			m_IptUpGradeWindow.m_IconCounts[0] = Mathf.Min(m_GemLvUpInfo.m_Count, m_IptUpGradeWindow.IconCount);
		}
		i_index++;
		
		// 第2个材料框体的要求物品
		if (i_index >= 0 && i_index < m_Material.Length)
		{
			// A null second slot shows the lookup text for 120631 with no icon, and its click
			// opens the obtain-path window.
			m_NeedChangeGem = m_NeedUseGem[0];
			if (m_NeedChangeGem == null)
			{
				m_Material[i_index].m_Icon.gameObject.SetActive(false);
				m_Material[i_index].m_SubIcon.gameObject.SetActive(false);
				m_Material[i_index].m_Label.gameObject.SetActive(true);
				m_Material[i_index].m_Label.text = Strings.LookUpDictionary(120631);
			}
			else
			{
				m_Material[i_index].m_Icon.gameObject.SetActive(true);
				m_Material[i_index].m_SubIcon.gameObject.SetActive(true);
				m_Material[i_index].m_Label.gameObject.SetActive(true);
				GHelper.setSprite(m_Material[i_index].m_Icon, m_NeedChangeGem.m_Define.sprite);
				GHelper.setSprite(m_Material[i_index].m_SubIcon, Formatter.ReflectItemBoxSpr(m_NeedChangeGem));
				m_Material[i_index].m_Label.text = Strings.LookUpDictionary(120330);

				m_IptUpGradeWindow.m_IconCounts[1] = Mathf.Min(m_NeedChangeGem.m_Count, m_IptUpGradeWindow.IconCount);
			}
		}
		i_index++;

		// 第3个材料框体的要求物品
		if (i_index >= 0 && i_index < m_Material.Length)
		{
			m_RandomGem2 = m_NeedUseGem[1];
			if (m_RandomGem2 == null)
			{
				m_Material[i_index].m_Icon.gameObject.SetActive(false);
				m_Material[i_index].m_SubIcon.gameObject.SetActive(false);
				m_Material[i_index].m_Label.gameObject.SetActive(true);
				m_Material[i_index].m_Label.text = Strings.LookUpDictionary(120631);
			}
			else
			{
				m_Material[i_index].m_Icon.gameObject.SetActive(true);
				m_Material[i_index].m_SubIcon.gameObject.SetActive(true);
				m_Material[i_index].m_Label.gameObject.SetActive(true);
				GHelper.setSprite(m_Material[i_index].m_Icon, m_RandomGem2.m_Define.sprite);
				GHelper.setSprite(m_Material[i_index].m_SubIcon, Formatter.ReflectItemBoxSpr(m_RandomGem2));
				m_Material[i_index].m_Label.text = Strings.LookUpDictionary(120330);

				m_IptUpGradeWindow.m_IconCounts[2] = Mathf.Min(m_RandomGem2.m_Count, m_IptUpGradeWindow.IconCount);
			}
		}

		// The upgrade button is enabled only when all three slots hold an item, which matches the
		// null check in GemUpLvBtn_Click.
		if (m_RandomGem2 == null || m_NeedChangeGem == null || m_GemLvUpInfo == null)
		{
			m_GemUpGradeIcon.alpha = 0.6f;
			m_GemUpLvBtn.buttonEnabled = false;
		}
		else
		{
			m_GemUpLvBtn.buttonEnabled = true;
		}
	}

	private void ChangeGem_Click(GameObject gameObject)
	{
		int select = -1;
		// Maps the clicked object to a 1-based slot number. For example, the third button (index
		// 2) gives select 3, and CurChangeItem is stored as 2.
		for (int i = 0 ; i < m_Material.Length ; ++i)
		{
			if (null != m_Material[i] && m_Material[i].gameObject == gameObject)
			{
				select = i + 1;
				break;
			}
		}
		if (select < 0)
		{
			return;
		}
		// 如果两个材料不足
		if (select == 2)
		{
			if (m_NeedChangeGem == null)
			{
				ShowGetGemPath(m_GemLvUpInfo);
				return;
			}

			if (m_RandomGem2 == null)
			{
				UIStat.Instance.SetValue<int>("RandomGemItem2", 0);
			}
			else
			{
				UIStat.Instance.SetValue<int>("RandomGemItem2", m_RandomGem2.m_Define.id);
			}
			UIStat.Instance.SetValue<int>("SelectGemItem", m_GemLvUpInfo.m_Define.id);
			UIStat.Instance.SetValue<int>("RandomGemItem1", m_NeedChangeGem.m_Define.id);
			UIStat.Instance.SetValue<int>("NeedChangeGemItem", m_NeedChangeGem.m_Define.id);
			UIStat.Instance.SetValue<int>("CurChangeItem", select - 1);
		}
		// 如果3个材料不足
		else if (select == 3)
		{
			// 预览中没有商品的信息
			if (m_RandomGem2 == null)
			{
				ShowGetGemPath(m_GemLvUpInfo);
				return;
			}

			if (m_NeedChangeGem == null)
			{
				UIStat.Instance.SetValue<int>("RandomGemItem1", 0);
			}
			else
			{
				UIStat.Instance.SetValue<int>("RandomGemItem1", m_NeedChangeGem.m_Define.id);
			}
			UIStat.Instance.SetValue<int>("SelectGemItem", m_GemLvUpInfo.m_Define.id);
			UIStat.Instance.SetValue<int>("RandomGemItem2", m_RandomGem2.m_Define.id);
			UIStat.Instance.SetValue<int>("NeedChangeGemItem", m_RandomGem2.m_Define.id);
			UIStat.Instance.SetValue<int>("CurChangeItem", select - 1);
		}
		// Reached for select 1, 2 or 3 unless a missing material returned early above.
		WindowActor.Singleton.JumpToWindow("GemReplaceWindow", WindowActor.JumpType.forward, null, null);
	}

	private void GemUpLvBtn_Click(GameObject gameObject)
	{
		ElviTix.TableUtility.TableGem tItem = ElviTix.TableUtility.TableManager.GetInstance().GetData<ElviTix.TableUtility.TableGem>(m_GemLvUpInfo.m_Define.id);
		if (null == tItem)
		{
			return;
		}
		if (null == m_GemLvUpInfo || null == m_NeedChangeGem || null == m_RandomGem2)
		{
			return;
		}

		// composeItemId is the next-level id, followed by the three material ids in slot order:
		// the gem itself, then the first and the second random gem. The SCGemCompose reply is
		// handled by the window's OnLevelUpGemOver.
		com.elvitix.mo.message.CSGemCompose gemComposePacket = PacketDistributed.CreatePacket(com.elvitix.mo.message.MessageID.CSGemCompose) as com.elvitix.mo.message.CSGemCompose;
		gemComposePacket.composeItemId = tItem.higherItem;
		gemComposePacket.AddItemIds(m_GemLvUpInfo.m_Define.id);
		gemComposePacket.AddItemIds(m_NeedChangeGem.m_Define.id);
		gemComposePacket.AddItemIds(m_RandomGem2.m_Define.id);
		MainToolkit.Singleton.Request(gemComposePacket, com.elvitix.mo.message.MessageID.SCGemCompose, new MainToolkit.RecieveNetMsgBrodcast[1] { m_IptUpGradeWindow.OnLevelUpGemOver });
	}

	/// <summary>
	///   <para> 引導升級的道具 </para>
	/// </summary>
	/// <param name="gem"> 宝石 </param>
	private void ShowGetGemPath(BagData.Item gem)
	{
		// Reads ConstDefinition row 136, whose andIDArray lists the path ids to offer. Nothing is
		// shown if the row is absent.
		ElviTix.TableUtility.ConstDefinition constDef = ElviTix.TableUtility.TableManager.GetInstance().GetData<ElviTix.TableUtility.ConstDefinition>(136);
		if (null == constDef)
		{
			return;
		}

		int[] gemPathArray = GHelper.toIntArray(constDef.andIDArray);
		ItemPathWindow.SrcInfo srcInfo = new ItemPathWindow.SrcInfo(gem);
		// The gem level goes into iBoxInstID. Each path executor below shares this same srcInfo,
		// and both callers pass the gem being upgraded, not the missing material.
		srcInfo.iBoxInstID = gem.m_GemLevel;

		List<ItemPathWindow.LeadPathExecutor> pathExecutorList = new List<ItemPathWindow.LeadPathExecutor>();
		for (int i = 0 ; i < gemPathArray.Length ; i++)
		{
			ItemPathWindow.LeadPathExecutor pathExecutor = new ItemPathWindow.LeadPathExecutor(gemPathArray[i], srcInfo);
			pathExecutorList.Add(pathExecutor);
		}
		ItemPathWindow.ShowPath(pathExecutorList, WindowActor.JumpType.forward, null);
	}
	/// <summary>
	/// Only gems at the same level as the current gem trigger a refresh, and non-gem items are
	/// ignored. A refresh redraws both random materials, so slot contents can change after any such
	/// count change.
	/// </summary>
	private void onItemCountChanged(int defineid , int Id)
	{
		int GoOnIdefinId = -1;

		ElviTix.TableUtility.TableGem tTableGem = ElviTix.TableUtility.TableManager.GetInstance().GetData<ElviTix.TableUtility.TableGem>(defineid);
		if (null != tTableGem)
		{
			if (tTableGem.gemLevel == m_GemLvUpInfo.m_GemLevel)
			{
				GoOnIdefinId = defineid;
			}

			if (-1 == GoOnIdefinId)
			{
				return;
			}
			// While the window's m_PlayJzxm flag is set, the refresh is skipped.
			if (m_IptUpGradeWindow.m_PlayJzxm)
			{
				return;
			}
			SetSunGemCostInfo(m_GemLvUpInfo);
		}
	}

	/// <summary>
	/// Moves the slot's m_ItemIcon child to its parent's origin.
	/// </summary>
	void MakeZero(Transform trm)
	{
		UISprite icon = trm.Find("m_ItemIcon").GetComponent<UISprite>();
		if (icon != null)
		{
			icon.transform.localPosition = Vector3.zero;
		}
	}
	#endregion
}
