/// <summary>
/// 竞技场战斗数据 that the arena battle view shows: both sides' blood, the slash skill stacks and
/// whether the other side died. Listeners of onDataChanged get the view's event flag.
/// </summary>
public partial class ArenaData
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
}
