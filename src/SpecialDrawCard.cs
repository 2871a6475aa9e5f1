/*
 * Plays a full-screen reveal of one drawn hero or item as a sequence of tween phases. A Display
 * overload supplies the hero or item, and the Start coroutine polls until that data exists. Start
 * then runs the ZoomIn, Load and Ready tweens, loads the hero model or fills the item card, plays
 * the background effects, and finally wires the back button and re-enables input. Clicking back
 * runs StopShow, which plays Quit, Unload and ZoomOut, releases the model and effects, and
 * destroys the object. m_CurrProcess records the phase reached, which other code can read through
 * CurrProcess, mCardState or m_ShowState.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using com.elvitix.mo.message;
using ElviTix.TableUtility;
using com.wd.free.iTween;
using UI.Stat;


public class SpecialDrawCard : SyncAssetsMono
{
	public Transform m_Model;
	public Transform m_Effect;
	public ButtonAgent m_BtnBack;
	public UILabel m_ItemName;
	public DrawCard m_Card;
	public Transform m_LeftEff;
	public Transform m_RightEff;
	public Transform[] m_Cardbg;
	
	public UILabel m_ItemRace;
	public UISprite m_SprRace;

	public UILabel m_itemFragement;
	public UISprite m_SprHeroRarity;
	public UILabel m_TxtHeroFragmentHelp;
	
	/// <summary>
	/// Phases in the order Start and StopShow step through them. The numeric values are cast into
	/// State, so State must stay in step with them.
	/// </summary>
	public enum ShowProcess
	{
		zoomIn = 1,
		
		load = 2,
		
		ready = 3,
		
		quit = 4,
		
		unload = 5,
		
		zoomOut = 6,
	}
	
	DrawRewardItem m_SetData;
	private ActorData m_UnLockedHero;
	private BagData.Item m_UnLockedItem;
	TweenCtrl m_TweenCtrl;
	Effect m_LoadEffect;
	Effect m_bgEff1;
	Effect m_bgEff2;
	ShowProcess m_CurrProcess = ShowProcess.zoomIn;
	private GameObject m_HeroModel;
	/// <summary>
	/// When set, the fragment label is shown at full alpha at the end of Start.
	/// </summary>
	private bool m_bRestoreFragment;
	
	/// <summary>
	/// Set when Display cannot resolve the hero; it lets Start stop waiting for data that will not
	/// arrive.
	/// </summary>
	private bool m_bInitErrorQuit = false;
	
	public ShowProcess CurrProcess
	{
		get { return m_CurrProcess; }
	}

	// The show state under the names the draw windows wait on; hideAnim is the quit tween.
	public enum State
	{
		hideAnim = ShowProcess.quit,
	}

	/// <summary>
	/// Casts the phase value directly, so only quit matches a named State member and the other
	/// phases come out as unnamed values.
	/// </summary>
	public State m_ShowState { get { return (State)m_CurrProcess; } }

	public ShowProcess mCardState { get { return m_CurrProcess; } }

	private AudioSystem.Audio m_HeroSelectSound;
	/// <summary>
	/// Guards the back button so that StopShow starts once; Start sets it true and the first click
	/// clears it.
	/// </summary>
	private bool m_ShowCompleted = false;
	
	/// <summary>
	/// Rewards of type 2 carry a hero, and a hero draw also shows the fragment label when the card
	/// carries an unlocked item. Any other type shows the item instead.
	/// </summary>
	public void Display(DrawCard card)
	{
		m_SetData = card.RewardData;
		
		if (m_SetData.type == 2)
		{
			m_UnLockedHero = card.GetUnLockedHero;
			
			m_bRestoreFragment = card.GetUnLockedItem != null;
		}
		else
		{
			m_UnLockedItem = card.GetUnLockedItem;
		}
	}
	
	/// <summary>
	/// Resolves the hero by id; if that hero is not unlocked, the error flag is set so Start does
	/// not wait forever.
	/// </summary>
	public void Display(RewardHero param)
	{
		m_UnLockedHero = HeroManager.GetInstance().GetUnlockedActor( param.heroId );
		
		m_SetData = new DrawRewardItem();
		m_SetData.hero = param;
		m_bRestoreFragment = param.restoreFragments;
		
		if( m_UnLockedHero == null)
		{
			m_bInitErrorQuit = true;
			LogManager.GetInstance().LogError("英雄没有找到,不能展示,此处强制退出.");
		}
	}
	
	/// <summary>
	/// Sets only the hero and leaves m_SetData as it was, so Start skips the fragment help text
	/// when m_SetData is null.
	/// </summary>
	public void Display(ActorData hero)
	{
		m_UnLockedHero = hero;
	}
	
	/// <summary>
	/// Each race owns two consecutive background entries: race 2 gives baseIndex 4, so entries 4
	/// and 5 show and all others hide. Items pass 0 and get entries 0 and 1, and null slots are
	/// skipped.
	/// </summary>
	void UpdateFrameState(int race)
	{
		int baseIndex = race * 2;
		for (int i = 0; i < m_Cardbg.Length; ++i)
		{
			if (!m_Cardbg[i])
			{
				continue;
			}
			
			m_Cardbg[i].gameObject.SetActive( i == baseIndex || i == (baseIndex + 1));
		}
	}
	
	void SetNameTextColor(string racebgcolor)
	{
		// Keeps the label's current alpha so that only the hue changes while a tween fades the
		// label.
		Color color = MainToolkit.TheColorValue(racebgcolor);
		color.a = m_ItemName.color.a;
		m_ItemName.color = color;
	}
	
	IEnumerator Start()
	{
		m_ShowCompleted = true;

		// Input stays blocked for the whole reveal and is re-enabled only after the Ready tween
		// finishes.
		GRoot.Instance.m_EnableRecvInput = false;
		m_Card.gameObject.SetActive(false);
		
		m_TweenCtrl = GetComponent<TweenCtrl>();
		if(m_TweenCtrl)
			m_TweenCtrl.Play(new SampleStrFilter("ZoomIn"), TweenCtrl.PlayMode.forward);
        
		m_CurrProcess = ShowProcess.zoomIn;
		
		// Display may be called after Start begins, so this polls every frame until a hero or item
		// is set or the error flag ends the wait.
		while (!m_bInitErrorQuit && (m_UnLockedHero == null && m_UnLockedItem == null))
			yield return null;
		
		if( m_UnLockedHero != null )
			UpdateFrameState(m_UnLockedHero.GetRace);
		else if( m_UnLockedItem != null )
			UpdateFrameState(0);
		
		// The load effect and the Load tween start only once ZoomIn has finished.
		while (m_TweenCtrl && m_TweenCtrl.IsPlaying)
			yield return null;
		
		m_LoadEffect = EffectManager.GetInstance().play(1039, null, m_Effect.gameObject);
		
		m_CurrProcess = ShowProcess.load;
		if (m_TweenCtrl)
			m_TweenCtrl.Play(new SampleStrFilter("Load"), TweenCtrl.PlayMode.forward);
		
		if (m_UnLockedHero != null)
		{
			Object asset = null;
			
			// GetAsset is polled once per frame until the avatar asset has loaded.
			do
			{
				asset = GetAsset(m_UnLockedHero.GetIDInfo().uiAvatar, true);
				if (!asset)
					yield return null;
			}
			while (!asset);
			
			m_HeroModel = ComponentToolkit.Instantiate(m_Model, "heroModel", asset);
			var heroAI = m_HeroModel.AddComponent<ModelAI>();
			heroAI.SetUIStatus(UpdateRenderQAsParentPanel.RenderType.top);
			//restore the scale to its true scale
			ComponentToolkit.SetParticleScaleRecursively(m_HeroModel, m_HeroModel.transform.lossyScale.x);
			
			m_ItemName.text = m_UnLockedHero.GetHeroName();
			m_HeroSelectSound = SEToolkit.PlayHeroSelectSound(m_UnLockedHero.GetIDInfo());
			
			SetNameTextColor( Formatter.RarityHXColor(m_UnLockedHero.GetRarity) );
			m_ItemRace.gameObject.SetActive(true);
            
            if (m_SprHeroRarity)
            {
            	GHelper.setSprite(m_SprHeroRarity, Formatter.ReflectRarityIcon(m_UnLockedHero.GetRarity));        
            	m_SprHeroRarity.gameObject.SetActive(true);
            }
            
			m_SprRace.gameObject.SetActive(true);

		// Only hero draws that came with a reward item show the fragment count help text.
		if (m_SetData != null && m_SetData.hero != null && m_SetData.hero.item != null)
			{
				ItemInfo heroFragment = m_SetData.hero.item;
				var strHeroFragmentHelp = Strings.LookUpDictionary(240527);
				strHeroFragmentHelp = Strings.DefaultComplateStr(strHeroFragmentHelp, "fragNum", heroFragment.itemNum);
				m_TxtHeroFragmentHelp.text = strHeroFragmentHelp;
			}

			GHelper.setSprite(m_SprRace, RaceIcon((GameDefines.HeroRace)m_UnLockedHero.GetRace));
			
		}
		else if (m_UnLockedItem != null)
		{
			m_SprRace.gameObject.SetActive(false);
			m_ItemRace.gameObject.SetActive(false);
			m_Card.RewardData = m_SetData;
            
			m_Card.gameObject.SetActive(true);
   
			m_ItemName.text = m_UnLockedItem.Name;
			
			// Qualities 4 and 5 get their own name colors; every other quality uses the default
			// color.
			switch (m_UnLockedItem.TheBase.quality)
			{
				case 4:
					SetNameTextColor("fa791a");
				break;
				
				case 5:
                	SetNameTextColor("ff0000");
				break;
				
				default:
                	SetNameTextColor("f0f0f0");
				break;
			}
		}
		
		while (m_TweenCtrl && m_TweenCtrl.IsPlaying)
			yield return null;
		
		// Items pass race 0, which RaceEffId maps to its fallback id, and both side anchors play
		// the same effect.
		int effectID = (m_UnLockedHero == null) ? RaceEffId(0) : RaceEffId(m_UnLockedHero.GetRace);
        
		m_CurrProcess = ShowProcess.ready;
		m_bgEff1 = EffectManager.GetInstance().play(effectID, null, m_LeftEff.gameObject);
		m_bgEff2 = EffectManager.GetInstance().play(effectID, null, m_RightEff.gameObject);
		if (m_TweenCtrl)
		{
			m_TweenCtrl.Play(new SampleStrFilter("Ready"), TweenCtrl.PlayMode.forward);
		
			while (m_TweenCtrl.IsPlaying)
				yield return null;
		}
		
		yield return null;
        
		// The back button is wired only at this point, so a click during the reveal does nothing.
		m_BtnBack.m_onClick = BtnBack_Click;
		
		GRoot.Instance.m_EnableRecvInput = true;
		
		if (m_bRestoreFragment)
		{
			m_itemFragement.alpha = 1.0f;
			m_itemFragement.gameObject.SetActive(true);
		}
	}
	
	void BtnBack_Click(GameObject gameObject)
	{
		if (m_ShowCompleted)
		{
			m_ShowCompleted = false;
			// StartCoroutine with a string looks the method up by name, so renaming StopShow would
			// break the back button without a compile error.
			StartCoroutine("StopShow");
		}
	}
	
	IEnumerator StopShow()
	{
		m_CurrProcess = ShowProcess.quit;
		
		if (m_TweenCtrl)
		{
			m_TweenCtrl.reinit();
			// The tween controller is reset before the Quit tween plays in forback mode.
			m_TweenCtrl.Play(new SampleStrFilter("Quit"), TweenCtrl.PlayMode.forback);
		
			while (m_TweenCtrl.IsPlaying)
				yield return null;
		}
		
		// In the unload phase the model, the load effect, the item card and both background
		// effects are released before the Unload tween plays.
		m_CurrProcess = ShowProcess.unload;
		
		Destroy(m_HeroModel);
		m_LoadEffect.stop();
		m_LoadEffect = null;
		
		m_Card.gameObject.SetActive(false);
		
		m_bgEff1.stop();
		m_bgEff1 = null;
		m_bgEff2.stop();
		m_bgEff2 = null;
		
		if (m_TweenCtrl)
		{
			m_TweenCtrl.Play(new SampleStrFilter("Unload"), TweenCtrl.PlayMode.forback);
		
			while (m_TweenCtrl.IsPlaying)
				yield return null;
		}
		
		m_CurrProcess = ShowProcess.zoomOut;
		if (m_TweenCtrl)
		{
			m_TweenCtrl.Play(new SampleStrFilter("ZoomOut"), TweenCtrl.PlayMode.forback);
		
			while (m_TweenCtrl.IsPlaying)
				yield return null;
		}
		
		// Destroy takes effect at the end of the frame, so the hero sound is still stopped below.
		Destroy(gameObject);
		if (m_HeroSelectSound != null)
			m_HeroSelectSound.stop();
     	}
	
	/// <summary>
	/// Maps a race to its sprite name; unknown races fall back to the people icon.
	/// </summary>
	string RaceIcon(GameDefines.HeroRace race)
	{
		switch (race)
		{
		case GameDefines.HeroRace.people:
			return "draw.people";
		case GameDefines.HeroRace.immortal:
			return "draw.immortal";
		case GameDefines.HeroRace.monster:
			return "draw.monster";
		case GameDefines.HeroRace.zombie:
			return "draw.zombie";
		default:
			return "draw.people";
		}
	}
	
	/// <summary>
	/// Follows the same race-to-value pattern as RaceIcon and falls back to the people value.
	/// </summary>
	string RaceBgColor(GameDefines.HeroRace race)
	{
		switch (race)
		{
		case GameDefines.HeroRace.people:
			return "001400";
		case GameDefines.HeroRace.immortal:
			return "000914";
		case GameDefines.HeroRace.monster:
			return "0a0014";
		case GameDefines.HeroRace.zombie:
			return "151515";
		default:
			return "001400";
		}
	}
	
	/// <summary>
	/// Races 1 to 4 map to race + 1042, so race 3 gives 1045. Anything else, including the 0 passed
	/// for items, gives 1040.
	/// </summary>
	int RaceEffId(int race)
	{
		if (race < 1 || race > 4)
			return 1040;
		return race + 1042;
	}
	
	string RaceFrameColor(GameDefines.HeroRace race)
	{
		switch (race)
		{
		case GameDefines.HeroRace.people:
			return "16342a";
		case GameDefines.HeroRace.immortal:
			return "172148";
		case GameDefines.HeroRace.monster:
			return "2c1748";
		case GameDefines.HeroRace.zombie:
			return "2f2f2f";
		default:
			return "16342a";
		}
	}
	
	/// <summary>
	/// Public and static so other code can color race text without an instance; unknown races use
	/// the people color.
	/// </summary>
	public static string RaceTextColor(GameDefines.HeroRace race)
	{
		switch (race)
		{
		case GameDefines.HeroRace.people:
			return "70fe92";
		case GameDefines.HeroRace.immortal:
			return "6ee2ff";
		case GameDefines.HeroRace.monster:
			return "bc6aff";
		case GameDefines.HeroRace.zombie:
			return "ffffff";
		default:
			return "70fe92";
		}
	}
}
