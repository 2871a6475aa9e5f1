/*
 * Shows one page at a time from a list of resource paths, loading each page synchronously and
 * sliding it in by drag, swipe or the flip methods. A flip sets mFlip and loads the neighbour into
 * mTarget beside mCurrent, then tweens itemMount so the neighbour slides in. When the tween ends,
 * onTweenFinish either promotes the target or, on snap-back, discards it, and reports the change.
 * The collider is off during the tween, which blocks new input. Each page has a mark sprite;
 * showPage highlights one mark and loads that page.
 */
using System.Collections.Generic;
using ElviTix.TableUtility;
using UnityEngine;

[RequireComponent(typeof(UIDragObject))]
[RequireComponent(typeof(BoxCollider))]
public class UIScrollPage : MonoBehaviour
{
	public delegate bool IsPageUnlock(int pIndex);

	public delegate void OnAnimation(bool bPlaying);

	public delegate void OnLoadFinish(GameObject pGo, object arg1 = null, object arg2 = null, object arg3 = null);

	public delegate void OnPageChanged(int pIndex, GameObject pPage);

	public Transform itemMount;

	public bool bDrag;

	public bool bLoop;

	public UISprite indexMark;

	public bool mIsFbUIScroll;

	public bool mIsBiogUIScroll;

	/// <summary>
	/// The value is 0 when idle, -1 while the next page is loaded to the right, and 1 while the
	/// previous page is loaded to the left.
	/// </summary>
	private int mFlip;

	public float width = 1136f;

	/// <summary>
	/// This is the fraction of width a drag or swipe must pass to flip; with the defaults, 1136 *
	/// 0.1 = 113.6 units.
	/// </summary>
	public float flip = 0.1f;

	private TweenCtrl mTween;

	private UIDragObject mDragObj;

	private int mTargetIndex;

	private List<string> mList = new List<string>();

	private GameObject mCurrent;

	/// <summary>
	/// The neighbour page loaded during a flip, which is promoted to mCurrent or destroyed when the
	/// tween ends.
	/// </summary>
	private GameObject mTarget;

	private int mIndex = -1;

	private bool mParentMultitouch;

	/// <summary>
	/// Index-aligned with mList: entry 0 is the original indexMark, and each later path adds a
	/// clone.
	/// </summary>
	private List<UISprite> listMark = new List<UISprite>();

	private OnLoadFinish mOnLoadFinish;

	private OnPageChanged mOnPageChanged;

	/// <summary>
	/// This is cleared when PageUnlocker refuses a neighbour, which stops further drag loading
	/// until OnDragEnd sets it again.
	/// </summary>
	private bool isOn = true;

	private OnAnimation mOnAnimation;

	private IsPageUnlock mIsPageUnlock;

	public OnLoadFinish ComponentCallback
	{
		get
		{
			return mOnLoadFinish;
		}
		set
		{
			mOnLoadFinish = value;
		}
	}

	// Under the names callers use.
	public OnPageChanged OnPageChangedFunc { get { return PageChanged; } set { PageChanged = value; } }
	public OnPageChanged m_onPageChanged { get { return PageChanged; } set { PageChanged = value; } }
	public OnLoadFinish m_loadFinished { get { return ComponentCallback; } set { ComponentCallback = value; } }
	public OnAnimation m_OnAnim { get { return AnimationCallback; } set { AnimationCallback = value; } }
	public IsPageUnlock m_IsPageUnlock { get { return PageUnlocker; } set { PageUnlocker = value; } }

	public OnPageChanged PageChanged
	{
		get
		{
			return mOnPageChanged;
		}
		set
		{
			mOnPageChanged = value;
		}
	}

	public OnAnimation AnimationCallback
	{
		get
		{
			return mOnAnimation;
		}
		set
		{
			mOnAnimation = value;
		}
	}

	public IsPageUnlock PageUnlocker
	{
		get
		{
			return mIsPageUnlock;
		}
		set
		{
			mIsPageUnlock = value;
		}
	}

	/// <summary>
	/// Asks PageUnlocker about the neighbour in the given direction, wrapping around. With 3 pages
	/// and mIndex 0, right asks about 1 and left asks about (0+3-1)%3 = 2. Without an unlocker,
	/// nothing is locked.
	/// </summary>
	private bool isPageLock(bool bRight)
	{
		if (mIsPageUnlock == null)
		{
			return false;
		}
		int index = ((!bRight) ? ((mIndex + mList.Count - 1) % mList.Count) : ((mIndex + 1) % mList.Count));
		isOn = mIsPageUnlock(index);
		return !isOn;
	}

	private void Awake()
	{
		listMark.Add(indexMark);
	}

	private void Start()
	{
		mDragObj = GetComponent<UIDragObject>();
		if (bDrag)
		{
			mDragObj.target = itemMount;
		}
		mDragObj.scale = Vector3.right;
		// In the mIsBiogUIScroll mode the collider stays enabled, but OnDrag and OnDragEnd ignore
		// drags. Otherwise, fewer than two pages disables dragging until EnableDrag is called.
		if (mIsBiogUIScroll)
		{
			mDragObj.collider.enabled = true;
		}
		else if (mList.Count < 2)
		{
			mDragObj.collider.enabled = false;
		}
	}

	private void OnEnable()
	{
		// Multitouch is off on the layer's UI camera while this is enabled, and OnDisable restores
		// the value saved here.
		UICamera component = NGUITools.FindCameraForLayer(base.gameObject.layer).GetComponent<UICamera>();
		mParentMultitouch = component.allowMultiTouch;
		component.allowMultiTouch = false;
	}

	private void OnDisable()
	{
		NGUITools.FindCameraForLayer(base.gameObject.layer).GetComponent<UICamera>().allowMultiTouch = mParentMultitouch;
	}

	public void addItem(string pPath)
	{
		mList.Add(pPath);
		// The first path uses the existing indexMark, and each later one clones it under the same
		// parent.
		if (mList.Count > 1)
		{
			GameObject gameObject = Object.Instantiate(indexMark.gameObject) as GameObject;
			gameObject.name = "mark";
			gameObject.transform.parent = indexMark.transform.parent;
			gameObject.transform.localPosition = Vector3.zero;
			gameObject.transform.localScale = Vector3.one;
			int data = TableManager.GetInstance().GetData<ConstDefinition>(244).targetStatus;
			if (mIsFbUIScroll)
			{
				// In the mIsFbUIScroll mode, a mark is shown only if the page count is within both
				// the player's currentCrystal and the table value.
				gameObject.SetActive(mList.Count <= DataManager.mInstance.mPlayer.currentCrystal && mList.Count <= data);
			}
			listMark.Add(gameObject.GetComponent<UISprite>());
		}
	}

	public void EnableDrag()
	{
		if (mList.Count >= 2)
		{
			mDragObj.collider.enabled = true;
		}
	}

	public int GetPageCount()
	{
		return mList.Count;
	}

	public void showPage(int pPage, bool forceReload = false)
	{
		// The previously highlighted mark returns to the normal sprite before indexMark moves to
		// pPage's mark.
		indexMark.spriteName = "jiedian_nomal";
		indexMark = listMark[pPage];
		indexMark.spriteName = "jiedian_select";
		if (!indexMark.gameObject.activeSelf || forceReload)
		{
			indexMark.gameObject.SetActive(true);
			CenterChildren component = indexMark.transform.parent.GetComponent<CenterChildren>();
			if (component != null)
			{
				component.Dirty = true;
			}
		}
		// A page loads only when the page changes or forceReload is set. With mFlip at 0, the
		// loaded page replaces mCurrent at the origin.
		if (forceReload || pPage != mIndex)
		{
			mIndex = pPage;
			if (null != mTween)
			{
				mTween.Play(default(TweenCtrl.PlayMode));
			}
			onLoadPrefabFinish(ResManager.mInstance.loadSync(mList[mIndex], ResManager.ResideType.None));
		}
	}

	public void tweenClose()
	{
		if (null != mTween)
		{
			mTween.Play(TweenCtrl.PlayMode.forback);
		}
	}

	public void flipLeft()
	{
		// Goes to the next page, wrapping only with bLoop. The flip is refused while the collider
		// is off (as during a tween), while a leftward flip is pending, or when the page is
		// locked. The neighbour loads at +width, and onflipSliderFinish commits it at once.
		if (!mDragObj.collider.enabled || (!bLoop && mIndex + 1 >= mList.Count) || mFlip == -1 || isPageLock(true))
		{
			return;
		}
		mFlip = -1;
		mTargetIndex = (mIndex + 1) % mList.Count;
		onLoadPrefabFinish(ResManager.mInstance.loadSync(mList[mTargetIndex], ResManager.ResideType.None));
		onflipSliderFinish();
	}

	public void flipRight()
	{
		if (!mDragObj.collider.enabled || (!bLoop && mIndex <= 0) || mFlip == 1 || isPageLock(false))
		{
			return;
		}
		mFlip = 1;
		// For the previous page, wrapping: with 3 pages and mIndex 0, mTargetIndex is 2.
		mTargetIndex = (mIndex + mList.Count - 1) % mList.Count;
		onLoadPrefabFinish(ResManager.mInstance.loadSync(mList[mTargetIndex], ResManager.ResideType.None));
		onflipSliderFinish();
	}

	private void OnDragStart()
	{
	}

	private void OnDrag(Vector2 delta)
	{
		// In drag mode itemMount follows the pointer; otherwise a single large delta counts as a
		// swipe.
		if (!mIsBiogUIScroll)
		{
			if (bDrag)
			{
				onDragSlider(delta);
			}
			else
			{
				onFlipSlider(delta);
			}
		}
	}

	private void OnDragEnd()
	{
		isOn = true;
		if (!mIsBiogUIScroll)
		{
			if (bDrag)
			{
				onDragSliderFinish();
			}
			else
			{
				onflipSliderFinish();
			}
		}
	}

	private void onDragSlider(Vector2 delta)
	{
		Vector3 localPosition = itemMount.localPosition;
		// Crossing x = 0 during a drag loads the neighbour on the side being uncovered. Reversing
		// direction loads the other neighbour, and onLoadPrefabFinish destroys the first one.
		if (localPosition.x > 0f && mFlip != 1 && isOn)
		{
			if (isPageLock(false))
			{
				return;
			}
			mFlip = 1;
			mTargetIndex = (mIndex + mList.Count - 1) % mList.Count;
			onLoadPrefabFinish(ResManager.mInstance.loadSync(mList[mTargetIndex], ResManager.ResideType.None));
		}
		else if (localPosition.x < 0f && mFlip != -1 && isOn)
		{
			if (isPageLock(true))
			{
				return;
			}
			mFlip = -1;
			mTargetIndex = (mIndex + 1) % mList.Count;
			onLoadPrefabFinish(ResManager.mInstance.loadSync(mList[mTargetIndex], ResManager.ResideType.None));
		}
	}

	private void onFlipSlider(Vector2 delta)
	{
		// The check compares a single drag event's delta against width * flip, not the total
		// travel.
		if (delta.x > width * flip && mFlip != 1 && isOn)
		{
			if (!bLoop && mIndex <= 0)
			{
				return;
			}
			if (isPageLock(false))
			{
				return;
			}
			mFlip = 1;
			mTargetIndex = (mIndex + mList.Count - 1) % mList.Count;
			onLoadPrefabFinish(ResManager.mInstance.loadSync(mList[mTargetIndex], ResManager.ResideType.None));
		}
		else if (delta.x < (0f - width) * flip && mFlip != -1 && isOn)
		{
			if (!bLoop && mIndex + 1 >= mList.Count)
			{
				return;
			}
			if (isPageLock(true))
			{
				return;
			}
			mFlip = -1;
			mTargetIndex = (mIndex + 1) % mList.Count;
			onLoadPrefabFinish(ResManager.mInstance.loadSync(mList[mTargetIndex], ResManager.ResideType.None));
		}
	}

	private void onDragSliderFinish()
	{
		// The collider stays off until onTweenFinish, so no new drag or flip starts mid-tween.
		mDragObj.collider.enabled = false;
		Vector3 fromValue;
		Vector3 toValue;
		// Past the threshold toward the neighbour that onDragSlider loaded (mFlip) the page commits;
		// otherwise (also when that neighbour was locked) it snaps back and mIndex stays.
		if (itemMount.localPosition.x > width * flip && mFlip == 1)
		{
			fromValue = itemMount.localPosition;
			toValue = new Vector3(width, 0f, 0f);
			mFlip = 1;
			mIndex = mTargetIndex;
		}
		else if (itemMount.localPosition.x < (0f - width) * flip && mFlip == -1)
		{
			fromValue = itemMount.localPosition;
			toValue = new Vector3(0f - width, 0f, 0f);
			mFlip = -1;
			mIndex = mTargetIndex;
		}
		else
		{
			fromValue = itemMount.localPosition;
			toValue = Vector3.zero;
			mFlip = 0;
		}
		if (mOnAnimation != null)
		{
			mOnAnimation(true);
		}
		ACManager.Instance.Play("scrollpage", "stack_pos_x", 0.5f, itemMount.gameObject, fromValue, toValue, ACTween.TweenType.position, true, ACTween.PlayMode.Once, TimeManager.TimeType.scale_time, onTweenFinish);
	}

	private void onflipSliderFinish()
	{
		mDragObj.collider.enabled = false;
		Vector3 fromValue;
		Vector3 toValue;
		// Unlike the drag path, any pending flip commits here regardless of distance; with mFlip
		// 0, the mount tweens back to the origin.
		if (mFlip == 1)
		{
			fromValue = itemMount.localPosition;
			toValue = new Vector3(width, 0f, 0f);
			mIndex = mTargetIndex;
		}
		else if (mFlip == -1)
		{
			fromValue = itemMount.localPosition;
			toValue = new Vector3(0f - width, 0f, 0f);
			mIndex = mTargetIndex;
		}
		else
		{
			fromValue = itemMount.localPosition;
			toValue = Vector3.zero;
			mFlip = 0;
		}
		if (mOnAnimation != null)
		{
			mOnAnimation(true);
		}
		ACManager.Instance.Play("scrollpage", "stack_pos_x", 0.5f, itemMount.gameObject, fromValue, toValue, ACTween.TweenType.position, true, ACTween.PlayMode.Once, TimeManager.TimeType.scale_time, onTweenFinish);
	}

	private void onTweenFinish(bool isForward)
	{
		if (mOnAnimation != null)
		{
			mOnAnimation(false);
		}
		mDragObj.collider.enabled = true;
		// On snap-back the preloaded neighbour is discarded, and mIndex was left unchanged.
		if (mFlip == 0)
		{
			Object.Destroy(mTarget);
			mTarget = null;
			return;
		}
		if (mCurrent != null)
		{
			Object.Destroy(mCurrent);
		}
		mCurrent = mTarget;
		mTarget = null;
		// Resetting the mount and the new page together keeps the page in place on screen: mount
		// at -width plus page at +width gives 0 both before and after.
		itemMount.localPosition = Vector3.zero;
		mCurrent.transform.localPosition = Vector3.zero;
		if (mOnPageChanged != null)
		{
			mOnPageChanged(mIndex, mCurrent);
		}
		mFlip = 0;
	}

	/// <summary>
	/// mFlip decides the loaded page's role. At 0, the page replaces mCurrent at the origin.
	/// Otherwise it replaces any earlier mTarget and is placed one width left (1) or right (-1) of
	/// mCurrent. In both cases mOnLoadFinish receives only the object.
	/// </summary>
	private void onLoadPrefabFinish(GameObject pPrefabGo, object arg1 = null, object arg2 = null, object arg3 = null)
	{
		if (mFlip == 0)
		{
			if (mCurrent != null)
			{
				Object.Destroy(mCurrent);
			}
			mCurrent = pPrefabGo;
			pPrefabGo.transform.parent = itemMount;
			pPrefabGo.transform.localScale = Vector3.one;
			pPrefabGo.transform.localPosition = Vector3.zero;
			pPrefabGo.transform.localRotation = Quaternion.identity;
			if (mOnLoadFinish != null)
			{
				mOnLoadFinish(pPrefabGo);
			}
		}
		else
		{
			if (null != mTarget)
			{
				Object.Destroy(mTarget);
			}
			mTarget = pPrefabGo;
			pPrefabGo.transform.parent = itemMount;
			pPrefabGo.transform.localScale = Vector3.one;
			switch (mFlip)
			{
			case 1:
				pPrefabGo.transform.localPosition = mCurrent.transform.localPosition - new Vector3(width, 0f, 0f);
				break;
			case -1:
				pPrefabGo.transform.localPosition = mCurrent.transform.localPosition + new Vector3(width, 0f, 0f);
				break;
			}
			if (mOnLoadFinish != null)
			{
				mOnLoadFinish(pPrefabGo);
			}
		}
	}
}
