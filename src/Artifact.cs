/*
 * Wraps one artifact's state: an ArtifactAttr holding id, quality, level and origin, plus a
 * level-up row and a next-quality row looked up in the table manager. Update rebuilds that state
 * from a server ArtifactInfo and reports rises in quality or level to the task provider and to an
 * optional callback. CanLevelUp and CanUpgrade compare the rows' costs with the bag and the
 * player's currency. TempArtifactAttr previews the state one step ahead.
 */
using UnityEngine;
using com.elvitix.mo.message;
using ElviTix.TableUtility;

public class Artifact
{
	public Artifact(ArtifactInfo info)
	{
		Update(info, null);
	}

	/// <summary>
	/// The level-up row uses the base id as its key, and the upgrade row uses the next key, so base
	/// id 301 reads rows 301 and 302. Both rows stay null when there is no base row, which leaves
	/// IsArtifactValid false.
	/// </summary>
	public Artifact(int baseid, int quality, int origin)
	{
		_artifactAttr = new ArtifactAttr(baseid, quality, origin);
		if (_artifactAttr.SafeArtifactBase != null)
		{
			_levelUpTable = TableManager.GetInstance().GetDataByKey(typeof(ArtifactLevelUp), artifactBaseId) as ArtifactLevelUp;
			_upgradeTable = TableManager.GetInstance().GetData<ArtifactLevelUp>(artifactBaseId + 1);
		}
	}

	// The artifact's state under the names its callers use.
	public ArtifactAttr artiAttr { get { return ArtifactAttr; } }
	public ArtifactAttr artifactAttr { get { return ArtifactAttr; } }
	public ArtifactAttr nextArtiAttr { get { return TempArtifactAttr; } }
	public int level { get { return artifactLevel; } }
	public int lvl { get { return artifactLevel; } }
	public int grade { get { return artifactQuality; } }
	public int quality { get { return artifactQuality; } }
	public int artiId { get { return ArtifactId; } }
	public int instanceID { get { return ArtifactId; } }
	public int artifactIndex { get { return ArtifactId; } }
	public ArtifactBase artiType { get { return artifactBase; } }
	public ArtifactLevelUp levelUpData { get { return levelUpTable; } }
	public ArtifactLevelUp levelConfig { get { return levelUpTable; } }
	public ArtifactLevelUp upgradeData { get { return upgradeTable; } }
	public ArtifactBase config { get { return artifactBase; } }
	public string name { get { return Name; } }
	public string artiIcon { get { return SpriteName; } }
	public string modelResPath { get { return ModelName; } }
	public bool isValid { get { return IsArtifactValid; } }
	public ArtifactLevelUp upgradeCost { get { return upgradeTable; } }
	public int maxGrade { get { return artifactOrigin; } }
	public int typeId { get { return ArtifactId; } }
	public int holdWindow { get { return ArtifactId; } }
	public string acquire { get { return NameDesc; } }
	public ArtifactInfo artifactInfo { get { return NetAttr; } }
	public bool isGot { get { return _isArtifactStateValid; } }
	public bool isUnlocked { get { return _isArtifactStateValid; } }
	public bool opened { get { return _isArtifactStateValid; } }
	/// <summary>
	/// artifactSkill reads artifactBase with no null check, so skillName and skillDescript need an
	/// artifact whose base row exists.
	/// </summary>
	public string skillName { get { return artifactSkill.name; } }
	// The rise to the next quality's price (ArtifactCostView, the upgrade cost button's).
	public ArtifactLevelUp CostItems { get { return upgradeTable; } }
	public ArtifactLevelUp CostMoney { get { return upgradeTable; } }
	public SkillMsg skillDescript { get { return artifactSkill; } }
	public SkillMsg auraDescript { get { return artifactSuperSkill; } }
	public ArtifactAttr mData { get { return ArtifactAttr; } }
	public ArtifactAttr BaseAttribute { get { return ArtifactAttr; } }
	public ArtifactAttr mFight { get { return ArtifactAttr; } }
	public bool isUnlockByStartBreak { get { return artifactBase != null && artifactBase.unlockByStarBreak != 0; } }
	public int unlockLHandle { get { return artifactBase != null ? artifactBase.unlockLeadPath : 0; } }
	// An artifact of this type and quality can be had when its rows exist.
	public bool unlockable { get { return IsArtifactValid; } }
	public string skillAnimation { get { return artifactBase != null ? artifactBase.skillAnimation.ToString() : string.Empty; } }
	public int skillEffectId { get { return artifactBase != null ? artifactBase.NormalSkill : 0; } }
	public int preSkillEffectId { get { return artifactBase != null ? artifactBase.UniqueSkill[ArtifactAttr.Originality] : 0; } }

	public ArtifactAttr ArtifactAttr
	{
		get { return _artifactAttr; }
	}

	public bool isLock
	{
		// Needs both server data received through Update and the player's FUNC_ARTIPURIFY
		// function. ArtifactManager counts only artifacts passing this test in its sums, checks
		// and lists.
		get { return _isArtifactStateValid && PlayerManager.GetInstance().HasAnyFunc((uint)FUNCTYPE.FUNC_ARTIPURIFY); }
	}

	public ArtifactAttr TempArtifactAttr
	{
		// Below the base row's MaxLevel, this is the same row one level up. At MaxLevel with an
		// upgrade row, it is quality + 1 at the same level. Otherwise it is the current attribute,
		// and an invalid artifact yields an empty ArtifactAttr.
		get {
			if (!IsArtifactValid)
				return new ArtifactAttr();

			if (artifactLevel < artifactBase.MaxLevel)
				return new ArtifactAttr(artifactBase, artifactLevel + 1);

			if (isLockForUpgrade)
				return new ArtifactAttr(ArtifactId, artifactQuality + 1, artifactLevel);

			return ArtifactAttr;
		}
	}

	public bool isLockForUpgrade
	{
		get { return upgradeTable != null; }
	}

    /// <summary>
    /// 圣器基础表
    /// </summary>
	public ArtifactBase artifactBase
	{
		get { return _artifactAttr.SafeArtifactBase; }
	}

	public int artifactId
	{
		get {
			// At level 1 the base row's Originality is used directly. Otherwise the row keyed
			// quality*100+1 is read, so quality 2 reads row 201, and 0 is returned if that row is
			// missing.
			if (artifactLevel == 1 && artifactBase != null)
				return artifactBase.Originality;
			int aid = artifactQuality * 100 + 1;
			ArtifactBase ab = TableManager.GetInstance().GetData<ArtifactBase>(aid);

			return ab != null ? ab.Originality : 0;
		}
	}

	public int artifactBaseId
	{
		get { return _artifactAttr.ArtifactBaseId; }
	}

	public int ArtifactId
	{
		get { return _artifactAttr.ArtifactId; }
	}

	public int artifactLevel
	{
		get { return _artifactAttr.ArtifactLevel; }
	}

	public int artifactQuality
	{
		get { return _artifactAttr.Quality; }
	}

	public int artifactOrigin
	{
		get { return _artifactAttr.Origin; }
	}

	public ArtifactLevelUp levelUpTable
	{
		get { return _levelUpTable; }
	}

	public ArtifactLevelUp upgradeTable
	{
		// Origin acts as the quality cap. With quality 3 and origin 3 this is null even if the
		// next row exists, which blocks CanUpgrade and the quality step in TempArtifactAttr.
		get { return artifactQuality >= artifactOrigin ? null : _upgradeTable; }
	}

	public bool IsArtifactValid
	{
		get { return artifactBase != null && levelUpTable != null; }
	}

	public string Name
	{
		get { return artifactBase != null ? Strings.LookUpDictionary(artifactBase.Name) : string.Empty; }
	}

	public string SpriteName
	{
		get { return artifactBase != null ? artifactBase.ShowSprite : string.Empty; }
	}

	public string ModelName
	{
		get { return artifactBase != null ? artifactBase.Prefab : string.Empty; }
	}

	public string NameDesc
	{
		get { return artifactBase != null ? Strings.LookUpDictionary(artifactBase.OpenDesc) : string.Empty; }
	}

	public SkillMsg artifactSkill
	{
		get { return new SkillMsg(artifactBase.NormalSkill); }
	}

	public SkillMsg artifactSuperSkill
	{
		get { return new SkillMsg(artifactBase.UniqueSkill[ArtifactAttr.Originality]); }
	}

	public ArtifactInfo NetAttr
	{
		get
		{
			ArtifactInfo info = new ArtifactInfo();
			info.id = ArtifactId;
			info.quality = artifactQuality;
			info.level = artifactLevel;
			return info;
		}
	}

	/// <summary>
	/// Checks amounts the caller supplies: the first against ItemNum1, the second against ItemNum2
	/// and the third against OriMaterial. Each check passes on equality, so exactly the required
	/// amount is enough.
	/// </summary>
	public bool CanLevelUp(int goldCost, int itemCount, int itemLowCount)
	{
		if (!IsArtifactValid)
			return false;

		if (artifactLevel >= artifactBase.MaxLevel)
			return false;

		if (goldCost < levelUpTable.ItemNum1)
			return false;
		if (itemCount < levelUpTable.ItemNum2)
			return false;
		if (itemLowCount < levelUpTable.OriMaterial)
			return false;

		return true;
	}

	/// <summary>
	/// Fails at MaxLevel. The material check counts ItemID1 and OriItemID in the prop pocket
	/// against ItemNum1 and ItemNum2, and the cost check compares currency with OriMaterial. With
	/// both flags false, only validity and level are tested.
	/// </summary>
	public bool CanLevelUp(bool checkMaterial, bool checkCost)
	{
		if (!IsArtifactValid)
			return false;

		if (artifactLevel >= artifactBase.MaxLevel)
			return false;

		if (checkMaterial)
		{
			BagData bag = BagData.PropPocket;
			if (bag.CountItem(levelUpTable.ItemID1) < levelUpTable.ItemNum1)
				return false;
			if (bag.CountItem(levelUpTable.OriItemID) < levelUpTable.ItemNum2)
				return false;
		}

		if (checkCost && PlayerManager.GetInstance().MyCurrency < levelUpTable.OriMaterial)
			return false;

		return true;
	}

	/// <summary>
	/// A quality rise needs exactly MaxLevel and a non-null upgrade row. Costs come from the
	/// next-quality row: UpgradeItemID against CoinNum2, OriItemID1 against CoinNum3, and currency
	/// against UpgradeCoin.
	/// </summary>
	public bool CanUpgrade(bool checkMaterial, bool checkCost)
	{
		if (!IsArtifactValid || upgradeTable == null)
			return false;

		if (artifactLevel != artifactBase.MaxLevel)
			return false;

		if (checkMaterial)
		{
			BagData bag = BagData.PropPocket;
			if (bag.CountItem(upgradeTable.UpgradeItemID) < upgradeTable.CoinNum2)
				return false;
			if (bag.CountItem(upgradeTable.OriItemID1) < upgradeTable.CoinNum3)
				return false;
		}

		if (checkCost && PlayerManager.GetInstance().MyCurrency < upgradeTable.UpgradeCoin)
			return false;

		return true;
	}

	public void Update(ArtifactInfo info, CallbackToolkit callback)
	{
		if (info == null)
			return;

		int quality = _artifactAttr.Quality;
		int level = artifactLevel;

		// Server id and quality form the base key, so id 3 with quality 2 gives 302. Rows are
		// reloaded only when that key changes or no base row is held, so a level-only change
		// reuses the loaded rows.
		int artifactBaseId = info.id * 100 + info.quality;
		ArtifactBase tb = this.artifactBase;
		if (artifactBaseId != this.artifactBaseId || tb == null)
		{
			tb = TableManager.GetInstance().GetDataByKey(typeof(ArtifactBase), artifactBaseId) as ArtifactBase;
			_levelUpTable = TableManager.GetInstance().GetDataByKey(typeof(ArtifactLevelUp), artifactBaseId) as ArtifactLevelUp;
			_upgradeTable = TableManager.GetInstance().GetData<ArtifactLevelUp>(artifactBaseId + 1);
		}
		// The attribute is rebuilt from the base row and the server level, and from here on isLock
		// can be true.
		_artifactAttr = new ArtifactAttr(tb, info.level);
		_isArtifactStateValid = true;

		// Task notifications fire only on rises, while the callback events below fire on any
		// change, drops included.
		if (quality < _artifactAttr.Quality)
			TaskDataProvider.Instance.NotifyArtifactUpgrade(this);

		if (level < artifactLevel)
			TaskDataProvider.Instance.NotifyArtifactLvup(this);

		if (callback == null)
			return;


		if(quality != _artifactAttr.Quality)
			callback.NotifyCacheEvent((int)CallbackToolkit.ReasonId.UPGRADE, this, _artifactAttr.Quality);

		if (level != artifactLevel)
			callback.NotifyCacheEvent((int)CallbackToolkit.ReasonId.LVUP, this, _artifactAttr.ArtifactLevel);



	}

	/// <summary>
	/// Shows name, id, quality and level, then the level-up needs while levels remain, otherwise
	/// the quality-rise needs, otherwise a top-tier marker. Each need reads item name * required
	/// (/held), and the coin entry shows the player's currency.
	/// </summary>
	public string DebugString
	{
		get {
			string str = Name + "(" + ArtifactId + ")[quality=" + artifactQuality + ", lv=" + artifactLevel + "]";
			if (CanLevelUp(false, false))
			{
				str += "\n\t"+"升级需求["
							  + MainToolkit.FoundItemName(levelUpTable.ItemID1) + "*"
							  +levelUpTable.ItemNum1 + "(/"+BagData.PropPocket.CountItem(levelUpTable.ItemID1) +"),"

							  + MainToolkit.FoundItemName(levelUpTable.OriItemID) + "*"
							  +levelUpTable.ItemNum2 + "(/"+BagData.PropPocket.CountItem(levelUpTable.OriItemID) +"),"

							  +"Coin*" +levelUpTable.OriMaterial +"(/"+PlayerManager.GetInstance().MyCurrency +")]";
			}
			else if (CanUpgrade(false, false))
			{
				str += "\n\t"+"升阶需求["
							  + MainToolkit.FoundItemName(upgradeTable.UpgradeItemID) + "*"
							  +upgradeTable.CoinNum2 + "(/"+BagData.PropPocket.CountItem(upgradeTable.UpgradeItemID) +"),"

							  + MainToolkit.FoundItemName(upgradeTable.OriItemID1) + "*"
							  +upgradeTable.CoinNum3 + "(/"+BagData.PropPocket.CountItem(upgradeTable.OriItemID1) +"),"

							  +"Coin*" +upgradeTable.UpgradeCoin +"(/"+PlayerManager.GetInstance().MyCurrency +")]";
			}
			else
			{
				str += "<顶级>";
			}
			return str;
		}
	}

	//一个圣器的综合属性
	private ArtifactAttr _artifactAttr;

	/// <summary>
	/// 升级信息
	/// </summary>
	private ArtifactLevelUp _levelUpTable = null;

	/// <summary>
	/// 升阶信息
	/// </summary>
	private ArtifactLevelUp _upgradeTable = null;

	/// <summary>
	/// Only Update sets this flag, so artifacts built from ids alone never pass isLock.
	/// </summary>
	private bool _isArtifactStateValid = false;
}
