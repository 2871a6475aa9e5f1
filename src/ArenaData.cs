using UnityEngine;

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

	// The flags the arena battle view handles: both bloods anew, own blood, other blood, other side's state.
	public const int EVENT_BLOOD = 2;
	public const int EVENT_SELF_BLOOD = 3;
	public const int EVENT_OTHER_BLOOD = 4;
	public const int EVENT_OTHER_STATE = 5;

	public void init()
	{
		clear();
	}

	/// <summary>Both sides' blood counted anew once the actors are set up.</summary>
	public void PVPInitActorHp()
	{
		PVPArenaBattleCtrl ctrl = PVPArenaBattleCtrl.GetPVPInstance();
		if (ctrl == null) return;
		mSelfBlood = Blood(ctrl.MyHeros);
		mOtherBlood = Blood(ctrl.EnemyHeros);
		mIsOtherDied = mOtherBlood <= 0;
		Notify(EVENT_BLOOD);
	}

	/// <summary>Own blood counted again after a health change on the own side.</summary>
	public void changeMyHp()
	{
		PVPArenaBattleCtrl ctrl = PVPArenaBattleCtrl.GetPVPInstance();
		if (ctrl == null) return;
		mSelfBlood = Blood(ctrl.MyHeros);
		Notify(EVENT_SELF_BLOOD);
	}

	/// <summary>Other side's blood counted again; it has died when no blood is left.</summary>
	public void changeHisHp()
	{
		PVPArenaBattleCtrl ctrl = PVPArenaBattleCtrl.GetPVPInstance();
		if (ctrl == null) return;
		mOtherBlood = Blood(ctrl.EnemyHeros);
		mIsOtherDied = mOtherBlood <= 0;
		Notify(EVENT_OTHER_BLOOD);
		Notify(EVENT_OTHER_STATE);
	}

	/// <summary>A side's current hp over its full hp, 0 for a side with none.</summary>
	static float Blood(System.Collections.Generic.List<ActorDummy> side)
	{
		float hp = 0f, max = 0f;
		foreach (ActorDummy actor in side)
		{
			hp += (float)actor.msf.GetHp();
			max += (float)actor.msf.ࡗ[0].hp;
		}
		return max > 0f ? Mathf.Clamp01(hp / max) : 0f;
	}

	void Notify(int flag)
	{
		if (onDataChanged != null) onDataChanged(flag, null);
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
}
