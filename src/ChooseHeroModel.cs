/*
 * Shows one hero slot of the fight lineup: a background chosen by job, the level and name labels,
 * a support mark, equipment dots and a 3D model that is loaded synchronously. SetHero reads the
 * hero at a lineup position, and only when that hero changes does it re-run Init and rebuild the
 * model. Reposition moves the slot toward the window's anchor for its new index. When a forward
 * move ends, OnTweenOver enables the button and fires the caller's callback once. Fetter badges
 * are tracked in m_Ids, which runs parallel to m_Fetters and holds 0 for a free entry;
 * TriggerFetters fills entries and DisableFetters clears them.
 */
using UnityEngine;
using System;

public class ChooseHeroModel : MonoBehaviour
{
	/// <summary>
	/// Callback type passed to Reposition; it receives this slot when the forward movement
	/// finishes.
	/// </summary>
	public delegate void ModelCallback(ChooseHeroModel p0);
	public UISprite m_Bg;
	public UISprite m_JobIcon;
	public UILabel m_LevelLabel;
	public UILabel m_NameLabel;
	public Transform m_ModelRoot;
	public UIButton m_Btn ;
	public UISprite m_Equip0;
	public UISprite m_Equip1;
	public UISprite m_Equip2;

	public UILabel m_TxtFetter;

	public Transform m_SupportMark;

	/// <summary>
	/// Badge objects, paired index by index with m_Ids.
	/// </summary>
	public ButtonAgent[] m_Fetters;
	
	/// <summary>
	/// Each of the first three equipment slots gets a visible dot only when its entry is non-null.
	/// Hidden dots keep whatever sprite they had. Nothing changes before a hero is set.
	/// </summary>
	public void UpdateEquipment()
	{
		if (m_Hero == null)
			return;
		m_Equip0.gameObject.SetActive(m_Hero.equipments[0] != null);
		if (m_Equip0.gameObject.activeSelf)
			GHelper.setSprite(m_Equip0, Formatter.ReflectEquipDotIcon( m_Hero.equipments[0] ) );
		
		m_Equip1.gameObject.SetActive(m_Hero.equipments[1] != null);
		if (m_Equip1.gameObject.activeSelf)
			GHelper.setSprite(m_Equip1, Formatter.ReflectEquipDotIcon( m_Hero.equipments[1] ) );

		m_Equip2.gameObject.SetActive(m_Hero.equipments[2] != null);
		if (m_Equip2.gameObject.activeSelf)
			GHelper.setSprite(m_Equip2, Formatter.ReflectEquipDotIcon( m_Hero.equipments[2] ) );
	}

	/// <summary>
	/// Runs from SetHero after m_Hero changes, so m_Hero must already be assigned. The button stays
	/// disabled until OnTweenOver sees a forward finish. m_Ids is recreated all zero and every
	/// badge is hidden, so fetter state from the previous hero does not carry over.
	/// </summary>
	private void Init()
	{
		m_Btn.isEnabled = false;
		ButtonAgent btnAgent = ButtonAgent.GetButtonAgent(m_Btn.gameObject);
		btnAgent.onClick = this.OnBtn_Click;
		if (m_Fetters != null)
		{
			m_Ids = new int[m_Fetters.Length] ;
			for( int i = 0 ; i < m_Fetters.Length ; ++ i)
				if (m_Fetters[i])
					m_Fetters[i].gameObject.SetActive(false);
		}
		
		string iconName ;
		// Tank and any job not listed here share the same background sprite.
		switch( m_Hero.job  )
		{
			case JobType.Assistant:
				iconName = "Spr_MegicMethod_Green";
				break;
			case JobType.FarWarrior:
				iconName = "Spr_MegicMethod_Purple";
				break;
			case JobType.NearWarrior:
				iconName = "Spr_MegicMethod_Red";
				break;
			case JobType.Tank:
				iconName = "Spr_MegicMethod_Yelow" ;
				break;
			default:
				iconName = "Spr_MegicMethod_Yelow";
				break;
		}
		GHelper.setSprite(m_Bg, iconName);
		// The level text has two colour-tagged parts: the looked-up caption, then the level number
		// in white.
		m_LevelLabel.text = "[fef9ba]"+ MainToolkit.LookUpDictionary(240128) + "[ffffff]"+ m_Hero.level;
		m_NameLabel.text = m_Hero.nickName;
		if( m_SupportMark )
			m_SupportMark.gameObject.SetActive( HeroManager.GetInstance().IsSupportHero( m_Hero.id ) );
		GHelper.setSprite(m_JobIcon, Formatter.ReflectJobIconSpr( m_Hero.job ) );

		UpdateEquipment();
	}
	
	void OnBtn_Click( GameObject chk)
	{
		// Support heroes cannot be picked from this slot. The message is shown only when it is not
		// already the current one, so repeated clicks do not stack it.
		if( HeroManager.GetInstance().IsSupportHero( m_Hero.id ) )
		{
			if (MsgCenter.IndexOfMessage != 136)
				MsgCenter.ShowMessage(136);
			return;
		}
		
		if( m_SelWnd && m_Hero!=null )
			m_SelWnd.SelectHero(m_Hero ,false, true);
			
	}
	
	private ChooseHeroModel.ModelCallback m_Callback;
	private ActorData m_Hero;
	private ChooseHeroWindow m_SelWnd;//选英雄窗口
	private bool m_UnSelecting = false;

	private GameObject mModelGameObject;
	private Animator mModelAnimator;
	private TweenCtrl mTweenCtrl;
	
	/// <summary>
	/// -1 means the slot has no lineup index; Reposition with -1 also sets m_UnSelecting.
	/// </summary>
	private int m_Pos = -1;

	public bool UnSelecting { get { return m_UnSelecting; } }
	
	public int pos { get { return m_Pos; } }
	/// <summary>
	/// Returns 0 when no hero is assigned.
	/// </summary>
	public int heroId { get { return m_Hero != null ? m_Hero.id : 0; } }
	public int m_nHeroTID { get { return heroId; } }
	public bool m_bActing { get { return m_UnSelecting; } }
	/// <summary>
	/// True while the model is leaving the lineup (placed at -1); its arrival there removes it.
	/// </summary>
	public bool m_bErase { get { return m_UnSelecting; } }
	public  ActorData hero { get { return m_Hero; } }
	
	void OnDestroy()
	{
		this.m_SelWnd = null;
		this.m_Callback = null;
		this.mModelGameObject = null;
		this.mModelAnimator = null;
		this.mTweenCtrl = null;
		this.m_Hero = null;
	}
	/// <summary>
	/// If the hero at pos is the same object as the current one, nothing reloads. Otherwise the
	/// slot is re-initialised, the previous model is destroyed, and the new model is loaded from
	/// the hero's model path. If the load returns nothing, the slot has no model.
	/// </summary>
	public void SetHero( int pos, UnityEngine.Object prefab )
	{
		ActorData hero = HeroManager.GetInstance().GetFightHero( pos );
		
		if( hero != m_Hero )
		{
			m_Hero = hero;
			this.Init();
			if (mModelGameObject)
				Destroy(mModelGameObject);
			mModelGameObject = null;
			mModelAnimator = null;
			UnityEngine.Object obj = ResManager.Instance.loadAssetSync(m_Hero.modelData.path, ResManager.ResideType.None);
			if (obj)
				OnLoadModel(m_Hero.id, obj);
		
		}
	}
	private void OnLoadModel( int heroId, UnityEngine.Object prefab )
	{
		// Drops a load whose hero no longer matches the current one.
		if( m_Hero==null || m_Hero.id!=heroId )
			return;
		mModelGameObject = ComponentToolkit.Instantiate(m_ModelRoot, "3DModel_" + heroId, prefab);

		ModelAI modelAI = mModelGameObject.AddComponent<ModelAI>();
		modelAI.SetUIStatus( UpdateRenderQAsParentPanel.RenderType.top , -1 );
		float origScale = mModelGameObject.transform.localScale.x;
		mModelGameObject.transform.localScale = m_Hero.modelData.scale * Vector3.one ;
		// Particles are rescaled by the ratio of the new world scale to the prefab's original
		// local x scale. For example, origScale 1 and modelData.scale 2 under a root of world
		// scale 1 gives a factor of 2. A zero or negative origScale skips this step and so avoids
		// a division by zero.
		if (origScale > 0)
		{
			ComponentToolkit.SetParticleScaleRecursively(mModelGameObject, mModelGameObject.transform.lossyScale.x / origScale);
		}
	}
	/// <summary>
	/// Replaces m_Callback on every call. When pos is unchanged, or there is no position curve or
	/// no window, it finishes at once through OnTweenOver, which enables the button and fires the
	/// callback synchronously.
	/// </summary>
	public void Reposition( ChooseHeroWindow selWnd , int pos , ChooseHeroModel.ModelCallback callback )
	{
		m_UnSelecting = (pos == -1);

		m_SelWnd = selWnd;
		m_Callback = callback;

		if (m_Pos != pos)
		{
			gameObject.SetActive(true);
			// The sign picks the direction: going from -1 to 2 gives +3, and going from 2 to -1
			// gives -3.
			int delta = pos - m_Pos;
			m_Pos = pos;

			if (!mTweenCtrl)
				mTweenCtrl = GetComponent<TweenCtrl>();

			TweenCtrl tctrl = mTweenCtrl;
			TweenCtrl.Tweener curve = tctrl ? tctrl.GetCurve(TweenCtrl.TweenType.position, null) : null;
			if (curve != null && selWnd)
			{
				tctrl.TweenOver = OnTweenOver;
				MsgDisplay.TweenFilter tf = new MsgDisplay.TweenFilter();
				// Moving to a higher index tweens from the current local position to the anchor
				// for the new index, played forward; support heroes also get the "backup" filter.
				if (delta > 0)
				{
					curve.fromT = null;
					curve.from = curve.m_Target.transform.localPosition;
					curve.toT = selWnd.GetModelPosition(m_Pos);
					tf.filterString = HeroManager.GetInstance().IsSupportHero(m_Hero.id) ? "show,backup" : "show";
					tctrl.Play(tf, TweenCtrl.PlayMode.forward);
				}
				else
				{
					// A lower index, including leaving to -1, puts the anchor on the from side and
					// the current position on the to side, played in forback mode.
					curve.fromT = selWnd.GetModelPosition(m_Pos);
					curve.toT = null;
					curve.to = curve.m_Target.transform.localPosition;
					tf.filterString = "show";
					tctrl.Play(tf, TweenCtrl.PlayMode.forback);
				}
				return;
			}
		}
		
		OnTweenOver(TweenCtrl.PlayMode.forward, true);
	}

	/// <summary>
	/// Only forward finishes enable the button and consume the callback, which is cleared so it
	/// fires at most once per Reposition. The animator speed is reset to 1 in either direction.
	/// </summary>
	private void OnTweenOver(TweenCtrl.PlayMode pm, bool isForward)
	{
		if (isForward)
			m_Btn.isEnabled = true;
		if (mModelAnimator)
			mModelAnimator.speed = 1;
		if (isForward && m_Callback != null)
		{
			m_Callback(this);
			m_Callback = null;
		}
	}
	
	public bool OnAniming
	{
		get { return mTweenCtrl != null && mTweenCtrl.Animing; }
	}
	
	
	/// <summary>
	/// Clears the first entry holding id and hides its badge; an id that is not found is ignored.
	/// m_Ids exists only after Init has run with m_Fetters set.
	/// </summary>
	public void DisableFetters(int id)
	{
		for (int j = 0; j < m_Ids.Length; ++j)
		{
			if (m_Ids[j] == id)
			{
				m_Ids[j] = 0;
			
				if (m_Fetters[j])
					m_Fetters[j].gameObject.SetActive(false);
				
				break;
			}
		}
	}
	
	/// <summary>
	/// Claims the first free entry for id, shows its badge tinted clr and returns that badge. It
	/// returns null when every entry is taken, or when the claimed entry has no badge; in that case
	/// the id stays recorded. An id of 0 cannot be told apart from a free entry.
	/// </summary>
	public GameObject TriggerFetters(int id , Color clr)
	{
		int len = m_Ids.Length;
		for (int i = 0; i < len; ++i)
		{
			if (m_Ids[i] == 0)
			{
				m_Ids[i] = id;
				
				if (m_Fetters[i])
				{
					m_Fetters[i].gameObject.SetActive(true);
					if (m_Fetters[i].m_Icon)
					    m_Fetters[i].m_Icon.color = clr;
					return m_Fetters[i].gameObject ;
				}

				break;
			}
		}
		return null ;

	}
	/// <summary>
	/// Shows the looked-up text for id and plays its tween forward. FettersDescriptOver hides the
	/// text on a forward finish. Without a TweenCtrl the text stays visible.
	/// </summary>
	public void TriggerFettersDescript(int id, int star, int times)
	{
		if (m_TxtFetter)
		{
			m_TxtFetter.text = Strings.LookUpDictionary(id);
			m_TxtFetter.gameObject.SetActive(true);
			TweenCtrl tc = m_TxtFetter.GetComponent<TweenCtrl>();
			if (tc)
			{
				tc.TweenOver = FettersDescriptOver;
				tc.PlayForward();
			}
		}
	}

    //羁绊显示后的处理
	private void FettersDescriptOver(TweenCtrl.PlayMode pm, bool b)
	{
		if (b && m_TxtFetter)
		{
			m_TxtFetter.gameObject.SetActive(false);
		}
	}
	
	/// <summary>
	/// One entry per badge; 0 marks a free entry.
	/// </summary>
	private int[] m_Ids;
}
