/*
 * Fills one UI slot from a hero, a task reward, a biography item, an item table entry, a bag item,
 * the player's level or a sky path node, setting only the widgets that are assigned. The reward
 * setters declare typeName, type and quality on the shared expression builder, and UpdateEffect
 * then evaluates m_EffectFormula against them to choose an effect asset, rebuilding the effect
 * only when the chosen id changes. Hero stars are placed in two steps: FigurStarMaxRowCol fills
 * the grid fields, then SetStarPosition reads them, so the first must run before the second. When
 * m_PopupDetail is set, a click opens a reward or hero window based on the stored reward or hero.
 * A sine offset can wobble the slot around a captured base position, and a count set by
 * SetItem(id, num) can later be animated toward the bag's current count.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using com.elvitix.mo.message;
using ElviTix.TableUtility;
using expression.fundation;

public class ItemView : AutoBindMono
{
	/// <summary>
	/// With gathor, star spacing divides the range by the grid for all children of the star
	/// container. With dispersed, it divides by the grid for only the stars being shown.
	/// </summary>
	public enum GathorType {
		gathor,
		dispersed
	}
	
	public string m_RewardInfo;
	public UILabel m_ItemName;
	public UILabel m_Descript;
	public UISprite m_ItemIcon;
	public UISprite m_ItemIcon2;
	public UISprite m_QualityBox;
	public UILabel m_ItemNum;
	public Transform m_StarContainer;
	public Transform m_MagicMark;
	public Transform m_PhysicMark;
	public Transform m_FragMark;
	/// <summary>
	/// Area the stars are spread over. An x of zero gives a single column, a y of zero gives a
	/// single row, and both zero turns star layout off.
	/// </summary>
	public Vector2 m_StarRange;
	public GathorType m_StarGathor;
	public UIWidget.Pivot m_StarAlign;
	public bool m_PopupDetail;

	public Transform m_EffectRoot;
	public string m_EffectFormula;
	[SerializeField]
	private GameObject mEffectObj;
	[SerializeField]
	private string mEffectId = string.Empty;
	/// <summary>
	/// Shared by all setters: variables declared by one SetReward call stay on it until the next
	/// call overwrites them.
	/// </summary>
	private ExpressionBuilder eb = new ExpressionBuilder(3);

	/// <summary>
	/// Returns null for null or whitespace text and for text that does not build a tree. Otherwise
	/// it returns the tree's value, using whatever variables were last declared on eb.
	/// </summary>
	public object Formula (string ef) {
		if (string.IsNullOrEmpty(ef) || string.IsNullOrEmpty(ef.Trim())) {
			return null;
		}
		
		ExpressionTree et = eb.buildExpressionTree(ef);
		if (et == null) {
			return null;
		}
		
		return et.getValue();
	}

	private int mStarInRow;
	private int mStarInColumn;
	private int mRow;
	private int mCol;
	private Vector2 mStarOffset;
	/// <summary>
	/// Worked example: range (100, 50) gives k = 2. For n = 5, floor(sqrt(2.5)) = 1, so there is 1
	/// star per column and 5 per row. For 8 children, floor(sqrt(4)) = 2, giving mRow 2 and mCol 4.
	/// gathor then yields an offset of (25, 25), and dispersed yields (20, 50).
	/// </summary>
	private void FigurStarMaxRowCol (int n) {
		// Zero counts make allRight false in SetHero, so every star is hidden.
		if (m_StarRange == Vector2.zero) {
			mStarInRow = mStarInColumn = 0;
			mStarOffset = Vector2.zero;
			return;
		}
		
		int max = m_StarContainer.childCount;
		if (m_StarRange.x == 0) {
			mStarInRow = 1;
			mStarInColumn = n;
			mCol = 1;
			mRow = max;
		} else if (m_StarRange.y == 0) {
			mStarInRow = n;
			mStarInColumn = 1;
			mCol = max;
			mRow = 1;
		} else {
			// k is the width-to-height ratio. The column count is about sqrt(n/k), and the row
			// count is n divided by it, rounded up, so the grid roughly follows the range's shape.
			float k = m_StarRange.x/m_StarRange.y;
			mStarInColumn = Mathf.Max(1, Mathf.FloorToInt(Mathf.Sqrt(n/k)));
			mStarInRow = n/mStarInColumn;
			if(n%mStarInColumn > 0) {
				mStarInRow ++;
			}
			mStarInRow = Mathf.Max(1, mStarInRow);
			
			// Same sizing as above, but for every child in the container rather than only the
			// shown stars.
			mRow = Mathf.Max(1, Mathf.FloorToInt(Mathf.Sqrt(max/k)));
			mCol = max/mRow;
			if(max%mRow > 0) {
				mCol ++;
			}
			mCol = Mathf.Max(1, mCol);
		}
		if (m_StarGathor == GathorType.gathor) {
			mStarOffset.x = m_StarRange.x/mCol;
			mStarOffset.y = m_StarRange.y/mRow;
		} else {
			mStarOffset.x = m_StarRange.x/mStarInRow;
			mStarOffset.y = m_StarRange.y/mStarInColumn;
		}
	}

	private HeroStruct mHero;
	private int curItemId;
	private int curItemNum;
	private int needItemNum;

    /// <param name="isUnlock">是否需要解锁</param>
	public void SetHero (HeroStruct hs, bool isUnlock = false) {
		mHero = hs;
		if (m_ItemIcon) {
			if (isUnlock) {
				GHelper.setSprite(m_ItemIcon, "heroheads.cardback");
			} else {
				GHelper.setSprite(m_ItemIcon, hs.iconName);
			}
		}
		
		if (m_ItemIcon2) {
			GHelper.setSprite(m_ItemIcon2, hs.mRoleTexIcon);
		}
		
		if (m_QualityBox) {
			m_QualityBox.gameObject.SetActive(!isUnlock);
			if (!isUnlock) {
				GHelper.setSprite(m_QualityBox, Formatter.ReflectLevelBoxSpr(hs.mStarLevel, true));
			}
		}
		
		int n = isUnlock ? 0 : hs.mStarLevel;
		if (m_StarContainer && m_StarContainer.childCount > 0) {
			// Passing at least 1 keeps the per-row and per-column counts positive, so allRight
			// turns false only when m_StarRange is zero.
			FigurStarMaxRowCol(Mathf.Max(1, n));
			bool allRight = mStarInColumn > 0 && mStarInRow > 0;
			for (int i = 0; i < m_StarContainer.childCount; i ++) {
				Transform star = m_StarContainer.GetChild(i);
				// Stars at index n and above are hidden. If n exceeds the child count, the extra
				// stars are simply not shown.
				star.gameObject.SetActive(i < n ? allRight : false);
				if (i < n) {
					if (allRight) {
						SetStarPosition(star, i);
					}
				}
			}
		}

		if (m_MagicMark) {
			m_MagicMark.gameObject.SetActive(hs.mSetting.actorType == (int)ActorType.magic);
		}

		if (m_PhysicMark) {
			m_PhysicMark.gameObject.SetActive(hs.mSetting.actorType == (int)ActorType.physic);
		}
		
		if (m_FragMark) {
			m_FragMark.gameObject.SetActive(false);
		}
	}

	#region	dataSetting
	/// <summary>
	/// Quality becomes the star level. A null input leaves the view unchanged.
	/// </summary>
	public void SetHero (ChsHeroInfo hi, bool isUnlock = false) {
		if (hi == null) {
			return;
		}
		
		HeroStruct hs = new HeroStruct(hi.dopplegangerTempId);
		hs.mStarLevel = hi.quality;
		hs.mUniqueId = (MyInt)hi.uid;
		SetHero(hs, isUnlock);
	}

	public void SetHero (ActorData hi, bool isUnlock = false) {
		if (hi == null) {
			return;
		}
		
		HeroStruct hs = new HeroStruct(hi);
		SetHero(hs, isUnlock);
	}

    /// <summary>
    /// The reward is stored before the refreshView check, so OnClick can use it even when no
    /// widgets are redrawn. A null reward clears mReward and leaves the widgets unchanged. Index 0
    /// of GetIconAndBox is the icon sprite and index 1 is the box sprite.
    /// </summary>
    public void SetReward(TaskReward reward, bool showQualityColor = false, bool refreshView = true)
    {
        mReward = reward;
        if (mReward == null)
            return;
        if (!refreshView)
            return;

        string[] str = TaskReward.GetIconAndBox(reward);
        if (m_ItemIcon)
            GHelper.setSprite(m_ItemIcon, str[0]);
        if (m_QualityBox)
            GHelper.setSprite(m_QualityBox, str[1]);
        if (m_ItemName)
        {
            if (showQualityColor)
                m_ItemName.text = string.Format("[{0}]{1}[-]", Formatter.RefectQualityHXColor(reward.Quality), reward.Name);
            else
                m_ItemName.text = reward.Name;
        }

        if (m_Descript)
            m_Descript.text = reward.ShortDescript;
        if (m_ItemNum)
        {
            // The count label appears only above 1. A count of 3 shows "X3", and a count of 1
            // hides the label.
            m_ItemNum.gameObject.SetActive(reward.count > 1);
            if (reward.count > 1)
                m_ItemNum.text = "X" + reward.count;
        }

        if (m_FragMark)
            m_FragMark.gameObject.SetActive(reward.IsFragment);

        // A nonzero type wins; otherwise attType names the reward. These three declarations are
        // what m_EffectFormula can read in UpdateEffect.
        eb.declare("typeName", reward.type != 0 ? reward.type.ToString() : reward.attType.ToString(), false);
        eb.declare("type", reward.type != 0 ? (int)reward.type : (int)reward.attType, false);
        eb.declare("quality", reward.Quality, false);

        UpdateEffect();
    }

	/// <summary>
	/// Builds a count-1 TaskReward from the item id, so the number label always ends up hidden.
	/// Quality for the effect formula comes from itemIndex_4.
	/// </summary>
	public void SetReward (BiographyItems bio) {
		if (bio == null)
			return;
		var itemReward = new TaskReward();
		itemReward.attType = PlayerAttType.player_none;
		itemReward._count = 1;
		itemReward.id = bio.itemId;
		itemReward.uniqueID = null;

		mReward = itemReward;
		if (mReward == null)
			return;

		if (m_ItemIcon) GHelper.setSprite(m_ItemIcon, bio.itemIndex_1);
		if (m_QualityBox) GHelper.setSprite(m_QualityBox, Formatter.ReflectLevelBoxSpr(bio.itemIndex_4));
		if (m_ItemName) m_ItemName.text = string.Format(MainToolkit.LookUpDictionary(bio.itemWord_3));
		if (m_Descript) m_Descript.text = string.Format(MainToolkit.LookUpDictionary(bio.itemWord_2));
		if (m_ItemNum) {
			m_ItemNum.gameObject.SetActive(itemReward.count > 1);
			if (itemReward.count > 1)
				m_ItemNum.text = "等级:" + itemReward.count;
		}
		if (m_FragMark) m_FragMark.gameObject.SetActive(false);

		eb.declare("typeName", itemReward.type != 0 ? itemReward.type.ToString() : itemReward.attType.ToString(), false);
		eb.declare("type", itemReward.type != 0 ? (int)itemReward.type : (int)itemReward.attType, false);
		eb.declare("quality", bio.itemIndex_4, false);

		UpdateEffect();
	}

	#endregion

	/// <summary>
	/// A formula result that is not a string counts as empty. An unchanged id keeps the current
	/// effect. Otherwise the old effect is destroyed and the new asset is loaded synchronously
	/// under m_EffectRoot, or under this transform when m_EffectRoot is unset. If loading fails,
	/// mEffectId stays empty, so a later call with the same id tries again.
	/// </summary>
	void UpdateEffect () {
		string nid = Formula(m_EffectFormula) as string;
		if (nid == null) {
			nid = string.Empty;
		}

		if (nid == mEffectId) {
			return;
		}

		if (mEffectObj) {
			Destroy(mEffectObj);
			mEffectObj = null;
		}
		mEffectId = string.Empty;

		if (!string.IsNullOrEmpty(nid)) {
			UnityEngine.Object asset = ResManager.ResideInstance.loadAssetSync(nid, ResManager.ResideType.None);
			if (asset) {
				mEffectId = nid;
				Transform trans = m_EffectRoot ? m_EffectRoot : this.transform;
				mEffectObj = ComponentToolkit.Instantiate(trans, "eff", asset);
			} else {
				mEffectId = string.Empty;
			}
		}
	}

    /// <summary>
    /// Redraws icon, box, name, description and count from mReward. It leaves the quality colour,
    /// fragment mark and effect untouched.
    /// </summary>
    private void UpdateRewardView(TweenCtrl.Tweener obj)
    {
        if (mReward == null)
            return;

        string[] str = TaskReward.GetIconAndBox(mReward);
        if (m_ItemIcon)
            GHelper.setSprite(m_ItemIcon, str[0]);
        if (m_QualityBox)
            GHelper.setSprite(m_QualityBox, str[1]);
        if (m_ItemName)
            m_ItemName.text = mReward.Name;
        if (m_Descript)
            m_Descript.text = mReward.ShortDescript;
        if (m_ItemNum)
        {
            m_ItemNum.gameObject.SetActive(mReward.count > 1);
            if (mReward.count > 1)
                m_ItemNum.text = "X" + mReward.count;
        }
    }

    /// <summary>
    /// An unknown id leaves the view unchanged. The fragment mark shows for item types 2 and 3.
    /// </summary>
    public void SetItem(int itemId)
    {
        ItemBase item = TableManager.GetInstance().GetDataByKey(typeof(ItemBase), itemId) as ItemBase;
        if (item == null)
            return;

        if (m_ItemIcon)
            GHelper.setSprite(m_ItemIcon, item.m_Icon);
        if (m_QualityBox)
            GHelper.setSprite(m_QualityBox, Formatter.ReflectLevelBoxSpr(item.quality));
        if (m_FragMark)
            m_FragMark.gameObject.SetActive(item.type == 2 || item.type == 3);
    }

    public void SetItem(int itemId, int itemNum)
    {
        ItemBase item = TableManager.GetInstance().GetDataByKey(typeof(ItemBase), itemId) as ItemBase;
        if (item == null)
            return;

        if (m_ItemIcon)
            GHelper.setSprite(m_ItemIcon, item.m_Icon);
        if (m_QualityBox)
            GHelper.setSprite(m_QualityBox, Formatter.ReflectLevelBoxSpr(item.quality));
        if (m_FragMark)
            m_FragMark.gameObject.SetActive(item.type == 2 || item.type == 3);
        if (m_ItemName)
            m_ItemName.text = GHelper.id2Str(item.name);
        // The id, needed count and current bag count are recorded only when a count label exists,
        // and startNumAnimation depends on them.
        if (m_ItemNum)
        {
            curItemId = itemId;
            needItemNum = itemNum;
            curItemNum = DataManager.data_bag.itemHepler.CountItem(itemId);
            setCount(curItemNum, needItemNum);
        }
    }

    /// <summary>
    /// The icon tint is reset to white. Unlike SetReward, the count is shown even when it is 1.
    /// </summary>
    public void SetItem(BagData.Item item)
    {
        if (!item)
            return;
        if (m_ItemIcon)
        {
            m_ItemIcon.color = Color.white;
            GHelper.setSprite(m_ItemIcon, item.itemBase.m_Icon);
        }
        if (m_QualityBox)
            GHelper.setSprite(m_QualityBox, Formatter.ReflectItemBaseBoxSpr(item.itemBase));
        if (m_ItemNum)
            m_ItemNum.text = item._itemCnt.ToString();

        if (m_FragMark)
            m_FragMark.gameObject.SetActive(item.isFragment);

        if (m_ItemName)
            m_ItemName.text = item.name;
    }


    public void SetItemInfo(ItemInfo itemInfo)
    {
        ItemBase item = TableManager.GetInstance().GetDataByKey(typeof(ItemBase), itemInfo.itemId) as ItemBase;
        if (item == null)
            return;

        if (m_ItemIcon)
            GHelper.setSprite(m_ItemIcon, item.m_Icon);
        if (m_QualityBox)
            GHelper.setSprite(m_QualityBox, Formatter.ReflectItemBaseBoxSpr(item));
    }
    public void SetEquipInfo(EquipmentInfo itemInfo)
    {
        ItemBase item = TableManager.GetInstance().GetDataByKey(typeof(ItemBase), itemInfo.equipId) as ItemBase;
        if (item == null)
            return;

        if (m_ItemIcon)
            GHelper.setSprite(m_ItemIcon, item.m_Icon);
        if (m_QualityBox)
            GHelper.setSprite(m_QualityBox, Formatter.ReflectItemBaseBoxSpr(item));
    }
    /// <summary>
    /// 装备、物品、英雄那些
    /// </summary>
    public bool SetItemObj(object o)
    {
        if (o == null)
            return false;

        if (o is ItemInfo)
        {
            SetItemInfo(o as ItemInfo);
            return true;
        }
        else if (o is IList<ItemInfo>)
        {
            IList<ItemInfo> list = o as IList<ItemInfo>;
            if (list != null && list.Count > 0)
            {
                SetItemInfo(list[0]);
                return true;
            }

            return false;
        }

        if (o is EquipmentInfo)
        {
            SetEquipInfo(o as EquipmentInfo);
            return true;
        }
        else if (o is IList<EquipmentInfo>)
        {
            IList<EquipmentInfo> list = o as IList<EquipmentInfo>;
            if (list != null && list.Count > 0)
            {
                SetEquipInfo(list[0]);
                return true;
            }
            return false;
        }

        if (o is ActorData)
        {
            SetHero(o as ActorData, false);
            return true;
        }

        return false;
    }


    /// <summary>
    /// With mStarInRow = 5 and n = 7, r is 1 and c is 2. Horizontal centring spreads stars across
    /// the shown row. Left alignment uses the full mCol grid, and right alignment mirrors the
    /// column index. Top alignment flips the row index against mRow.
    /// </summary>
    private void SetStarPosition(Transform star, int n) {
		Vector3 loc = star.localPosition;
		int r = n/mStarInRow;
		int c = n%mStarInRow;
		if (MainToolkit.AlignHCenter(m_StarAlign)) {
			loc.x = MainToolkit.RangeValue(mStarOffset.x, mStarInRow, c);
		} else {
			if (MainToolkit.AlignLeft(m_StarAlign)) {
				loc.x = MainToolkit.RangeValue(mStarOffset.x, mCol, c);
			} else {
				loc.x = MainToolkit.RangeValue(mStarOffset.x, mCol, mCol-c-1);
			}
		}
		
		if (MainToolkit.AlignVCenter(m_StarAlign)) {
			loc.y = MainToolkit.RangeValue(mStarOffset.y, mStarInColumn, r);
		} else {
			if (MainToolkit.AlignTop(m_StarAlign)) {
				loc.y = MainToolkit.RangeValue(mStarOffset.y, mRow, mRow-r-1);
			} else {			
				loc.y = MainToolkit.RangeValue(mStarOffset.y, mRow, r);
			}
		}
		star.localPosition = loc;
	}

	/// <summary>
	/// Shows the current player's icon and a level box, and hides the second icon.
	/// </summary>
	public void SetSelfPlayer (int lvl) {
		if (m_ItemIcon) {
			m_ItemIcon.gameObject.SetActive(true);
			GHelper.setSprite(m_ItemIcon, PlayerManager.GetInstance().CurSelfIconName);
		}

		if (m_ItemIcon2) {
			m_ItemIcon2.gameObject.SetActive(false);
		}
		
		if (m_QualityBox) {
			m_QualityBox.gameObject.SetActive(true);
			GHelper.setSprite(m_QualityBox, Formatter.ReflectLevelBoxSpr(lvl));
		}
	}

	/// <summary>
	/// An unlocked hero node shows only the second icon. A locked node shows the placeholder head
	/// in the main icon along with the quality box.
	/// </summary>
	public void SetSkyPathNode (SkyPath.SkyNode node, bool unlock) {
		if (m_ItemIcon2) {
			m_ItemIcon2.gameObject.SetActive(node.isHero && unlock);
		}
		
		if (m_ItemIcon) {
			m_ItemIcon.gameObject.SetActive(!node.isHero || !unlock);
			if (!unlock) {
				GHelper.setSprite(m_ItemIcon, "heroheads.xman");
			} else {
				if (node.isExchange) {
					GHelper.setSprite(m_ItemIcon, node.exceptHero.iconName);
				} else {
					GHelper.setSprite(m_ItemIcon2, "Tower.tianti_treasure" + node.rewardStarNum);
				}
			}
		}
		
		if (m_QualityBox) {
			m_QualityBox.gameObject.SetActive(!node.isHero || !unlock);
			if (node.isExchange) {
				GHelper.setSprite(m_QualityBox, Formatter.ReflectLevelBoxSpr(node.exceptStarLevel));
			}
		}
	}

	/// <summary>
	/// A stored reward takes priority and is skipped if the window already holds that same reward.
	/// Otherwise a hero with a positive ActorID opens its detail view when unlocked, or its profile
	/// by ProfileID, or by ActorID when ProfileID is null.
	/// </summary>
	void OnClick () {
		if (!m_PopupDetail)
			return;
		
	    if (this.mReward != null && RewardInfoWindow.mTaskReward != this.mReward)
        {
            RewardInfoWindow.mTaskReward = this.mReward;
            WindowActor.mActor.RedirectToWindow("RewardInfoWindow");
        }
        else if (mHero.ActorID > 0)
        {
            ActorData ad = HeroManager.GetInstance().GetUnlockedActor(mHero.ActorID);
            if (ad != null)
            {
                HeroDetailWindow.ShowHeroDetail(ad);
            }
            else if (mHero.ProfileID == null)
            {
                HeroProfileWindow.ShowHeroProfile(mHero.ActorID);
            }
            else
            {
                HeroProfileWindow.ShowHeroProfile(mHero.ProfileID);
            }
        }
    }

	/// <summary>
	/// The base position and phase are reset only when not already playing, so changing radius or
	/// speed mid-animation keeps the same centre.
	/// </summary>
	public void StartSinAnimation (Vector3 radiaus, Vector3 radVelocity) {
		mRadiaus = radiaus;
		mRadVelocity = radVelocity;
		if (!mSinPlay) {
			mPos = this.transform.localPosition;
			mCurSin = Vector3.zero;
		}
		mSinPlay = true;
	}

	public void StartSinAnimation () {
		if (!mSinPlay) {
			mPos = this.transform.localPosition;
			mCurSin = Vector3.zero;
		}
		mSinPlay = true;
	}

	public void StopSinAnimation () {
		mSinPlay = false;
	}

    // Use this for initialization
    void Start()
    {
        // Captures the base position for the sine wobble. If m_RewardInfo is set, it is parsed
        // into a reward and shown.
        mPos = this.transform.localPosition;
        if (!string.IsNullOrEmpty(m_RewardInfo))
        {
            TaskReward reward = TaskReward.NewReward(m_RewardInfo);
            if (reward != null)
            {
                SetReward(reward);
            }
        }
    }

    public Vector3 mRadiaus;
	public Vector3 mRadVelocity;
	
	private Vector3 mCurSin;
	private Vector3 mPos;
	private bool mSinPlay;
	private TaskReward mReward;
	
	IEnumerator SinAnimation () {
		mCurSin = Vector3.zero;
		while (mSinPlay) {
			float deltaTime = Time.deltaTime;
			mCurSin.x = Mathf.DeltaAngle(0, mCurSin.x + mRadVelocity.x*deltaTime);
			mCurSin.y = Mathf.DeltaAngle(0, mCurSin.y + mRadVelocity.y*deltaTime);
			mCurSin.z = Mathf.DeltaAngle(0, mCurSin.z + mRadVelocity.z*deltaTime);
			
			Vector3 offset;
			offset.x = mRadiaus.x * Mathf.Sin(mCurSin.x);
			offset.y = mRadiaus.y * Mathf.Sin(mCurSin.y);
			offset.z = mRadiaus.z * Mathf.Sin(mCurSin.z);
			this.transform.localPosition = mPos + offset;
			yield return null;
		}
	}


    // Update is called once per frame
    void Update()
    {
        if (mSinPlay)
        {
            float deltaTime = Time.deltaTime;
            // DeltaAngle(0, v) wraps each phase into the range -180 to 180. Each offset axis is
            // radius times the sine of its phase, added to mPos.
            mCurSin.x = Mathf.DeltaAngle(0, mCurSin.x + mRadVelocity.x * deltaTime);
            mCurSin.y = Mathf.DeltaAngle(0, mCurSin.y + mRadVelocity.y * deltaTime);
            mCurSin.z = Mathf.DeltaAngle(0, mCurSin.z + mRadVelocity.z * deltaTime);

            Vector3 offset;
            offset.x = mRadiaus.x * Mathf.Sin(mCurSin.x);
            offset.y = mRadiaus.y * Mathf.Sin(mCurSin.y);
            offset.z = mRadiaus.z * Mathf.Sin(mCurSin.z);
            this.transform.localPosition = mPos + offset;
        }
    }

	/// <summary>
	/// Does nothing unless SetItem(id, num) recorded an id. The target is the bag count at the
	/// moment of this call.
	/// </summary>
	public void startNumAnimation () {
		if (curItemId == 0) return;
		int num = DataManager.data_bag.itemHepler.CountItem(curItemId);//先取得物品数量
		
		StartCoroutine(numAnimation(num));
	}
	
	/// <summary>
	/// After 0.3 seconds, the shown count moves linearly from curItemNum to num over about one
	/// second of frame time. For example, going from 10 to 20, value 0.5 shows 15. The outer loop
	/// runs once, because curItemNum is set to num afterwards.
	/// </summary>
	IEnumerator numAnimation(int num) {
		yield return new WaitForSeconds(0.3f);

		//特效
		EffectManager.GetInstance ().play (1336, null, this.gameObject, null);
		
		while(num != curItemNum) {
			float value = 0f;
			
			while(value < 1f) {
				value += Time.deltaTime;
				int tempnum = (int)(curItemNum + value * (num - curItemNum));
				setCount(tempnum, needItemNum);
				yield return null;
			}
			
			curItemNum = num;
			setCount(curItemNum, needItemNum);
		}
		
	}
	
	/// <summary>
	/// Requires m_ItemNum. With need 10, a cur of 5 shows plain "5/10", 15 gets the green tag and
	/// 25 gets the other tag. A need of 0 or less shows only cur.
	/// </summary>
	private void setCount(int cur, int need) {
		if(need > 0) {
			if(cur < need) {
				m_ItemNum.text = string.Format("{0}/{1}", cur, need);
			}
			else if(cur > 2*need) {
				m_ItemNum.text = string.Format("[ba21f9]{0}/{1}", cur, need);
			}
			else {
				m_ItemNum.text = string.Format("[00ff00]{0}/{1}", cur, need);
			}
		}
		else {
			m_ItemNum.text = cur.ToString();
		}
	}
}
