/*
 * Keeps one shared cache that maps each table row type to a dictionary of its rows keyed by
 * integer id, building each table lazily. The singleton's init registers one builder per row type
 * and opens a gate flag. Build then asks ResManager to load table sources, empties the cache, and
 * starts a coroutine that builds a fixed list of tables, one per frame, before BuildFinished
 * copies constants into GameDefines. Lookups through GetDataPool, GetData and GetDataByKey build a
 * missing table from its builder and keep it until Release, ReleaseDataPool or the next Build
 * drops it. Build proceeds only while the gate is open and closes it each time, so a later rebuild
 * needs Valid set to true first.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using MisC;
using UnityEngine;
using ElviTix.CommonUtils;

namespace ElviTix.TableUtility {


	public class TableManager {

		#region 变量
		private const int _dataDelimTwo = 2;

		//slot singletons
		private static TableManager _instance;

		/// <summary>
		/// Gate for Build: set true at the end of init and through the Valid setter, cleared by
		/// Build once a rebuild has started; while it is false Build returns at once.
		/// </summary>
		private bool tableMtx;

		/// <summary>
		/// Whether ResManager.init also drops the cached table texts (false keeps them).
		/// </summary>
		public bool mTableClearLua = false;

		/// <summary>
		/// Set once the base package has been downloaded on a first start.
		/// </summary>
		public bool bFirstLogin;

		/// <summary>
		/// Cache of built tables. Entries appear on the first GetDataPool for a type or through
		/// AddDataPool, and stay until Release, ReleaseDataPool or Build removes them.
		/// </summary>
		private Dictionary<Type, Dictionary<int, TableBase>> tablePools = new Dictionary<Type, Dictionary<int, TableBase>>();
		/// <summary>
		/// Filled once by init. A type with no entry here cannot be built: GetDataPool logs an
		/// error and returns null for it.
		/// </summary>
		private Dictionary<Type, ITableBuilder> BuilderPools = new Dictionary<Type, ITableBuilder>();

		#endregion

		#region 单例
		/// <summary>
		/// An instance created directly skips init, so it has no builders and its gate stays
		/// closed; GetInstance is the path that registers them.
		/// </summary>
		public TableManager() {
		}

		/// <summary>
		/// Creates the instance and runs init only on the first call; every later call returns that
		/// same object.
		/// </summary>
		public static TableManager GetInstance() {
			if (_instance == null) {
				_instance = new TableManager();
				_instance.init();
			}
			return _instance;
		}
		#endregion

		#region 函数
		/// <summary>
		/// Registers one builder per row type. Dictionary.Add throws on a duplicate key, so each
		/// type may appear only once in this list, and init must run only once per instance, which
		/// GetInstance ensures by calling it only on creation.
		/// </summary>
		private void init() {
			// typeof(Dictionary) has no type arguments, so this names a non-generic row type
			// rather than the generic collection used for the pools.
			BuilderPools.Add(typeof(Dictionary), new TableBuilder<Dictionary>());
			BuilderPools.Add(typeof(HeroBase), new TableBuilder<HeroBase>());
			BuilderPools.Add(typeof(HeroExtra), new TableBuilder<HeroExtra>());
			BuilderPools.Add(typeof(HeroModel), new TableBuilder<HeroModel>());
			BuilderPools.Add(typeof(HeroGrow), new TableBuilder<HeroGrow>());
			BuilderPools.Add(typeof(HeroMaterial), new TableBuilder<HeroMaterial>());

			BuilderPools.Add(typeof(MonsterGroup), new TableBuilder<MonsterGroup>());
			BuilderPools.Add(typeof(Monster), new TableBuilder<Monster>());

			BuilderPools.Add(typeof(DungeonSchedule), new TableBuilder<DungeonSchedule>());
			BuilderPools.Add(typeof(DungeonGroup), new TableBuilder<DungeonGroup>());

			BuilderPools.Add(typeof(TableEffect), new TableBuilder<TableEffect>());
			BuilderPools.Add(typeof(TableBuff), new TableBuilder<TableBuff>());
			BuilderPools.Add(typeof(TableBuffMask), new TableBuilder<TableBuffMask>());

			BuilderPools.Add(typeof(ItemBase), new TableBuilder<ItemBase>());
			BuilderPools.Add(typeof(ItemGroup), new TableBuilder<ItemGroup>());
			BuilderPools.Add(typeof(DropItemModel), new TableBuilder<DropItemModel>());

			BuilderPools.Add(typeof(SkillBase), new TableBuilder<SkillBase>());
			BuilderPools.Add(typeof(SkillHurt), new TableBuilder<SkillHurt>());
			BuilderPools.Add(typeof(SkillHeal), new TableBuilder<SkillHeal>());
			BuilderPools.Add(typeof(SkillSummon), new TableBuilder<SkillSummon>());
			BuilderPools.Add(typeof(SkillMorph), new TableBuilder<SkillMorph>());
			BuilderPools.Add(typeof(TableSkillEvents), new TableBuilder<TableSkillEvents>());
			BuilderPools.Add(typeof(TableEquipmentSkill), new TableBuilder<TableEquipmentSkill>());
			BuilderPools.Add(typeof(EquipmentSet), new TableBuilder<EquipmentSet>());

			BuilderPools.Add(typeof(EquipmentGrow), new TableBuilder<EquipmentGrow>());

			BuilderPools.Add(typeof(LevelUp), new TableBuilder<LevelUp>());
			BuilderPools.Add(typeof(TableHeadNumb), new TableBuilder<TableHeadNumb>());

			BuilderPools.Add(typeof(AffixModel), new TableBuilder<AffixModel>());
			BuilderPools.Add(typeof(AffixModelGroup), new TableBuilder<AffixModelGroup>());

			BuilderPools.Add(typeof(Compose), new TableBuilder<Compose>());
			BuilderPools.Add(typeof(MonsterAI), new TableBuilder<MonsterAI>());
			BuilderPools.Add(typeof(SkillCondition), new TableBuilder<SkillCondition>());
			BuilderPools.Add(typeof(FormulaCondition), new TableBuilder<FormulaCondition>());
			BuilderPools.Add(typeof(ConditionStrategy), new TableBuilder<ConditionStrategy>());

			BuilderPools.Add(typeof(MsgConfig), new TableBuilder<MsgConfig>());
			BuilderPools.Add(typeof(TableSitcomTrigger), new TableBuilder<TableSitcomTrigger>());

			BuilderPools.Add(typeof(TablePreload), new TableBuilder<TablePreload>());
			BuilderPools.Add(typeof(TableGuide), new TableBuilder<TableGuide>());

			BuilderPools.Add(typeof(TableSound), new TableBuilder<TableSound>());

			BuilderPools.Add(typeof(MissionBase), new TableBuilder<MissionBase>());
			BuilderPools.Add(typeof(HeadList), new TableBuilder<HeadList>());
			BuilderPools.Add(typeof(ConstDefinition), new TableBuilder<ConstDefinition>());
			BuilderPools.Add(typeof (VipBase), new TableBuilder<VipBase>());
			BuilderPools.Add(typeof (ShopGoods), new TableBuilder<ShopGoods>());
			BuilderPools.Add(typeof (ShopDynamicPrice), new TableBuilder<ShopDynamicPrice>());
			BuilderPools.Add(typeof (ShopBase), new TableBuilder<ShopBase>());
			BuilderPools.Add(typeof (VersionHero), new TableBuilder<VersionHero>());
			BuilderPools.Add(typeof (ActivityCfg), new TableBuilder<ActivityCfg>());
			BuilderPools.Add(typeof (ActivityGroup), new TableBuilder<ActivityGroup>());
			BuilderPools.Add(typeof (SignIn), new TableBuilder<SignIn>());

			BuilderPools.Add(typeof (EquipmentLevelUp), new TableBuilder<EquipmentLevelUp>());
			BuilderPools.Add(typeof (LeadPath), new TableBuilder<LeadPath>());
			BuilderPools.Add(typeof (EquipmentMix), new TableBuilder<EquipmentMix>());
			BuilderPools.Add(typeof (TableSitcomRole), new TableBuilder<TableSitcomRole>());
			BuilderPools.Add(typeof (LoadingHelp), new TableBuilder<LoadingHelp>());

			BuilderPools.Add(typeof (ArenaCfg), new TableBuilder<ArenaCfg>());
			BuilderPools.Add(typeof (RandomName), new TableBuilder<RandomName>());
			BuilderPools.Add(typeof (ArenaExpression), new TableBuilder<ArenaExpression>());

			BuilderPools.Add(typeof (EquipPlan), new TableBuilder<EquipPlan>());

			BuilderPools.Add(typeof (DungeonScheduleSpecial), new TableBuilder<DungeonScheduleSpecial>());

			BuilderPools.Add(typeof (TableTower), new TableBuilder<TableTower>());
			BuilderPools.Add(typeof (ItemGroupSpecial), new TableBuilder<ItemGroupSpecial>());
			BuilderPools.Add(typeof (EquipEnchant), new TableBuilder<EquipEnchant>());
			BuilderPools.Add(typeof (TableTowerShop), new TableBuilder<TableTowerShop>());
			BuilderPools.Add(typeof (ShopGroup), new TableBuilder<ShopGroup>());
			BuilderPools.Add(typeof (Skillsound), new TableBuilder<Skillsound>());
			BuilderPools.Add(typeof (Fetters), new TableBuilder<Fetters>());
			BuilderPools.Add(typeof (FunctionOpen), new TableBuilder<FunctionOpen>());
			BuilderPools.Add(typeof (Herosupport), new TableBuilder<Herosupport>());
			BuilderPools.Add(typeof (TableSociaty), new TableBuilder<TableSociaty>());
			BuilderPools.Add(typeof (SocityRuinsCfg), new TableBuilder<SocityRuinsCfg>());
			BuilderPools.Add(typeof (RunisReward), new TableBuilder<RunisReward>());
			BuilderPools.Add(typeof (SociatySkill), new TableBuilder<SociatySkill>());
			BuilderPools.Add(typeof (TableStarMap), new TableBuilder<TableStarMap>());
			BuilderPools.Add(typeof (SocityMachineCemetery), new TableBuilder<SocityMachineCemetery>());
			BuilderPools.Add(typeof (TableGem), new TableBuilder<TableGem>());
			BuilderPools.Add(typeof(SocMachineBeast), new TableBuilder<SocMachineBeast>());
			BuilderPools.Add(typeof(SocWorldBoss), new TableBuilder<SocWorldBoss>());
			BuilderPools.Add(typeof(JsonRward), new TableBuilder<JsonRward>());
			BuilderPools.Add(typeof(CittaBase), new TableBuilder<CittaBase>());

			BuilderPools.Add(typeof(WorldBossSpecialTalk), new TableBuilder<WorldBossSpecialTalk>());

			BuilderPools.Add(typeof(TableMaterial), new TableBuilder<TableMaterial>());

			BuilderPools.Add(typeof(EquipmentRecastAffix), new TableBuilder<EquipmentRecastAffix>());//装备洗池子OnOK
			BuilderPools.Add(typeof(EquipmentRecastCost), new TableBuilder<EquipmentRecastCost>());//装备洗炼OnOK
			
			BuilderPools.Add(typeof(ArtifactBase), new TableBuilder<ArtifactBase>());
			BuilderPools.Add(typeof(ArtifactLevelUp), new TableBuilder<ArtifactLevelUp>());
			BuilderPools.Add(typeof(ArtifactSkillDispaly), new TableBuilder<ArtifactSkillDispaly>());

			BuilderPools.Add(typeof(ActivitySales), new TableBuilder<ActivitySales>());
			BuilderPools.Add(typeof(HeroQuality), new TableBuilder<HeroQuality>());

			BuilderPools.Add(typeof(ArenaRobot), new TableBuilder<ArenaRobot>());

			BuilderPools.Add(typeof(HeroSoul), new TableBuilder<HeroSoul>());

			BuilderPools.Add(typeof(AffixProperty), new TableBuilder<AffixProperty>());
			BuilderPools.Add(typeof(ExpressionBase), new TableBuilder<ExpressionBase>());

			BuilderPools.Add(typeof(TableStrFilter), new TableBuilder<TableStrFilter>());
			BuilderPools.Add(typeof(HeroSkills), new TableBuilder<HeroSkills>());

			BuilderPools.Add(typeof(DispatchBase), new TableBuilder<DispatchBase>());
			BuilderPools.Add(typeof(DispatchTaskType), new TableBuilder<DispatchTaskType>());
			BuilderPools.Add(typeof(DispatchMastery), new TableBuilder<DispatchMastery>());

			BuilderPools.Add(typeof(TableSpritePet), new TableBuilder<TableSpritePet>());
			BuilderPools.Add(typeof(SpritePetSkill), new TableBuilder<SpritePetSkill>());
			BuilderPools.Add(typeof(SpritePetLevelUp), new TableBuilder<SpritePetLevelUp>());

			BuilderPools.Add(typeof(ArenaPlayOffs), new TableBuilder<ArenaPlayOffs>());
			BuilderPools.Add(typeof(NotificationSchedule), new TableBuilder<NotificationSchedule>());
			BuilderPools.Add(typeof(GodListReward), new TableBuilder<GodListReward>());
			BuilderPools.Add(typeof(DungeonBlock), new TableBuilder<DungeonBlock>());

			BuilderPools.Add(typeof(BiographyDetails), new TableBuilder<BiographyDetails>());
			BuilderPools.Add(typeof(BiographyMain), new TableBuilder<BiographyMain>());
			BuilderPools.Add(typeof(BiographyItems), new TableBuilder<BiographyItems>());
			BuilderPools.Add(typeof(BiographyRandomEvent), new TableBuilder<BiographyRandomEvent>());
			BuilderPools.Add(typeof(BiographyQuestion), new TableBuilder<BiographyQuestion>());
			BuilderPools.Add(typeof(BiographySkillGroup), new TableBuilder<BiographySkillGroup>());

			BuilderPools.Add(typeof(TableCharts), new TableBuilder<TableCharts>());

			BuilderPools.Add(typeof(WebPath), new TableBuilder<WebPath>());

			BuilderPools.Add(typeof(HTTower_main), new TableBuilder<HTTower_main>());
			BuilderPools.Add(typeof(HTTower_RG), new TableBuilder<HTTower_RG>());

			BuilderPools.Add(typeof(GwCityList), new TableBuilder<GwCityList>());
			BuilderPools.Add(typeof(GwStateList), new TableBuilder<GwStateList>());
			BuilderPools.Add(typeof(GwRandomGroup), new TableBuilder<GwRandomGroup>());
			BuilderPools.Add(typeof(GwShop), new TableBuilder<GwShop>());
			BuilderPools.Add(typeof(GwTalk), new TableBuilder<GwTalk>());

			BuilderPools.Add(typeof(ActivityQuestion), new TableBuilder<ActivityQuestion>());

			BuilderPools.Add(typeof(CoopBoxTable), new TableBuilder<CoopBoxTable>());

			BuilderPools.Add(typeof(SociatyAction), new TableBuilder<SociatyAction>());
			BuilderPools.Add(typeof(SociatyActivity), new TableBuilder<SociatyActivity>());

			BuilderPools.Add(typeof(DevilClean), new TableBuilder<DevilClean>());

			// Opens the gate so that the first Build call goes ahead.
			tableMtx = true;
		}

		/// <summary>
		/// Setting this true lets the next Build reload and rebuild; setting it false turns Build
		/// into a no-op.
		/// </summary>
		public bool Valid {
			get { return tableMtx; }
			set { tableMtx = value; }
		}

		public void Build() {

			if (tableMtx == false) {
				return;
			}

			// Order matters: sources are loaded first, then the cache is emptied, then rebuilding
			// starts, so tables built afterwards do not come from what was cached before this
			// load.
			ResManager.Instance.loadTable();
			// Only the outer cache is cleared; the inner dictionaries are left intact, so code
			// still holding an old pool keeps its rows.
			tablePools.Clear();
			// Unity runs a coroutine's body up to its first yield inside StartCoroutine, so
			// HeroBase is built before this call returns and the other tables on later frames.
			GRoot.Instance.StartCoroutine(preBuildTable());
            // The gate closes after the coroutine has started, so a second Build does nothing
            // until Valid is set true again, even while this rebuild is still running.
            tableMtx = false;
		}

		/// <summary>
		/// Builds one table per frame: each GetDataPool call is followed by a yield until the end
		/// of the frame, which spreads the building cost over eighteen frames. A table that is
		/// already cached is returned without being rebuilt. A single WaitForEndOfFrame object is
		/// reused for every yield, and BuildFinished runs only after all eighteen tables are
		/// cached.
		/// </summary>
		IEnumerator preBuildTable() {
			WaitForEndOfFrame yield = new WaitForEndOfFrame();
			// Goes through GetInstance rather than this, so the singleton's cache is the one
			// filled; the two are the same object when Build was called on the singleton.
			TableManager.GetInstance().GetDataPool(typeof(HeroBase));
			yield return yield;

			TableManager.GetInstance().GetDataPool(typeof(HeroModel));
			yield return yield;

			TableManager.GetInstance().GetDataPool(typeof(Dictionary));
			yield return yield;

			TableManager.GetInstance().GetDataPool(typeof(EquipPlan));
			yield return yield;

			TableManager.GetInstance().GetDataPool(typeof(ItemBase));
			yield return yield;

			TableManager.GetInstance().GetDataPool(typeof(AffixModel));
			yield return yield;

			TableManager.GetInstance().GetDataPool(typeof(EquipmentGrow));
			yield return yield;

			TableManager.GetInstance().GetDataPool(typeof(EquipmentMix));
			yield return yield;

			TableManager.GetInstance().GetDataPool(typeof(MissionBase));
			yield return yield;

			TableManager.GetInstance().GetDataPool(typeof(SocityMachineCemetery));
			yield return yield;

			TableManager.GetInstance().GetDataPool(typeof(HeroQuality));
			yield return yield;

			TableManager.GetInstance().GetDataPool(typeof(HeroGrow));
			yield return yield;

			TableManager.GetInstance().GetDataPool(typeof(TableSkillEvents));
			yield return yield;

			TableManager.GetInstance().GetDataPool(typeof(TableStarMap));
			yield return yield;

			TableManager.GetInstance().GetDataPool(typeof(ArtifactBase));
			yield return yield;

			TableManager.GetInstance().GetDataPool(typeof(ArtifactLevelUp));
			yield return yield;

			TableManager.GetInstance().GetDataPool(typeof(ConstDefinition));
			yield return yield;

			TableManager.GetInstance().GetDataPool(typeof(TableStrFilter));
			yield return yield;

			// Reached only if the coroutine is not stopped first, for example when the object that
			// runs it is disabled or destroyed.
			BuildFinished();
		}

		/// <summary>
		/// Unlike Build, this neither checks nor changes the gate, does not reload sources and does
		/// not clear the cache. Its coroutine builds MissionBase and ConstDefinition only if they
		/// are not cached already, then reruns BuildFinished.
		/// </summary>
		public void BuildRegionSeparateTable() {
			GRoot.Instance.StartCoroutine(preBuildRegionSeparateTable());
		}

		IEnumerator preBuildRegionSeparateTable() {
			WaitForEndOfFrame yield = new WaitForEndOfFrame();
            TableManager.GetInstance().GetDataPool(typeof(MissionBase));
			yield return yield;

			TableManager.GetInstance().GetDataPool(typeof(ConstDefinition));
			yield return yield;

			BuildFinished();
		}

		/// <summary>
		/// Copies values from the constant table into static GameDefines fields, looking each one
		/// up by its id through MainToolkit; the ids are used as they stand.
		/// </summary>
		private void BuildFinished() {
			GameDefines.roleMaxLevel = MainToolkit.ConstInteger(135);
			GameDefines.roleShowLevel = MainToolkit.ConstFloat(200);
			GameDefines.roleTowerShowScreen = MainToolkit.ConstFloat(8);
			GameDefines.trainRoleMoveLeftMaxX = MainToolkit.ConstFloat(140);
			GameDefines.trainRoleMoveRightMaxX = MainToolkit.ConstFloat(141);
			GameDefines.trainRoleMoveUpMaxY = MainToolkit.ConstFloat(142);
			GameDefines.trainRoleMoveDownMaxY = MainToolkit.ConstFloat(143);
			GameDefines.trainRoleMoveCenterMaxX = MainToolkit.ConstFloat(144);
			GameDefines.trainRoleMoveCenterMaxY = MainToolkit.ConstFloat(145);
			GameDefines.roleBaseScale = MainToolkit.ConstFloat(146);
			GameDefines.roleStandardSpeed = MainToolkit.ConstFloat(147);
			GameDefines.roleCombatMoveCenterMaxX = MainToolkit.ConstFloat(148);
			GameDefines.roleCombatMoveCenterMaxY = MainToolkit.ConstFloat(149);
			GameDefines.roleFarInterval = MainToolkit.ConstFloat(150);
			GameDefines.roleCenterFarMoveBx = MainToolkit.ConstFloat(151);
			GameDefines.roleCenterFarMoveBy = MainToolkit.ConstFloat(152);
			GameDefines.roleCenterFarMoveSpeed = MainToolkit.ConstFloat(153);
			GameDefines.roleFarLimitValue = MainToolkit.ConstFloat(154);
			GameDefines.roleFarCombatInterval = MainToolkit.ConstFloat(155);
			GameDefines.combatEffectIntroduceShowTimer = MainToolkit.ConstFloat(368);

			// List-valued constants are read as strings, and GHelper turns them into arrays.
			GameDefines.battlePartnerLevel = GHelper.toFloatArray(MainToolkit.ConstString(173));
			GameDefines.campMax = MainToolkit.ConstInteger(201);
			GameDefines.campMaxBig = MainToolkit.ConstInteger(202);
			GameDefines.camp3v3Time = MainToolkit.ConstFloat(203);
			GameDefines.camp5v5Time = MainToolkit.ConstFloat(204);
			GameDefines.camp2v2Time = MainToolkit.ConstFloat(205);
			GameDefines.camp6v6Time = MainToolkit.ConstFloat(206);
			GameDefines.allServerDelayTime = MainToolkit.ConstFloat(207);
			GameDefines.singDungeonMaxStance = MainToolkit.ConstInteger(239);
			GameDefines.playerUnitedAttackTime = MainToolkit.ConstFloat(317);
			GameDefines.playerUnitedMinEnergy = MainToolkit.ConstFloat(319);
			// The stored value is multiplied by 60, so a stored 5 becomes 300.
			GameDefines.endlessTowerResetTime = MainToolkit.ConstInteger(303) * 60;
			GameDefines.drawTimesLimit = MainToolkit.ConstInteger(314);
			GameDefines.drawTimesInterval = MainToolkit.ConstFloat(315);
			GameDefines.pixmobOpenAndClose = GHelper.toBoolArray(MainToolkit.ConstString(316));
			GameDefines.agentAttackTime = MainToolkit.ConstFloat(321);
			GameDefines.dungeonNumber = MainToolkit.ConstInteger(347);
			GameDefines.arenaAttackTimeLimit = MainToolkit.ConstInteger(390);
			GameDefines.arenaTopListRange = MainToolkit.ConstInteger(391);
			GameDefines.refinedNumberUpperLimitValue = MainToolkit.ConstInteger(392);
			// This constant is split on ';' and each group is parsed into its own float array and
			// appended in order. For example, "a;b" gives two entries, and a string with no ';'
			// gives one.
			var refinedNumberStr = MainToolkit.ConstString(336);
			var refinedNumberStrArray = refinedNumberStr.Split(';');
			foreach (string str in refinedNumberStrArray) {
				var tagRefinedNumber = GHelper.toFloatArray(str);
				GameDefines.refinedNumber.Add(tagRefinedNumber);

			}
			GameDefines.vipSpecialFunctionDatabaseIndex = MainToolkit.ConstInteger(399);
			GameDefines.vipSpecialFunctionDatabase = GHelper.toFloatArray(MainToolkit.ConstString(399));
		}

		/// <summary>
		/// Empties each cached pool and then the cache itself, so later lookups rebuild from the
		/// builders. Unlike Build's clear, any code still holding a pool reference sees that pool
		/// emptied too.
		/// </summary>
		public void Release() {
			foreach (KeyValuePair<Type, Dictionary<int, TableBase>> item in tablePools) {
				item.Value.Clear();
			}
			tablePools.Clear();
		}

		/// <summary>
		/// Builds the table on demand through GetDataPool. A missing id and a type with no builder
		/// both return null and log an error; in the no-builder case two errors are logged, one
		/// from GetDataPool and one here.
		/// </summary>
		public TableBase GetDataByKey(Type type, int linkIndex) {
			Dictionary<int, TableBase> pool = GetDataPool(type);
			TableBase base1;
			if ((pool != null) && pool.TryGetValue(linkIndex, out base1)) {
				return base1;
			}
			LogManager.GetInstance().LogError(type + "配表没有找到对应的id：" + linkIndex + ". 谁该请吃可爱多啊?", LogManager.ModuleFilter.Default, null);
			return null;
		}

		//T-下标 t-返回值  约束
		public T GetData<T>(int linkIndex) where T : TableBase {
			Dictionary<int, TableBase> pool = GetDataPool(typeof(T));
			TableBase base1;
			if ((pool != null) && pool.TryGetValue(linkIndex, out base1)) {
				return base1 as T;
			}
			return null;
		}

		//传入表类型，获取对应的表数据
		public Dictionary<int, TableBase> GetDataPool(Type type) {
			// Returns the cached pool if there is one; otherwise builds it with the registered
			// builder and caches it, so each type is built once until the cache is cleared. The
			// caller receives the cached dictionary itself, so changes to it show up in every
			// later lookup.
			Dictionary<int, TableBase> pool;
			if (tablePools.TryGetValue(type, out pool)) {
				return pool;
			}
			ITableBuilder builder;
			if (BuilderPools.TryGetValue(type, out builder)) {
				// Whatever build returns is cached, including null, and later lookups return that
				// cached value.
				pool = builder.build();
				tablePools.Add(type, pool);
				return pool;
			}
			LogManager.GetInstance().LogError("表 " + type + " 找不到对应Builder", LogManager.ModuleFilter.Default, null);
			return null;
		}

		/// <summary>
		/// Builds the table if it is not yet cached. An unknown type counts as 0 rows, after
		/// GetDataPool logs its error.
		/// </summary>
		public int GetPoolSize(Type type) {
			Dictionary<int, TableBase> pool = GetDataPool(type);
			return pool == null ? 0 : pool.Count;
		}

		/// <summary>
		/// Caches a pool built elsewhere. If the type is already cached the new dictionary is
		/// ignored, so this cannot replace an existing table. A type added this way needs no
		/// builder, but once evicted it comes back only through this call or a builder.
		/// </summary>
		public void AddDataPool(Type tableType, Dictionary<int, TableBase> dic) {
			if (!tablePools.ContainsKey(tableType)) {
				tablePools.Add(tableType, dic);
			}
		}

		/// <summary>
		/// Evicts cached tables whose short type name MainToolkit.IsContainsTargetStr matches
		/// against tableAssetBoxMap.nameParameter, using ',' as the separator; does nothing when
		/// that map is null. Evicted types are rebuilt on their next lookup.
		/// </summary>
		public void ReleaseDataPool() {
			if (GameDefines.tableAssetBoxMap != null) {
				// Keys are collected first and removed after the loop, so the dictionary is not
				// changed while foreach is enumerating it.
				List<Type> trashcanList = new List<Type>();
				foreach (var itemTable in tablePools) {
					if (MainToolkit.IsContainsTargetStr(GameDefines.tableAssetBoxMap.nameParameter, itemTable.Key.Name, ',')) {
						trashcanList.Add(itemTable.Key);
					}
				}
				// Removal is by key, so the backward order gives the same result as any other.
				// Only the cache entry is dropped and the inner dictionary keeps its rows for any
				// holder.
				for (var i = trashcanList.Count - 1; i >= 0 ; --i) {
					tablePools.Remove(trashcanList[i]);
				}
			}
		}
		#endregion
	}
}
