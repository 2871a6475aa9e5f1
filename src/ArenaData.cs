/// <summary>
/// 竞技场战斗数据 that the arena battle view shows: both sides' blood, the slash skill stacks and
/// whether the other side died. Listeners of onDataChanged get the view's event flag.
/// </summary>
public class ArenaData
{
	public delegate void DataChanged(int flag, object data = null);

	public DataChanged onDataChanged;
	public float mSelfBlood;
	public float mOtherBlood;
	public bool mIsOtherDied;
	public float mSkillStack;
	public float enemySlashRate;
	/// <summary>Set when the arena fight begins.</summary>
	public bool FightStart;
	/// <summary>Whether the enemy side fights on its own.</summary>
	public bool arenaEnemyAuto;

	public void init()
	{
		clear();
	}

	public void clear()
	{
		onDataChanged = null;
		mSelfBlood = 1;
		mOtherBlood = 1;
		mIsOtherDied = false;
		mSkillStack = 0;
		enemySlashRate = 0;
	}

	/// <summary>
	/// Both sides' blood back to full when the fighters are placed; the view redraws both bars.
	/// </summary>
	public void PVPInitActorHp()
	{
		mSelfBlood = 1;
		mOtherBlood = 1;
		mIsOtherDied = false;
		if (onDataChanged != null)
			onDataChanged(2);
	}

	/// <summary>The player's side's blood: its heroes' health over their full health.</summary>
	public void changeMyHp()
	{
		PVPArenaBattleCtrl ctrl = PVPArenaBattleCtrl.GetPVPInstance();
		if (ctrl == null)
			return;
		mSelfBlood = BloodOf(ctrl.MyHeros);
		if (onDataChanged != null)
			onDataChanged(3);
	}

	/// <summary>The other side's blood; at 0 the other side counts as died.</summary>
	public void changeHisHp()
	{
		PVPArenaBattleCtrl ctrl = PVPArenaBattleCtrl.GetPVPInstance();
		if (ctrl == null)
			return;
		mOtherBlood = BloodOf(ctrl.EnemyHeros);
		mIsOtherDied = mOtherBlood <= 0;
		if (onDataChanged != null)
		{
			onDataChanged(4);
			onDataChanged(5);
		}
	}

	static float BloodOf(System.Collections.Generic.List<ActorDummy> team)
	{
		float hp = 0, full = 0;
		foreach (ActorDummy dummy in team)
		{
			if (dummy == null || dummy.attribute == null)
				continue;
			hp += (float)dummy.attribute.GetHp();
			full += (float)dummy.attribute.mFightAttribute[0].hp;
		}
		return full > 0 ? hp / full : 0;
	}
}
