/*
 * Drives one hero's entry in ArenaUsualHeroWindow, which is a name card plus a 3D model that moves
 * between rows. SetHero looks up the hero, and Init rebuilds the card only when the hero changes;
 * the model is instantiated once and kept, frozen, on the UI layer. Reposition tweens the entry to
 * a row, and OnTweenOver then re-enables input, starts the animator and calls the callback. Fetter
 * buttons act as slots that TriggerFetters fills and DisableFetters frees. Main-force state is
 * shared with the owner window through its mainForceHeroId and heroModels.
 */
using UnityEngine;
using com.elvitix.mo.message;
using ElviTix.TableUtility;

public class ArenaChooseHeroModel : SyncAssetsMono {

	public UISprite jobCircleSprite;
	public UISprite jobIconSprite;
	public UILabel titleLabel;
	public UILabel nameLabel;
	public Transform modelTemplate;
	public ButtonAgent button;
	public UISprite equipDot1;
	public UISprite equipDot2;
	public UISprite equipDot3;

	private TweenCtrl tweenCtrl;

	public UILabel fetterDescLabel;
	public ButtonAgent[] fetterButtons;
	/// <summary>
	/// Fetter id held by each button slot, where 0 means free; it is created in Init, so the fetter
	/// methods need Init to have run.
	/// </summary>
	private int[] fetterIds;
	// 组件区
	public Transform mainForceMark;

	private Effect candidateEffect;
	private Effect mainForceEffect;

	// 回调区委托
	public delegate void ModelCallback(ArenaChooseHeroModel data);
	private ModelCallback callback;

	// 私有属性
	private ActorData hero;
	private ArenaUsualHeroWindow ownerWindow;

	// 配置变量
	private bool isUnplaced;

	// 缓存变量
	private int currentRow = -1;

	private GameObject model;
	private Animator animator;

	// 实例化们
	private ArenaLineupSlot lineupSlot;
	public ArenaLineupSlot LineupSlot { get { return lineupSlot; } set { lineupSlot = value; } }
	/// <summary>
	/// Both report 0 while no hero is set.
	/// </summary>
	public int m_AID { get { return hero != null ? hero.heroid : 0; } }
	public bool m_MarkToDestroy { get { return isUnplaced; } }
	public bool m_PreviewMode;

	public void UpdateEquipment() {
		if (hero == null) {
			return;
		}
		// Assumes equipLst has at least three entries; each dot is shown and given a sprite only
		// when its slot holds an item.
		equipDot1.gameObject.SetActive(hero.equipLst[0] != null);
		if (equipDot1.gameObject.activeSelf) {
			GHelper.setSprite (equipDot1, Formatter.ReflectEquipDotIcon (hero.equipLst [0]));
		}
		equipDot2.gameObject.SetActive(hero.equipLst[1] != null);
		if (equipDot2.gameObject.activeSelf) {
			GHelper.setSprite (equipDot2, Formatter.ReflectEquipDotIcon (hero.equipLst [1]));
		}
		equipDot3.gameObject.SetActive(hero.equipLst[2] != null);
		if (equipDot3.gameObject.activeSelf) {
			GHelper.setSprite (equipDot3, Formatter.ReflectEquipDotIcon (hero.equipLst [2]));
		}
	}

	public void Init () {
		// Clicks and the name collider stay off until a tween finishes with complete set in
		// OnTweenOver.
		button.enableRuntimeCheck = false;
		ButtonAgent agent = ButtonAgent.GetButtonAgent(button.gameObject);
		agent.onClick = OnBtn_Click;
		mainForceMark.gameObject.SetActive (false);
		nameLabel.GetComponent<BoxCollider>().enabled = false;
		// init fetters
		if (fetterButtons != null) {
			fetterIds = new int[fetterButtons.Length];
			for (int i = 0; i < fetterButtons.Length; ++i) {
				if (fetterButtons[i]) {
					fetterButtons[i].gameObject.SetActive (false);
				}
			}
		}
		string jobSprName;
		// Tank and any job not listed share the default circle sprite.
		switch (hero.job) {
		case JobType.Assistant:
			jobSprName = "Spr_MegicMethod_Green";
			break;
		case JobType.FarWarrior:
			jobSprName = "Spr_MegicMethod_Purple";
			break;
		case JobType.NearWarrior:
			jobSprName = "Spr_MegicMethod_Red";
			break;
		case JobType.Tank:
		default:
			jobSprName = "Spr_MegicMethod_Yelow";
			break;
		}
		GHelper.setSprite (jobCircleSprite, jobSprName);
		// The colour tags tint the looked-up prefix and switch back to white before the title.
		titleLabel.text = "[fef9ba]" + MainToolkit.LookUpDictionary (240128) + "[ffffff]" + hero.Title;
		nameLabel.text = hero.Name;
		GHelper.setSprite(jobIconSprite, Formatter.ReflectJobIconSpr(hero.job));
		UpdateEquipment();
	}

	/// <summary>
	/// Run on every object of the model hierarchy, so the whole model renders on the UI layer with
	/// particle emission turned off.
	/// </summary>
	private void SetModelUILayer(GameObject set) {
		set.layer = LayerMask.NameToLayer ("UI");
		if (set.particleSystem) {
			set.particleSystem.enableEmission = false;
		}
	}

	private void OnBtn_Click(GameObject sender) {
		if (ownerWindow && hero != null) {
			ownerWindow.SelectHero (hero, false, true);
		}
	}
	/// <summary>
	/// Init runs only when the looked-up hero differs from the current one, so repeat calls with
	/// the same id keep the card as it is; a null lookup clears the hero.
	/// </summary>
	public void SetHero(int heroID, Object transInfo) {
		ActorData data = HeroManager.GetInstance().GetFightHero(heroID);
		if (data != hero) {
			hero = data;
			if (hero != null) {
				Init();
			}
		}

		// 设置模型，模型生命周期与上面不同,无需重置上面的东西
		if (transInfo && !model && hero != null) {
			// 生成模型
			model = ComponentToolkit.Instantiate(modelTemplate, "3DModel_" + heroID, transInfo);
			// Uniform scale by the job's size, e.g. charSize 1.2 gives (1.2, 1.2, 1.2).
			model.transform.localScale = Vector3.one * hero.jobInfo.charSize;
			// Navigation and the character controller are turned off so the model stays where it
			// is placed.
			model.GetComponent<NavMeshAgent>().enabled = false;
			model.GetComponent<CharacterController>().enabled = false;
			model.AddComponent<ModelAI>();
			animator = model.GetComponent<Animator>();
			// Frozen until OnTweenOver sets the speed back to 1.
			animator.speed = 0;
			ComponentToolkit.SetGameObjectRecursively(model, SetModelUILayer);
		}
	}
	/// <summary>
	/// A row of -1 marks the entry as unplaced, which m_MarkToDestroy and IsUnplaced report.
	/// </summary>
	public void Reposition(ArenaUsualHeroWindow ista,int row, ModelCallback callBack) {
		isUnplaced = row == -1;

		ownerWindow = ista;
		gameObject.SetActive(true);
		callback = callBack;
		if (currentRow != row) {
			gameObject.SetActive(true);
			// E.g. from row -1 to row 2, delta 3 tweens from the current position to row 2; a
			// negative delta puts row 2 at the from end and plays the curve backward.
			int delta = row - currentRow;
			currentRow = row;
			if (!tweenCtrl) { tweenCtrl = GetComponent<TweenCtrl>(); }
			TweenCtrl ctrl = tweenCtrl;
			// With no TweenCtrl, no position curve or no owner window, no tween plays and the code
			// falls through to finish at once.
			var lerper = (ctrl) ? ctrl.GetCurve(TweenCtrl.TweenType.position, null) : null;
			if (lerper != null && ista) {
				ctrl.onCallback = OnTweenOver;
				if (delta > 0) {
					// falling
					lerper.fromT = null;
					lerper.from = lerper.m_Target.transform.localPosition;
					lerper.toT = ista.GetModelPosition(row);
					ctrl.PlayForward ();
				} else {
					lerper.fromT = ista.GetModelPosition(row);
					lerper.toT = null;
					lerper.to = lerper.m_Target.transform.localPosition;
					ctrl.PlayForback ();
				}
				// The callback runs later, when the tween's onCallback reaches OnTweenOver.
				return;
			}
		}
		// Reached when the row is unchanged or no tween could start; it reports completion
		// straight away.
		OnTweenOver (TweenCtrl.PlayMode.forward, true);
	}
	public bool IsUnplaced {get{return isUnplaced;}}
	public int Row { get { return currentRow; } }
	public int HeroId { get { return hero != null ? hero.heroId :0; } }

	/// <summary>
	/// The animator resumes even on an incomplete finish, but input and the callback wait for a
	/// complete one.
	/// </summary>
	private void OnTweenOver(TweenCtrl.PlayMode mode, bool complete) {
		if (complete) {
			button.enableRuntimeCheck = true;
			nameLabel.GetComponent<BoxCollider> ().enabled = true;
		}
		if (animator) {
			animator.speed = 1f;
		}
		if (complete && callback != null) {
			callback(this);
		}
	}

	public bool IsForward {get{return tweenCtrl && tweenCtrl.isForward;}}

	/// <summary>
	/// Frees only the first slot that holds this id and hides its button.
	/// </summary>
	public void DisableFetters(int fetterID) {
		for (int i = 0; i < fetterIds.Length; ++i) {
			if (fetterIds[i] == fetterID) {
				fetterIds[i] = 0;
				if (fetterButtons[i]) {
					fetterButtons[i].gameObject.SetActive (false);
				}
				break;
			}
		}
	}
	/// <summary>
	/// Takes the first free slot, e.g. ids {5,0,0} with fetter 7 become {5,7,0} and return button
	/// 1; returns null when all slots are taken or that slot has no button, and the slot stays
	/// claimed either way.
	/// </summary>
	public GameObject TriggerFetters(int fetterID, Color color) {
		for (int i = 0; i < fetterIds.Length; ++i) {
			if (fetterIds[i] == 0) {
				fetterIds[i] = fetterID;
				if (fetterButtons[i]) {
					fetterButtons[i].gameObject.SetActive(true);
					if (fetterButtons[i].m_Icon) {
						fetterButtons[i].m_Icon.color = color;
					}
					return fetterButtons[i].gameObject;
				}
				return null;
			}
		}
		return null;
	}

	/// <summary>
	/// Shows the looked-up text; if the label has a TweenCtrl, FettersDescriptOver hides the label
	/// when the tween completes.
	/// </summary>
	public void TriggerFettersDescript(int id,int grade,int data) {
		if (fetterDescLabel) {
			fetterDescLabel.text = Strings.LookUpDictionary (id);
			fetterDescLabel.gameObject.SetActive (true);
			TweenCtrl ctrl = fetterDescLabel.GetComponent<TweenCtrl> ();
			if (ctrl) {
				ctrl.onCallback = FettersDescriptOver;
				ctrl.PlayForward ();
			}
		}
	}
	private void FettersDescriptOver(TweenCtrl.PlayMode mode, bool complete) {
		if (complete && fetterDescLabel) {
			fetterDescLabel.gameObject.SetActive (false);
		}
	}
	// 选择主力模式 当该英雄被点击成为主力时，做几件事
	private void ChooseMainForce(GameObject sender){
	
		// Another hero that is already main force is cleared through its setter; clicking the
		// current main force turns it off and stops there.
		if (ownerWindow.mainForceHeroId != -1) {
			if (ownerWindow.mainForceHeroId != hero.heroId)
				ownerWindow.heroModels [ownerWindow.mainForceHeroId].isMainForce = false;
			else {
				isMainForce = false;
				return;
			}
		}
		// 将其他人全部重置
		var frInter = ownerWindow.heroModels.GetEnumerator ();
		// Stops the candidate effect on every model, since a main force has now been chosen.
		while (frInter.MoveNext ()) {
			var currEle = frInter.Current.Value;
			if (currEle.candidateEffect != null) {
				currEle.candidateEffect.stop ();
				currEle.candidateEffect = null;
			}
		}
		// Only do effect
		ownerWindow.mainForceHeroId = hero.heroId;
		// The sound and mark effect start only when no main-force effect is running.
		if (mainForceEffect == null) {
			AudioSystem.instance.play (139, null, AudioSystem.SwitchType.Fade, null);
			mainForceEffect = EffectManager.instance.play (1178, null, mainForceMark.gameObject, null, null, 0);
		}
		mainForceMark.gameObject.SetActive(true);

	}
	/// <summary>
	/// The getter reads the mark's visibility. Setting true does nothing; setting false stops the
	/// effect, hides the mark, resets the owner's id to -1 and restarts a candidate effect on each
	/// model that lacks one.
	/// </summary>
	public bool isMainForce {
		get{return mainForceMark.gameObject.activeSelf;}
		set{
			if (!value) {
				if (mainForceEffect != null) {
					mainForceEffect.stop ();
					mainForceEffect = null;
				}
				mainForceMark.gameObject.SetActive(false);
				ownerWindow.mainForceHeroId = -1;
				var frInter = ownerWindow.heroModels.GetEnumerator ();
				while (frInter.MoveNext ()) {
					var currEle = frInter.Current.Value;
					if (currEle.candidateEffect == null) {
						currEle.candidateEffect = EffectManager.instance.play(1177, null, currEle.nameLabel.gameObject, null, null, 0);
					}
				}
			}
		}
	}
}
