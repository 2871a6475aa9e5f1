/*
 * Shows a floating text-and-icon popup. A ShowIconNum overload loads the UI_WordEffect prefab,
 * places it under the UI root at a world position, fills the label and icon, and arms a timer.
 * Update counts unscaled seconds until showSeconds has passed, then shows only the parts that were
 * given and plays the tweens matching filter A. When the tween finishes, OnRoundOver destroys the
 * object. It does the same at once if there is no TweenCtrl or nothing to show.
 */
using System;
using ElviTix.TableUtility;
using UnityEngine;

/// <summary>
/// 浮字效果
/// </summary>
[RequireComponent(typeof(TweenCtrl))]
public class WordEffect : MonoBehaviour
{
	//label
	public UIPanel				m_Panel;																//界面
	public UILabel				m_Text;
	public UISprite				m_Icon;

	private TweenCtrl			m_TPController;
	private float				m_flashSecond;
	private float				m_accTime;
	/// <summary>
	/// True from spawn until the delay expires. Update does nothing once it is false, so playback
	/// starts only once.
	/// </summary>
	private bool				m_bEclosed;
	private bool				m_bHasIcon;
	private bool				m_bHasText;
	private Filter<string>		m_PlayFilter;

	void Relayout(TweenCtrl.Tweener Tpn)
	{
	}

	void Update()
	{
		if (!m_bEclosed)
		{
			return;
		}
		if (m_accTime >= m_flashSecond)
		{
			m_bEclosed				= false;
			m_TPController			= GetComponent<TweenCtrl>();
			if (m_TPController)
			{
				if (m_bHasIcon || m_bHasText)
				{
					if (m_Panel)
					{
						// Moved to the window manager's waiting depth just before playing.
						m_Panel.depth	= WindowActor.sWindowManager.WaitingDepth;
					}
					m_Icon.gameObject.SetActive(m_bHasIcon);
					m_Text.gameObject.SetActive(m_bHasText);
					m_TPController.onPlayFinish	= OnRoundOver;
					m_TPController.Play(m_PlayFilter, default(TweenCtrl.PlayMode));
				}
				else
				{
					// 当图标和文字都不开启的时候, 立即触发播放完毕
					OnRoundOver(TweenCtrl.PlayMode.forward, true);
				}
			}
			else
			{
				// 没有动画控制的时候, 立即触发播放完毕
				OnRoundOver(TweenCtrl.PlayMode.forward, true);
			}
		}
		else
		{
			// Unscaled time keeps the delay running even when Time.timeScale is zero or reduced.
			m_accTime += Time.unscaledDeltaTime;
		}
	}

	/// <summary>
	/// 通用号码
	/// </summary>
	/// <param name="_pos"></param>
	/// <param name="icon"></param>
	/// <param name="_strRep"></param>
	/// <returns></returns>
	public static WordEffect ShowIconNum(Vector3 _pos, string icon, string _strRep, float showSeconds)
	{
		// Same as the full overload with unit scale.
		return ShowIconNum(_pos, icon, _strRep, showSeconds, Vector3.one);
	}

	/// <summary>
	/// 浮空文字的显示
	/// </summary>
	/// <param name="_pos"></param>
	/// <param name="icon"></param>
	/// <param name="_strRep"></param>
	/// <returns></returns>
	public static WordEffect ShowIconNum(Vector3 _pos, string icon, string _strRep, float showSeconds, Vector3 scale)
	{
		UnityEngine.Object tObj		= ResManager.ref_instance.loadAssetSync("UI/UI_WordEffect", ResManager.ResideType.None);
		// Returns null when the prefab cannot be loaded, so callers must check the result.
		if (!tObj)
		{
			return null;
		}
		GameObject tObjIns			= UnityEngine.Object.Instantiate(tObj) as GameObject;
		tObjIns.transform.parent	= GRoot.instance.m_Root.transform;
		tObjIns.transform.localScale	= scale;
		tObjIns.transform.localRotation	= Quaternion.identity;
		tObjIns.transform.position	= _pos;
		WordEffect tObjIns_Script	= tObjIns.GetComponent<WordEffect>();
		// A null or empty string leaves the label hidden when playback starts; the same holds for
		// the icon name.
		tObjIns_Script.m_bHasText	= !string.IsNullOrEmpty(_strRep);
		if (tObjIns_Script.m_bHasText)
		{
			tObjIns_Script.m_Text.text		= _strRep;
		}
		tObjIns_Script.m_bHasIcon	= !string.IsNullOrEmpty(icon);
		if (tObjIns_Script.m_bHasIcon)
		{
			GHelper.setSprite(tObjIns_Script.m_Icon, icon);
		}
		tObjIns_Script.m_flashSecond	= showSeconds;
		tObjIns_Script.m_bEclosed		= true;
		// Only tweens that match the string filter A are played.
		tObjIns_Script.m_PlayFilter		= new SampleStrFilter("A", false);
		return tObjIns_Script;
	}

	/// <summary>
	/// 显示图标(与上面的方法相似, 只是图标从给定的精灵复制过来)
	/// </summary>
	/// <param name="_pos"></param>
	/// <param name="icon"></param>
	/// <param name="_strRep"></param>
	/// <returns></returns>
	public static WordEffect ShowIconNum(Vector3 _pos, UISprite icon, string _strRep, float showSeconds)
	{
		UnityEngine.Object tObj		= ResManager.ref_instance.loadAssetSync("UI/UI_WordEffect", ResManager.ResideType.None);
		if (!tObj)
		{
			return null;
		}
		GameObject tObjIns			= UnityEngine.Object.Instantiate(tObj) as GameObject;
		tObjIns.transform.parent	= GRoot.instance.m_Root.transform;
		tObjIns.transform.localScale	= Vector3.one;
		tObjIns.transform.localRotation	= Quaternion.identity;
		tObjIns.transform.position	= _pos;
		WordEffect tObjIns_Script	= tObjIns.GetComponent<WordEffect>();
		tObjIns_Script.m_bHasText	= !string.IsNullOrEmpty(_strRep);
		if (tObjIns_Script.m_bHasText)
		{
			tObjIns_Script.m_Text.text		= _strRep;
		}
		// This overload copies the sprite from a given UISprite instead of setting it by name, and
		// always uses unit scale.
		tObjIns_Script.m_bHasIcon		= (icon != null);
		if (tObjIns_Script.m_bHasIcon)
		{
			GHelper.copySprite(icon, tObjIns_Script.m_Icon);
		}
		tObjIns_Script.m_flashSecond	= showSeconds;
		tObjIns_Script.m_bEclosed		= true;
		tObjIns_Script.m_PlayFilter		= new SampleStrFilter("A", false);
		return tObjIns_Script;
	}

	/// <summary>
	/// 回合结束
	/// </summary>
	/// <param name="_mode"></param>
	/// <param name="_End"></param>
	private void OnRoundOver(TweenCtrl.PlayMode _mode, bool _End)
	{
		if (_End)
		{
			// Only the final callback destroys the object.
			Destroy(gameObject);
		}
	}
}
