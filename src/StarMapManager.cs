/*
 * Keeps the star map screen's shared state in static fields and works out star ids, upgrade costs
 * and the upgrade request. InitStarMap must run first: it loads the per-sector block counts, the
 * cost item ids, the score arrays and the display texts that the other methods read. A star id
 * packs the hero, sector and block as hero × 10000 + sector × 100 + block, and the step helpers
 * walk ids in that order across sectors. SelectStar moves focus and sets the window's light
 * buttons. CheckLevelUp totals the cost from the hero's next star to a target, and LevelUp uses
 * its result either to show an error or to send the upgrade to the server.
 */
using System.Collections.Generic;
using UnityEngine;
using ProtocolBuffers;
using Google.ProtocolBuffers;
using com.elvitix.mo.message;
using ElviTix.TableUtility;
using Newtonsoft.Json.Linq;
using UModule.Net;
using UModule.Event;
using System.Linq;

public class StarMapManager
{
	/// <summary>
	/// SelectStar uses this window without a null check, so it has to be set before a star is
	/// selected.
	/// </summary>
	public static StarMapWindow g_starMapWindow = null;
	public static StarMapWindow window { get { return g_starMapWindow; } }

	/// <summary>
	/// Both are set by InitStarMap; MAX_STAR_LEVEL is the number of sectors.
	/// </summary>
	public static int MAX_STAR_LEVEL = 0;
	public static int MAX_STAR_ID = 0;

	public static int[] g_starsNeeded = null;

	/// <summary>
	/// Block count of each sector, stored at index sector − 1.
	/// </summary>
	public static int[] g_maxBlockNumArr = null;

	public static int[][] g_scoreStar1 = new int[4][];

    public static int g_nCurBlock = 0;
	public static ActorData g_myHero = null;
	public static ActorData CurrentSelectedHero { get { return g_myHero; } }
    //挂件相关变量
	public static int g_nCurSelectStarId = 0;
	public static StarItem g_cCurItem = null;
    //显示信息
	public static string g_showLvBlock = null;
	public static string g_showLvAtt = null;
	public static string g_showLvGold = null;
	public static string g_showLvGoldName = null;
	public static string g_showAttChange = null;
	public static string g_showAttIncrease = null;
	public static string g_showAttPercentIncrease = null;
    //颜色
	public static Color g_curStarColor = new Color(0.94117647f, 0.78431373f, 0.23529412f);

	/// <summary>
	/// Highest type-1 star id found by SelectStar's scan when the selection is cleared; 0 if it
	/// found none. Type 1 in IsCanLevelUp and LevelUp uses it as the fast-upgrade target.
	/// </summary>
	public static int g_nLastLevelUpId = 0;

	public enum LEVEL_TYPE
	{
		NORMAL = 0,
		FAST = 1,
	}

	public static StarMapWindow Instance { get { return g_starMapWindow; } }
	public static StarMapWindow Singleton { get { return g_starMapWindow; } }
	public static StarMapWindow CurrentWindow
	{
		get { return g_starMapWindow; }
		set { g_starMapWindow = value; }
	}
	public static ActorData mInstance { get { return g_myHero; } }
	public static ActorData m_choosed_hero { get { return g_myHero; } }
	public static ActorData HeroActor
	{
		get { return g_myHero; }
		set { g_myHero = value; }
	}
	public static StarItem CurrentStarItem { get { return g_cCurItem; } }
	public static StarItem previous_button { get { return g_cCurItem; } }
	// The selected star: with none, StarItem hides the light buttons.
	public static StarItem percent_win { get { return g_cCurItem; } }
	public static int currentStarId
	{
		get { return g_nCurSelectStarId; }
		set { g_nCurSelectStarId = value; }
	}
	public static int[] item_ids { get { return g_starsNeeded; } }
	public static int[] StarMapItems { get { return g_starsNeeded; } }
	public static int[][] hero_attr_types { get { return g_scoreStar1; } }
	public static int[] MAX_layer { get { return g_maxBlockNumArr; } }
	public static int MAX_LAYER_COUNT { get { return MAX_STAR_LEVEL; } }
	public static int mMaxLevel { get { return MAX_STAR_LEVEL; } }
	/// <summary>
	/// Zero-based index of the last sector.
	/// </summary>
	public static int mTopLevel { get { return MAX_STAR_LEVEL - 1; } }
	//当前显示的层，从0开始
	public static int currentLayer
	{
		get { return g_nCurBlock; }
		set { g_nCurBlock = value; }
	}
	public static int mMapLevel
	{
		get { return g_nCurBlock; }
		set { g_nCurBlock = value; }
	}
	public static Color high_color { get { return g_curStarColor; } }
	//只在前几层显示属性
	public static int MAX_SHOW_ATTR_LAYERS = 4;
	public static int prevStarId = 0;
	public static int bigStarID = 0;
	public static string line_property = null;
	public static string current_state = null;
	public static string highest = null;
	public static string passed = null;
	public static string previous_gain = null;
	/// <summary>
	/// After SelectStar's scan this holds the type of the last star scanned only, because it is
	/// reset to 0 for each star.
	/// </summary>
	public static int nLightOrGray = 0;

    //获取激活进度
	public static int GetActivedStarCount(ActorData hero)
	{
		// Adds the block number in the current sector to the full block counts of every earlier
		// sector. With sectors of 10 and 12 blocks, block 3 of sector 2 gives 3 + 10 = 13. A star
		// value of 0 gives 0.
		int nStarId = hero.m_iStar;
		int nBlock = nStarId % 100;
		int nSector = nStarId / 100 % 100; //块
		for (int i = 0; i < nSector - 1; i++)
		{
			nBlock += g_maxBlockNumArr[i];
		}
		return nBlock;
	}

	private static int NextStarIdAfter(int cur)
	{
		// Sector 0 is read as sector 1. After a sector's last block the id moves to block 1 of the
		// next sector and keeps its hero part; otherwise it adds 1. With 10 blocks in sector 1,
		// …0110 becomes …0201 and …0105 becomes …0106.
		int nSector = Mathf.Max(1, cur / 100 % 100); //块
		if (cur % 100 == g_maxBlockNumArr[nSector - 1])
		{
			return cur / 10000 * 10000 + (nSector + 1) * 100 + 1;
		}
		return cur + 1;
	}

	public static int GetCurrentStarId(ActorData hero)
	{
		if (hero == null) return 10101;
		return hero.m_iStar;
	}

	public static int GetNextStarId(ActorData hero)
	{
		int cur = GetCurrentStarId(hero);
		// A star value of 0 means no star is lit yet, so the next star is block 1 of sector 1 for
		// this hero. A null hero never reaches this branch, because GetCurrentStarId returns a
		// nonzero id for it.
		if (cur == 0)
		{
			return hero.m_csActorCfg.heroid * 10000 + 101;
		}

		return NextStarIdAfter(cur);
	}

	public static int GetPreviousStarId(int id)
	{
		if (id == 0)
		{
			return 0;
		}

		// This reverses NextStarIdAfter. Block 1 of a sector steps back to the last block of the
		// sector before, while id 0 and block 1 of sector 1 give 0. With 10 blocks in sector 1,
		// …0201 gives …0110.
		int nSector = Mathf.Max(1, id / 100 % 100); //块
		int nBlock = id % 100;

		if (nBlock == 1)
		{
			if (nSector == 1)
			{
				return 0;
			}
			else
			{
				nSector--;
				return id / 10000 * 10000 + nSector * 100 + g_maxBlockNumArr[nSector - 1];
			}
		}
		else
		{
			return id - 1;
		}
	}


	//获取星级加成属性
	public static int GetEffectAttribute(int levelId)
	{
		TableStarMap mapCurData = TableManager.GetInstance().GetData<TableStarMap>(levelId);
		TableStarMap mapPreData = TableManager.GetInstance().GetData<TableStarMap>(GetPreviousStarId(levelId));

		// Fields are compared in a fixed order and the code of the first one that grew is
		// returned, so only one attribute is reported even when several rose. The first star,
		// whose previous id 0 has no row, and a star where nothing grew both give 0.
		if (mapCurData != null && mapPreData != null)
		{
			if (mapCurData.goldbase - mapPreData.goldbase > 0)
			{
				return 110025;
			}
			else if (mapCurData.ability_3 - mapPreData.ability_3 > 0)
			{
				return 110036;
			}
			else if (mapCurData.ability_4 - mapPreData.ability_4 > 0)
			{
				return 110037;
			}
			else if (mapCurData.blockscore - mapPreData.blockscore > 0)
			{
				return 110001;
			}
			else if (mapCurData.physearn - mapPreData.physearn > 0)
			{
				return 110007;
			}
			else if (mapCurData.magearn - mapPreData.magearn > 0)
			{
				return 110008;
			}
			else if (mapCurData.dodgepercent - mapPreData.dodgepercent > 0)
			{
				return 110014;
			}
			else if (mapCurData.ability_9 - mapPreData.ability_9 > 0)
			{
				return 110047;
			}
			else if (mapCurData.ability_10 - mapPreData.ability_10 > 0)
			{
				return 110048;
			}
		}

		return 0;
	}

	public static void InitStarMap()
	{
		// The other methods index g_maxBlockNumArr and g_starsNeeded, which stay null until this
		// runs.
		g_maxBlockNumArr = GHelper.toIntArray(MainToolkit.ConstString(128));
		
		MAX_STAR_ID = MainToolkit.ConstInteger(401);
		MAX_STAR_LEVEL = g_maxBlockNumArr.Length;

        g_scoreStar1[0] = GHelper.toIntArray(MainToolkit.ConstString(130));
		g_scoreStar1[1] = GHelper.toIntArray(MainToolkit.ConstString(131));
		g_scoreStar1[2] = GHelper.toIntArray(MainToolkit.ConstString(132));
		g_scoreStar1[3] = GHelper.toIntArray(MainToolkit.ConstString(133));
		g_starsNeeded = GHelper.toIntArray(MainToolkit.ConstString(402));

		g_showLvBlock = TableManager.GetInstance().GetData<Dictionary>(120164).context;
		g_showLvAtt = TableManager.GetInstance().GetData<Dictionary>(120165).context;
        g_showLvGold = TableManager.GetInstance().GetData<Dictionary>(120166).context;
		g_showLvGoldName = TableManager.GetInstance().GetData<Dictionary>(120168).context;
		g_showAttChange = TableManager.GetInstance().GetData<Dictionary>(120169).context;
		g_showAttIncrease = TableManager.GetInstance().GetData<Dictionary>(120170).context;
		g_showAttPercentIncrease = TableManager.GetInstance().GetData<Dictionary>(120167).context;
	}

	public static void SelectStar(int starid)
	{
		SelectStar(starid, null);
	}

	public static void SelectStar(int starid, StarItem item)
	{
		// Reselecting the current star returns at once, so the buttons are not refreshed either.
		if (starid == g_nCurSelectStarId)
		{
			return;
		}

		if (null != g_cCurItem)
		{
			g_cCurItem.SetFocus(false);
		}
		g_nCurSelectStarId = starid;
		g_cCurItem = item;
		if (null != g_cCurItem)
		{
            //显示升星按钮
			switch (g_cCurItem.m_nStarType)
			{
				// Type 0 hides fast light, and types 1 and 2 show both buttons grayed; other types
				// leave the buttons as they were. updateLightBtn runs after either branch.
				case 0:
					g_starMapWindow.Button_FastLight.gameObject.SetActive(false);
					break;
				case 1:
					g_starMapWindow.Button_FastLight.gameObject.SetActive(true);
					g_starMapWindow.Button_FastLight.bGray = true;
					g_starMapWindow.Button_Light.gameObject.SetActive(true);
					g_starMapWindow.Button_Light.bGray = true;
					break;
				case 2:
					g_starMapWindow.Button_FastLight.gameObject.SetActive(true);
					g_starMapWindow.Button_FastLight.bGray = true;
					g_starMapWindow.Button_Light.gameObject.SetActive(true);
					g_starMapWindow.Button_Light.bGray = true;
					break;
			}

			g_starMapWindow.m_starMap.OnFocus();
			g_starMapWindow.ShowSelectStarWindow(true);
		}
		else
		{
			// With no selected item, the scan below looks for the highest type-1 star id. It
			// starts at index 1, so the first entry of the list is not scanned.
			g_nLastLevelUpId = 0;
			g_starMapWindow.m_starMap.LoseFocus();
			g_starMapWindow.ShowSelectStarWindow(false);

            for (int i = 1; i < g_starMapWindow.m_starMap.m_listStar.Count; i++)
			{
				nLightOrGray = 0;
                StarItem item1 = g_starMapWindow.m_starMap.m_listStar[i];
				if (item1.m_nStarType == 1)
				{
					nLightOrGray = 1;
					if (g_nLastLevelUpId < item1.m_starId)
					{
						g_nLastLevelUpId = item1.m_starId;
					}
				}
				else if (item1.m_nStarType == 2)
				{
					nLightOrGray = 2;
				}
			}

			// Fast light is shown only if the last star scanned has type 1 or 2. The single light
			// button is always hidden while nothing is selected.
			if (nLightOrGray == 1 || nLightOrGray == 2)
			{
				g_starMapWindow.Button_FastLight.gameObject.SetActive(true);
			}
			else
			{
				g_starMapWindow.Button_FastLight.gameObject.SetActive(false);
			}
			g_starMapWindow.Button_Light.gameObject.SetActive(false);
		}

        //重新刷新升级按钮状态
		g_starMapWindow.updateLightBtn();
	}

	public static int CheckLevelUp(ActorData hero, int tarLevel, bool bCheckRsc = true)
	{
		// Returns 0 if the hero can upgrade to tarLevel. It returns 1 if items or gold fall short,
		// and 3 if a row between the next star and tarLevel is missing or the hero's grade is
		// below tarLevel's limit. With bCheckRsc false only the missing-row and grade checks run.
		// If tarLevel comes before the next star, the loop does not run and nothing is owed.
		int nCostGold = 0;
		int[] nCostItemCount = new int[0];
		int[] nCostItemId = new int[0];


		for (int i = GetNextStarId(hero); i <= tarLevel; i = NextStarIdAfter(i))
		{
			TableStarMap data = TableManager.GetInstance().GetData<TableStarMap>(i);
			if (data == null)
			{
				return 3;
			}
			nCostGold += data.goldcost;
			// The cost arrays are made on the first star walked. They are sized like g_starsNeeded
			// and paired with its item ids, and goldcost1 entries at the same index are added in.
			if (nCostItemCount == null || nCostItemCount.Length == 0)
			{
				nCostItemCount = new int[g_starsNeeded.Length];
				nCostItemId = new int[g_starsNeeded.Length];
				for (int j = 0; j < g_starsNeeded.Length; j++)
				{
					nCostItemId[j] = g_starsNeeded[j];
				}
			}
			for (int j = 0; j < g_starsNeeded.Length; j++)
			{
				nCostItemCount[j] += data.goldcost1[j];
			}
		}

		for (int i = 0; i < nCostItemCount.Length; i++)
		{
			if (bCheckRsc && DataManager.Instance.m_itemManager.CountItem(nCostItemId[i]) < nCostItemCount[i])
			{
				return 1;
			}
		}

		if (bCheckRsc && (int)PlayerManager.GetInstance().m_gold < nCostGold)
		{
			return 1;
		}
        else
		{
            TableStarMap data2 = TableManager.GetInstance().GetData<TableStarMap>(tarLevel);
			if (hero.m_grade < data2.gradelimit)
			{
				return 3;
			}
		}

		return 0;
	}

	public static void GetLevelUpResource(ActorData hero, int tarLevel, out int cost, out int[] costItemCount, out int lv)
	{
		TableStarMap data;
		// Does the same walk as CheckLevelUp, filling the totals for display. If a row is missing
		// it returns the sums so far, and lv stays 0.
		cost = 0;
		costItemCount = new int[g_starsNeeded.Length];
		lv = 0;

		for (int i = GetNextStarId(hero); i <= tarLevel; i = NextStarIdAfter(i))
		{
			data = TableManager.GetInstance().GetData<TableStarMap>(i);
			if (data == null)
			{
				return;
			}
			cost += data.goldcost;
			for (int j = 0; j < data.goldcost1.Length; j++)
			{
				costItemCount[j] += data.goldcost1[j];
			}
		}

		TableStarMap data2 = TableManager.GetInstance().GetData<TableStarMap>(tarLevel);
		lv = data2.gradelimit;
	}

	//判断是否可以升星
	public static bool IsCanLevelUp(int type)
	{
		int nMax = 0;
		// Type 1 targets g_nLastLevelUpId, falling back to the hero's next star when that id is 0
		// or sits just before the next star. Other types target the selected star. The result is
		// true unless CheckLevelUp returns 1 or 3.
		if (type == 1)
		{
            nMax = g_nLastLevelUpId;
			if (nMax == 0 || nMax + 1 == StarMapManager.GetNextStarId(g_myHero))
			{
				nMax = StarMapManager.GetNextStarId(StarMapManager.g_myHero);
			}
		}
		else
		{
			nMax = StarMapManager.g_nCurSelectStarId;
		}

		switch (StarMapManager.CheckLevelUp(StarMapManager.g_myHero, nMax))
		{
			case 1:
				return false;
			case 3:
				return false;
			case 2:
			default:
				return true;
		}
	}

	//升星
	public static void LevelUp(int type)
	{
		// For a fast upgrade the selection jumps forward to g_nLastLevelUpId, with the same
		// fallback as IsCanLevelUp. This sets the field directly, without SelectStar, so focus and
		// buttons are not updated.
		if (type == 1 && StarMapManager.g_nCurSelectStarId <= g_nLastLevelUpId)
		{
			StarMapManager.g_nCurSelectStarId = g_nLastLevelUpId;
			if (StarMapManager.g_nCurSelectStarId == 0 || StarMapManager.g_nCurSelectStarId + 1 == StarMapManager.GetNextStarId(g_myHero))
			{
				StarMapManager.g_nCurSelectStarId = StarMapManager.GetNextStarId(StarMapManager.g_myHero);
			}
		}

		// On failure an error message is shown and nothing is sent. Otherwise the hero id and
		// target star go to the game server, and the hero's local star is left unchanged here.
		switch (StarMapManager.CheckLevelUp(StarMapManager.g_myHero, StarMapManager.g_nCurSelectStarId))
		{
			case 1:
				MsgCenter.ShowMessageIgnoreSame((int)ERRORCODE.ERR_STARMAP_HERO_RSC_NOT_ENOUGH, new string[0]);
				break;
			case 3:
				MsgCenter.ShowMessageIgnoreSame((int)ERRORCODE.ERR_STARMAP_HERO_GRADE_NOT_ENOUGH, new string[0]);
				break;
			case 2:
			default:
				var sendMsg = PacketDistributed.CreatePacket(MessageID.CSUpdateStarMap) as CSUpdateStarMap;
				sendMsg.SetHeroId(StarMapManager.g_myHero.m_iHeroID);
				sendMsg.SetStarId(StarMapManager.g_nCurSelectStarId);
				NetworkManager.m_NetClient.SendToGameServer((int)sendMsg.getMessageID(), sendMsg);
				break;
		}
	}
}
