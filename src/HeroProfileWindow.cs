// WindowJumper is the name some windows give the window actor whose Instance is the window
// stack that jumps between windows.
global using WindowJumper = WindowActor;
using System;
using System.Collections.Generic;
using UnityEngine;
using ElviTix.TableUtility;
using ElviTix.CommandManagermanager;
using ElviTix.CommandManagermannager;
using ElviTix.ModelAIHandle;
using static GameDefines;
using expression.fundation;
using expression.fundation.tools;
using static AudioSystem;

/// <summary>
/// Shows one hero's profile in a window. Either static ShowHeroProfile stores a HeroStruct in
/// UIStat under "HEROPROFILE.STACK", but only when the hero id differs from the stored one. It then
/// jumps forward to this window and calls LoadHeroInfo. LoadHeroInfo copies the stored struct into
/// mHeroStack and fills the labels, icons, obtain-path grid, skill buttons, equipment slots, stars
/// and evolution text from it. It also clears LoadFinish, so Update builds the 3D model on a later
/// frame. HeroStruct gathers a hero's table rows from a monster, an id or an ActorData, and looks
/// up the model and fetter rows lazily.
/// </summary>
public class HeroProfileWindow : WindowActor
{
	/// <summary>
	/// Serves as WindowName and as the key that ShowHeroProfile passes to JumpToWindow and
	/// GetWindow.
	/// </summary>
	public const string name = "HeroProfileWindow";
	public override string WindowName
	{
		get { return name; }
	}

	/// <summary>
	/// The struct is rebuilt only for a new id, so reopening the same hero keeps whatever struct is
	/// already stored. The window is reloaded after every jump.
	/// </summary>
	public static void ShowHeroProfile(int heroid)
	{
		string key = "HEROPROFILE.STACK";
		if (HeroProfileWindow.HeroStack.HeroId != heroid) {
			UIStat.Instance.SetValue(key, new HeroStruct(heroid));
		}

		WindowJumper.Instance.JumpToWindow(HeroProfileWindow.name, WindowActor.JumpType.forward, null);
		HeroProfileWindow hpw = WindowJumper.Instance.GetWindow(HeroProfileWindow.name) as HeroProfileWindow;
		if (hpw) {
			hpw.LoadHeroInfo();
		}
	}

	/// <summary>
	/// A null ActorData returns before any jump. When the stored id already equals ad.HeroId, the
	/// existing struct is kept rather than rebuilt from ad.
	/// </summary>
	public static void ShowHeroProfile(ActorData ad)
	{
		if(null == ad)
			return;
		if (HeroProfileWindow.HeroStack.HeroId != ad.HeroId) {
			string key = "HEROPROFILE.STACK";
			UIStat.Instance.SetValue(key, new HeroStruct(ad));
		}

		WindowJumper.Instance.JumpToWindow(HeroProfileWindow.name, WindowActor.JumpType.forward, null);
		HeroProfileWindow hpw = WindowJumper.Instance.GetWindow(HeroProfileWindow.name) as HeroProfileWindow;
		if (hpw) {
			hpw.LoadHeroInfo();
		}
	}

	public static HeroStruct HeroStack
	{
		get {
			string key = "HEROPROFILE.STACK";
			return UIStat.Instance.GetValue<HeroStruct>(key);
		}
	}

	public UILabel _name;
	public ItemLeadPathView _path;
	public GridSupport _pathSupport;
	public Transform _modelPanel;
	public UILabel _text1;
	public UISprite _spr_heroClass;
	public UISprite _spr_rarity;
	public ButtonAgent _btn_Transform;
	public ButtonAgent _btn_Skill;
	public Transform _panelHeroDetail;
	public UILabel _labelHeroDetailInfo;
	public Transform _panelEquip;
	public ItemView[] _equips;
	public Transform[] _starPoints;
	public UILabel _lvLable;
	public UILabel _forceLable;
	public UILabel _chengjiuLabel;
	public NGUIRichText _labelEvolution;
	[TextAreaAttribute(5, 3)]
	public string _expStr;
	
	/// <summary>
	/// Built on the first ModelScale call that finds _expStr non-empty, then reused for every later
	/// scale lookup.
	/// </summary>
	private ExpressionBuilder exp;
	/// <summary>
	/// Snapshot of HeroStack taken by LoadHeroInfo; every click handler, Update and InitModel read
	/// this copy. Lazy lookups inside the struct fill only this copy.
	/// </summary>
	private HeroStruct mHeroStack;
	/// <summary>
	/// False means Update must destroy the old model and build a new one; it is set true once a
	/// model is instantiated.
	/// </summary>
	private bool LoadFinish = false;
	/// <summary>
	/// Static, so it is shared by every instance; each new model stops the previous hero's sound
	/// before playing its own.
	/// </summary>
	static private Audio sceneProtoSnd;
	
	
	/// <summary>
	/// The model currently shown under _modelPanel, destroyed before a replacement is built.
	/// </summary>
	GameObject mInsHero;

	// Use this for initialization
	protected override  void Start () {
		base.Start();
		// Loads the struct already stored in UIStat when the window first starts.
		LoadHeroInfo();
	}
	
	private void LoadHeroInfo()
	{
		// Cleared first, so the next Update replaces the model even if the rest of this method
		// runs without error.
		LoadFinish = false;
		mHeroStack = HeroStack;
		
		// Picks text 240648 only when the struct carries ActorData flagged IsChengjiuHero;
		// otherwise, including id-only structs, it picks text 240649.
		_chengjiuLabel.text = ((mHeroStack.ad !=null)&&(mHeroStack.ad.IsChengjiuHero))?GHelper.id2Str(240648):GHelper.id2Str(240649);
		_name.text = mHeroStack.HeroName;
		string rclsicon = Formatter.ReflectJobIconSpr((JobType)mHeroStack.mHero.Job);
		GHelper.setSprite(_spr_heroClass, rclsicon);
		string ricon = Formatter.ReflectRarityIcon(mHeroStack.mHero.Rank);
		GHelper.setSprite(_spr_rarity, ricon);

		// The grid is emptied and the _path template hidden; the template then serves as the
		// prefab for each AddItem below.
		_pathSupport.DisableAllGridItem();
		_path.gameObject.SetActive(false);
		// The item for a hero is keyed at hero id plus 1000, e.g. hero 25 reads item 1025; its propertyShow
		// list gives the lead path ids shown as obtain paths.
		ItemBase item = TableManager.GetInstance().GetDataByKey(typeof(ItemBase), mHeroStack.HeroId + 1000) as ItemBase;

		if (item != null) {
			int[] lpGuideIdArr = null;
			// When propertyShow does not parse, no path items are added and the grid stays empty.
			// Items are named "p0", "p1" and so on by index.
			if (Strings.ParseArray(item.propertyShow,out lpGuideIdArr)) {
				for (int i = 0; i < lpGuideIdArr.Length; ++i) {
					ItemPathWindow.LeadPathExecutor lpExec = new ItemPathWindow.LeadPathExecutor(lpGuideIdArr[i],
				                      										new ItemPathWindow.SrcInfo(item));
					GridItem gitem = _pathSupport.AddItem("p" + i, _path.gameObject);
					ItemLeadPathView ilpView = gitem.GetComponent<ItemLeadPathView>();
					ilpView.lpExec = lpExec;
				}
			}
		}
		// OnSelectionChange is assigned rather than added to, so repeated loads do not stack
		// handlers.
		_pathSupport.Reposition(true,false);
		_pathSupport.OnSelectionChange = OnPath_Click;

		// Both skill buttons are optional and share Skill_Click, which tells them apart by the
		// sender object.
		if (_btn_Skill) 
		{
			SkillMsg skillMsg = new SkillMsg(mHeroStack, SkillManager.SkillType.EndingSkill, 0, 1);
			_btn_Skill.text = skillMsg.skillname;
			_btn_Skill.textureIcon = skillMsg.icon;
			_btn_Skill.onClick = Skill_Click;
		}
		if (_btn_Transform)
		{
			SkillMsg skillMsg = new SkillMsg(mHeroStack, SkillManager.SkillType.Transform, 0, 1);
			_btn_Transform.text = skillMsg.skillname;
			_btn_Transform.textureIcon = skillMsg.icon;
			_btn_Transform.onClick =  Skill_Click;
		}

		_labelHeroDetailInfo.text = Strings.LookUpDictionary(mHeroStack.mHero.m_WholeAcquireDescriptionRef);
		_labelHeroDetailInfo.ResizeCollider();

		//init equip info
		bool isHero = (null != mHeroStack.ad);
		if(null != _panelEquip)
			_panelEquip.gameObject.SetActive(isHero);
		if(null != _lvLable)
		{
			if(isHero)
				_lvLable.text = "LV" + mHeroStack.ad.ActorLv;
		}
		if(null != _forceLable)
		{
			if(isHero)
				_forceLable.text = HeroToolkit.TheHeroForce(mHeroStack.ad).ToString("0");
		}
		
		if((null != _equips) && isHero)
		{
			// Walks back from the last index both arrays share. For example, 6 slots and 4 equips
			// gives i = 3 down to 0; the slots past that keep their earlier items.
			for (int i = Mathf.Min(_equips.Length - 1, mHeroStack.ad._equip.Length - 1); i >= 0; --i) 
			{
				if (_equips[i])
				{
					_equips[i].SetItem(mHeroStack.ad._equip[i]);
					
					ButtonAgent agent = ButtonAgent.GetButtonAgent(_equips[i].gameObject);
					// Every filled slot routes its click to BtnEquip_Click, which finds the slot
					// by comparing game objects.
					agent.onClick = BtnEquip_Click;
				}
			}
		}

		if(null != _starPoints)
		{
			if(isHero)
			{
				for(int i = 0; i < _starPoints.Length; ++i)
				{
					// Shows the first starLV points; for example, starLV 3 with 5 points activates
					// indices 0 to 2 and hides 3 and 4.
					_starPoints[i].gameObject.SetActive(i < mHeroStack.ad.starLV);
				}
			}
		}
		
		this.InintHeroEvolution();
	}

	/// <summary>
	/// Finds the clicked slot by matching the sender against each slot's game object. It stores
	/// that equip in m_equipDetail and opens ItemInfoWindow, whose load callback reads the field.
	/// </summary>
	private void BtnEquip_Click(GameObject sender)
	{
		if(null == _equips)
			return;
		int idx = -1;
		for(int i = 0; i < _equips.Length; ++i)
		{
			if(_equips[i] && _equips[i].gameObject == sender)
			{
				idx = i;
				break;
			}
		}
		// idx stays -1 when no slot matches the sender, and an empty equip slot opens nothing.
		if((-1 < idx) && (null != mHeroStack.ad._equip[idx]))
		{
			m_equipDetail = new SettlementData.ItemInfo(mHeroStack.ad._equip[idx]);
			WindowManager.Instance.showWindow("ItemInfoWindow",true,"CT",this.onWindowLoadFinish);
		}
	}
	
	/// <summary>
	/// Passes the clicked equip from BtnEquip_Click to onWindowLoadFinish, because showWindow
	/// delivers the window only through the callback.
	/// </summary>
	SettlementData.ItemInfo m_equipDetail;
	/// <summary>
	/// Gives the loaded ItemInfoWindow the stored item and refreshes its view.
	/// </summary>
	private void onWindowLoadFinish(Window win)
	{
		ItemInfoWindow itemInfoWin = win as ItemInfoWindow;
		itemInfoWin.ii = m_equipDetail;
		itemInfoWin.updateView();
	}

	/// <summary>
	/// The first pass after a load destroys the old model. If GetAsset returns nothing yet, the
	/// method returns and retries on each frame until the asset is available, then instantiates
	/// once and sets LoadFinish.
	/// </summary>
	protected override void Update()
	{
		if (!LoadFinish)
		{
			if (mInsHero)
			{
				//Destroy
				GameObject.Destroy(mInsHero);
			}

			UnityEngine.Object o = GetAsset(mHeroStack.HeroModel.myModel, true);
		 if (!o) return;
			// The model is parented under _modelPanel with the name "model".
			GameObject model = ComponentToolkit.Instantiate(_modelPanel, "model", o);
			InitModel(model);
			mInsHero = model;
			LoadFinish = true;
		}
	}
	
	/// <summary>
	/// Prepares an instantiated hero for display in the UI. It disables movement components, adds
	/// ModelAI and panel render-queue syncing, and moves every child, inactive ones included, to
	/// the UI layer. It also stops particle emission on each child and sets the scale.
	/// </summary>
	private void InitModel(GameObject modelIns)
	{
		modelIns.SetActive(true);
		modelIns.GetComponent<CharacterController>().enabled = false;
		modelIns.GetComponent<UnityEngine.NavMeshAgent>().enabled = false;
		modelIns.AddComponent<ModelAI>();
		modelIns.AddComponent<UpdateRenderQAsParentPanel>();
		int layerIdx = LayerMask.NameToLayer("UI");
		var transforms = modelIns.GetComponentsInChildren<Transform>(true);
		foreach(Transform child in transforms)
		{
			child.gameObject.layer = layerIdx;
			if(child.particleSystem)
				child.particleSystem.enableEmission = false;
		}

		modelIns.transform.localScale = ModelScale(mHeroStack.HeroModel.ModelScale, mHeroStack.HeroId, false);

		// Stops the previous hero-select sound only while its audio source can still be found,
		// then stores the new one in the static field.
		if (sceneProtoSnd != null && SEToolkit.FindAudioSrc(sceneProtoSnd.au.rootObj)) {
			sceneProtoSnd.stop();
		}

		sceneProtoSnd = SEToolkit.PlayHeroSelectSound(HeroProfileWindow.HeroStack.HeroModel);


	}

	/// <summary>
	/// Gets the default scale from the first argument, overridden by a variable in the _expStr
	/// expression. The variable is "h" plus the id, with ".trans" added when isTrans. For example,
	/// hero 25 reads "h25", and if that is declared as 0.8 the result is (0.8, 0.8, 0.8). When
	/// _expStr is empty, exp stays null and the default is used.
	/// </summary>
	private Vector3 ModelScale(float _vector3, int _ID, bool isTrans)
	{	    
		if (exp == null)
		{
			if(!string.IsNullOrEmpty(_expStr))
			{
				exp = new expression.fundation.ExpressionBuilder(0);
				expression.fundation.ExpressionTree expr = exp.buildExpressionTree(_expStr);
				// The tree is evaluated once so its variables become declared on exp before
				// isDeclared is queried.
				if(expr != null)
					expr.getValue();
			}
		}
		
		float _scale = _vector3;
		string name = "h" + _ID;
		if(isTrans)
			name += ".trans";
		if((null != exp) && exp.isDeclared(name))
		{
			float v;
			// A declared value that does not parse as a float leaves the default scale.
			if(Numberic.getFloat(exp.getVarValue(name), out v))
			{
				_scale = v;
			}
		}
		
		return new Vector3(_scale, _scale, _scale);
	}
	
	/// <summary>
	/// Fills text 240562's four placeholders with hero_Ability[0] to [3] times 0.01; for example,
	/// 150 becomes "1.5". The model row must hold at least four entries.
	/// </summary>
	private void InintHeroEvolution()
	{
		string show = Strings.LookUpDictionary(240562);
		show = Strings.DefaultComplateStr(show,"hero_Ability0",(mHeroStack.HeroModel.hero_Ability[0] * 0.01f).ToString(),
		                                  "hero_Ability1",(mHeroStack.HeroModel.hero_Ability[1] * 0.01f).ToString(),
		                                  "hero_Ability2",(mHeroStack.HeroModel.hero_Ability[2] * 0.01f).ToString(),
		                                  "hero_Ability3",(mHeroStack.HeroModel.hero_Ability[3] * 0.01f).ToString());
		_labelEvolution.RequestText(show);
	}

	#region click Skill
	/// <summary>
	/// Reads the grid's selected item rather than the clicked object, and runs its lead path only
	/// when the executor reports isvalid.
	/// </summary>
	private void OnPath_Click(GameObject goClick)
	{
		ItemLeadPathView ilpView = _pathSupport.GetSelectedComponent<ItemLeadPathView>();
		if (ilpView) {
			if (ilpView.lpExec.isvalid) {
				ItemPathWindow.LeadPathExecutor.ExecutePath(ilpView.lpExec, WindowActor.JumpType.forward);
			}
		}
	}

	/// <summary>
	/// The Transform skill is chosen only when the sender is the transform button; any other sender
	/// gets EndingSkill. The one-element message is sent to SkillDescriptWindow before the jump
	/// opens it.
	/// </summary>
	void Skill_Click(GameObject obj)
	{	
		SkillMsg skillMsg;
		if(_btn_Transform && obj == _btn_Transform.gameObject)
			 skillMsg = new SkillMsg(mHeroStack, SkillManager.SkillType.Transform, 0, 1);
		else
			 skillMsg = new SkillMsg(mHeroStack, SkillManager.SkillType.EndingSkill, 0, 1);
		WindowJumper.Instance.SendMessage("SkillDescriptWindow",SkillMsg.SerializeJson(new SkillMsg[1]{skillMsg}),false);
		WindowJumper.Instance.JumpToWindow("SkillDescriptWindow", WindowActor.JumpType.forward, null);
	}
	#endregion

	protected override  bool OnCloseThisClick()
	{
		return true;
	}
	     
	/// <summary>
	/// Shows the detail panel. The first call adds a 2048 by 2048 collider and a click listener so
	/// that a click anywhere on the panel hides it. Later calls reuse that collider.
	/// </summary>
	void BtnHeroDetail_Click(GameObject go)
	{
		_panelHeroDetail.gameObject.SetActive(true);

		BoxCollider bc = _panelHeroDetail.GetComponent<BoxCollider>();
		if (null == bc) {
			bc = _panelHeroDetail.gameObject.AddComponent<BoxCollider>();
			bc.size = new Vector3(2048f, 2048f, 0);
			UIEventListener.Get(_panelHeroDetail.gameObject).onClick = OnDetailInfoClick;
		}

		_labelHeroDetailInfo.text = Strings.LookUpDictionary(mHeroStack.mHero.m_WholeAcquireDescriptionRef);
	}


	void OnDetailInfoClick(GameObject go)
	{
		if (_panelHeroDetail.gameObject.activeSelf)
			_panelHeroDetail.gameObject.SetActive(false);
	}

}

/// <summary>
/// Holds a hero's ids and table rows. mHero is looked up in each constructor, while HeroModel and
/// Fetter are fetched on first read and cached in the struct copy that read them.
/// </summary>
public struct HeroStruct
{
	public int HeroId;
	
	private MyInt _lv;
	/// <summary>
	/// Returns the ActorData level when one is attached, otherwise _lv, which every constructor
	/// sets to 1. The setter writes _lv, which is not read while ad is set.
	/// </summary>
	public MyInt ActorLv {
		get
		{
			if(ad != null)
				return ad.ActorLv;
			return _lv;
		}
		set
		{ _lv = value; }
	}
	
	public ActorData ad;
	
	public ElviTix.TableUtility.HeroBase mHero;
	private ElviTix.TableUtility.HeroModel mHeroModel;
	
	public ElviTix.TableUtility.Monster mMonster;
	private ElviTix.TableUtility.Fetters mFetters;
	
	/// <summary>
	/// A null monster gives HeroId 0, which skips the table lookup and leaves mHero null and
	/// HeroStar 0.
	/// </summary>
	public HeroStruct(ElviTix.TableUtility.Monster monster)
	{
		mMonster = monster;
		HeroId = (null != mMonster) ? mMonster.ht : 0;
		ad = null;
		mHero = (HeroId!=0)?TableManager.GetInstance().GetDataByKey(typeof(ElviTix.TableUtility.HeroBase),HeroId) as ElviTix.TableUtility.HeroBase : null;
		mHeroModel = null;
		HeroStar = (mHero != null) ? mHero.star: 0;
		mFetters = null;
		_lv = 1;
	}
	
	/// <summary>
	/// An id missing from the HeroBase table leaves mHero null and HeroStar 0.
	/// </summary>
	public HeroStruct(int id)
	{
		ad = null;
		HeroId = id;
		mHero = TableManager.GetInstance().GetDataByKey(typeof(ElviTix.TableUtility.HeroBase),id) as ElviTix.TableUtility.HeroBase;
		mHeroModel = null;
		mMonster = null;
		HeroStar = (mHero != null) ? mHero.star: 0;
		mFetters = null;
		_lv = 1;
	}
	
	/// <summary>
	/// Takes every field from the ActorData, so the argument must not be null; the caller in this
	/// file checks for null first.
	/// </summary>
	public HeroStruct(ActorData a)
	{
		ad = a;
		HeroId = ad.HeroId;
		mHero = ad.mActorBase;
		mHeroModel = ad.mActorModel;
		mMonster = null;
		HeroStar = ad.starLV;
		mFetters = null;
		_lv = 1;
	}
	
	public ElviTix.TableUtility.HeroModel HeroModel
	{
		// Stays null when mHero is null; otherwise it is fetched by mHero.ModelType on first read.
		get { if(mHeroModel == null && mHero != null) mHeroModel =  TableManager.GetInstance().GetDataByKey(typeof(ElviTix.TableUtility.HeroModel),mHero.ModelType) as ElviTix.TableUtility.HeroModel; return mHeroModel; }
	}
	public ElviTix.TableUtility.HeroModel model { get { return HeroModel; } }
	public ElviTix.TableUtility.HeroModel modelData { get { return HeroModel; } }
	
	public ElviTix.TableUtility.Fetters Fetter
	{
		get
		{
			if(mFetters == null && mHero != null)
			{
				mFetters = TableManager.GetInstance().GetData<ElviTix.TableUtility.Fetters>(mHero.fx);
			}
			return mFetters;
		}
	}
	
	public bool IsHero
	{
		get
		{
			return (mHero != null);
		}
	}
	
	public string HeroName
	{
		get { return (mHero != null) ? MainToolkit.LookUpDictionary(mHero.name_num) : string.Empty; }
	}
	
	public string HeroModel_
	{
		get { return (HeroModel != null) ? HeroModel.pwB : string.Empty; }
	}
	
	/// <summary>
	/// Unlike HeroName, this property and the race properties below read mHero without a check and
	/// assume it is set.
	/// </summary>
	public string HeroProfile
	{
		get { return MainToolkit.LookUpDictionary(mHero.m_WholeAcquireDescriptionRef); }
	}
	
	public string HeroRace
	{
		get { return TheRaceName((GameDefines.HeroRace)mHero.race); }
	}
	
	public string HeroRaceTexture
	{
		get { return TheRaceIcon((GameDefines.HeroRace)mHero.race); }
	}
	
	public JobType HeroJob
	{
		get { return mHero != null ? (JobType)mHero.Job : default(JobType); }
	}
	
	public string HeroJobTexture
	{
		get { return TheJobIcon(HeroJob); }
	}
	
	public string HeroRarity
	{
		get { return TheRarityIcon((mHero != null)?mHero.Rank:0); }
	}

	public bool isChengjiuHero
	{
		// Tests bit 4 of ioV: ioV 6 gives true, ioV 3 gives false.
		get	{ return (null != mHero) && ((mHero.ioV & 4) != 0); }
	}
		
	/// <summary>
	/// Taken from the table's star for id and monster structs, and from ActorData.starLV otherwise.
	/// </summary>
	public int HeroStar;

	// The hero's data under the names callers use.
	public int ActorID { get { return HeroId; } }
	public ElviTix.TableUtility.HeroBase heroInfo { get { return mHero; } }
	public string i18nName { get { return HeroName; } }
	// Set by the item view (the hero's instance id) and by the grave field (the boss page shown).
	public MyInt mUniqueId;
	public int pageID;
	public int actId { get { return HeroId; } }
	public int heroId { get { return HeroId; } }
	public int m_ModelID { get { return HeroId; } }
	public ActorData ProfileID { get { return ad; } }
	public ElviTix.TableUtility.HeroBase mSetting { get { return mHero; } }
	public MyInt level { get { return ActorLv; } set { ActorLv = value; } }
	public string Name { get { return HeroName; } }
	public string name { get { return HeroName; } }
	public string strName { get { return HeroName; } }
	public string strDescription { get { return HeroProfile; } }
	public string strOccupation { get { return HeroJobTexture; } }
	// The level line of the hero's info popup (HeroInfoPopWindow.m_HeroLevel): a tower enemy's level.
	public string strQuality { get { return "Lv" + ActorLv; } }
	public int StarLevel { get { return HeroStar; } }
	public int mStarLevel { get { return HeroStar; } set { HeroStar = value; } }
	public ElviTix.TableUtility.Fetters fetters { get { return Fetter; } }
	public ElviTix.TableUtility.Fetters m_Fetters { get { return Fetter; } }
	public ElviTix.TableUtility.Fetters RelationInfo { get { return Fetter; } }
	public ElviTix.TableUtility.HeroModel card { get { return HeroModel; } }
	public ElviTix.TableUtility.HeroModel mIcon { get { return HeroModel; } }
	public bool isValid { get { return IsHero; } }
	public string headSprName { get { return (HeroModel != null) ? HeroModel.PIC_ : string.Empty; } }
	public string iconName { get { return headSprName; } }
	public string spriteName { get { return headSprName; } }
	public string mRoleTexIcon { get { return (HeroModel != null) ? HeroModel.PIC2_ : string.Empty; } }
	public string strBackGround { get { return mRoleTexIcon; } }
	// A monster team's main hero is its boss (monster type 3).
	public bool isMainHero { get { return (mMonster != null) && (mMonster.carrer == 3); } }
	// The enemy a fight against this boss is sent with: the monster's id, else the hero's.
	public int iconNum { get { return (mMonster != null) ? mMonster.DropID : HeroId; } }

	public string fetterInfo
	{
		get
		{
			ElviTix.TableUtility.Fetters f = this.Fetter;
			return (null != f) ? Strings.LookUpDictionary(f.ppQ) : string.Empty;
		}
	}
	
	public List<int> fetterEffects
	{
		get
		{
			List<int> effects = null;
			ElviTix.TableUtility.Fetters f = this.Fetter;
			if(null != f)
			{
				int[] arr = null;
				if(Strings.ParseArray(f.m_CompatibleTable, out arr))
				{
					effects = new List<int>();
					for(int i = 0; i < arr.Length; ++i)
					{
						int id = arr[i];
						// A zero id ends the list, so for ids 101, 0, 102 only 101 is read.
						if(0 == id)
							break;
						ElviTix.TableUtility.TableBuff b = ElviTix.TableUtility.TableManager.GetInstance().GetData<ElviTix.TableUtility.TableBuff>(id);
						if(null != b)
						{
							// Only buffs with ht of -2 and a positive m_HeroTableID add an effect. The
							// result is null when there is no fetter or the list does not parse.
							if((-2 == b.ht) && (0 < b.m_HeroTableID))
								effects.Add(b.m_HeroTableID);
						}
					}
				}
			}
			return effects;
		}
	}
	
	/// <summary>
	/// Only the four listed job types have icons; any other value gives "none".
	/// </summary>
	public static string TheJobIcon(JobType i)
	{
		switch(i)
		{
		case JobType.Tank:
			return "general.Spr_JobTankIcon";
		case JobType.NearWarrior:
			return "general.Spr_JobRogueIcon";
		case JobType.FarWarrior:
			return "general.Spr_JobHunterIcon";
		case JobType.Assistant:
			return "general.Spr_JobPriestIcon";
		}
		return "none";
	}
	
	/// <summary>
	/// A race outside the four cases falls back to the people icon.
	/// </summary>
	public static string TheRaceIcon(GameDefines.HeroRace race)
	{
		string[] icons = new string[4]{"draw.people", "draw.immortal", "draw.monster", "draw.zombie"};
		switch(race)
		{
		case GameDefines.HeroRace.people:
			return icons[0];
		case GameDefines.HeroRace.immortal:
			return icons[1];
		case GameDefines.HeroRace.monster:
			return icons[2];
		case GameDefines.HeroRace.zombie:
			return icons[3];
		}
		return icons[0];
	}
	
	public static string TheRaceName(GameDefines.HeroRace race)
	{
		// Text ids follow the race value, so a race whose value is 2 reads text 240012.
		return MainToolkit.LookUpDictionary(240010 + (int)race);
	}

	public static string TheRarityIcon(int rarity)
	{
		// Rarity 3 gives "general.rarity_3"; no range check is made.
		return "general.rarity_" + rarity;
	}
}
