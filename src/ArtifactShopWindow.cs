/*
 * Lists the artifact store's goods in a grid, skipping goods for pets already owned, then appends
 * one locked placeholder per lockedArtifacts entry. Picking a placeholder shows an unlock-failure
 * message, and picking available goods starts the purchase. A player-data listener, added in Start
 * and removed in OnDestroy, refreshes the coin, diamond and guild-feat labels. IsArtifactCanUnlock
 * checks an artifact's need list against owned pets.
 */
using UnityEngine;
using System;
using ElviTix.Manager;
using ElviTix.Store;
using ElviTix;
using System.Collections.Generic;
using ElviTix.Sociaty;
using ElviTix.TableUtility;
using com.elvitix.mo.message;

public class ArtifactShopWindow : ShopWindow
{
	public const string ModuleName = "ArtifactShopWindow";
	public override string GetModuleName { get { return ModuleName; } }


	public UILabel coinLabel;
	public UILabel diamondLabel;
	public UILabel joyLabel;
	public UILabel featLabel;


	public UnityEngine.Object artifactItem;
	public string[] lockedArtifacts;

	protected override void Start()
	{
		base.Start();

		GoodsGridItem selectItem = null;
		List<GoodsObject> goodsList = null;
		coinLabel.text = PlayerManager.GetInstance().MyCurrency.ToString();
		diamondLabel.text = PlayerManager.GetInstance().MyDiamond.ToString();
		featLabel.text = SociatyManager.Instance.sociatyInfo.GangFeats.ToString();

		GoodsManager.Instance.GoodsType = (ushort)GOODSTYPE.GOODSTYPE_STORE_ARTIFACT;
		descLabel.text = GameStore.StoreName((int)GOODSTYPE.GOODSTYPE_STORE_ARTIFACT);
		goodsList = GoodsManager.Instance.FindGoods(new GoodsShopFitler((ushort)GOODSTYPE.GOODSTYPE_STORE_ARTIFACT, false));
		for (int i = 0; i < goodsList.Count; i++)
		{
			GoodsObject go = goodsList[i];
			// The goods id divided by 100 is the pet id, so goods 302 are hidden when pet 3 is
			// owned.
			if(PetManager.GetInstance().FindPet(go.prototype.id / 100)!= null)
				continue;

			GoodsGridItem goods = m_Grids.AddItem(MainToolkit.NameAs("A", go.prototype.index), goodItem) as GoodsGridItem;
			goods.SetGoods(go);
			if (goods.GetGoods().prototype.id == StoreShowID)
			{
				selectItem = goods;
			}
		}

		//放入未开启

		for (int i = 0; i < lockedArtifacts.Length; i++)
		{
			// ArtifactLockGriditem.Init parses each entry, so it must have the form
			// stringId|spriteName.
			ArtifactLockGriditem item = m_Grids.AddItem(MainToolkit.NameAs("B", i), artifactItem) as ArtifactLockGriditem;
			item.Init( lockedArtifacts[i]);
		}

		m_Grids.ItemCallback = OnGoodsSelected;
		m_Grids.Reposition(false, new GridSupport.DefaultCompare(), true, false);
		// The preselected goods are selected only when unique. StoreShowID is reset to -1 either
		// way, so the preselection applies once.
		if (null != selectItem)
		{
			AbyssGoodsItem goods = selectItem as AbyssGoodsItem;
			if (goods.GetGoods().uniqueness)
			{
				int select = m_Grids.FindActiveIndex(selectItem.gameObject);
				m_Grids.Select(select);
			}
			StoreShowID = -1;
		}
		PlayerManager.GetInstance().Listeners.Add(new IData.OnDataChanged(onPlayerDataChange));
		NofityUsePockets();
	}

	private void OnGoodsSelected(int itemIdx)
	{
		if (m_Grids.SelectedItem is ArtifactLockGriditem)
		{
			MsgCenter.ShowMessageIgnoreSame((int)MsgcodeTable.FAIL_ARTIFACT_UNLOCK);
			return;
		}

		AbyssGoodsItem item = m_Grids.SelectedItem as AbyssGoodsItem;
		m_goods = item.GetGoods();

		if (!item || item.soldOutImg.gameObject.activeSelf || item.disableImg.gameObject.activeSelf)
			return;

		if (m_goods != null)
		{
			goodWindow.BuyGoods(m_goods);
		}
	}

	/// <summary>
	/// This empty override means the base class's Update does not run for this window.
	/// </summary>
	protected override void Update()
	{
	}

	protected override void OnDestroy()
	{
		PlayerManager.GetInstance().Listeners.Remove(new IData.OnDataChanged(onPlayerDataChange));
		base.OnDestroy();
	}

	private void onPlayerDataChange(int key, System.Object p)
	{
		switch ((PlayerAttType)key)
		{
			case PlayerAttType.player_coin:
				coinLabel.text = PlayerManager.GetInstance().MyCurrency.ToString();
				break;
			case PlayerAttType.player_diamond:
				diamondLabel.text = PlayerManager.GetInstance().MyDiamond.ToString();
				break;
			case PlayerAttType.player_gang_feats:
				featLabel.text = SociatyManager.Instance.sociatyInfo.GangFeats.ToString();
				break;
		}
	}

	public void OnBuyResultHandle()
	{
		//成功关闭窗口
		ShopWindow.m_humanWindow.CloseWindowTotally(ModuleName, false);
	}


	public static bool IsArtifactCanUnlock(ArtifactBase artifactAttr, out string reason)
	{
		// reason gets its heading even when true is returned.
		reason = Strings.LookUpDictionary(241181) +"\n";
		string str = artifactAttr.needId;
		if (string.IsNullOrEmpty(str))
		{
			return true;
		}
		// needId splits on ';' into conditions, and MainToolkit.StringToIntArray turns each into
		// ints: a base id, then a level.
		string[] vals = str.Split(';');
		
		List<int[]> tmpvs = new List<int[]>();

		for (int i = 0; i < vals.Length; i++)
		{
			int[] conditionIds = MainToolkit.StringToIntArray(vals[i]);
			tmpvs.Add(conditionIds);
			// The name comes from that artifact's lowest-quality row, so 302 - 2 + 1 gives 301.
			ArtifactBase allowArtiBase = TableManager.GetInstance().GetData<ArtifactBase>(conditionIds[0] - (conditionIds[0]%100 ) + 1);  //最低品质圣器id
			reason += (Strings.DefaultComplateStr(Strings.LookUpDictionary(241180), "artiName", Strings.LookUpDictionary(allowArtiBase.Name), "quality", conditionIds[0]%100, "lv", conditionIds[1]));
			if (i < vals.Length - 1)
			{
				reason += "\n";
			}
		}

		for (int j = 0; j < tmpvs.Count; j++)
		{
			int[] tmpv = tmpvs[j];
			// Each condition needs pet base/100 at quality of at least base%100 and at least the
			// given level. The first unmet condition returns false.
			PetData condition = PetManager.GetInstance().FindPet(tmpv[0]/100);
			if (condition == null)
			{
				return false;
			}
			else
			{
				if (condition.petQuality >= tmpv[0]%100 && condition.petLevel >= tmpv[1])
					continue;
				else
					return false;
			}
		}
		return true;
	}
};
