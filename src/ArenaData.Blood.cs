/// <summary>
/// The arena battle's blood as the fight changes it, read from the fighters of the PVP battle.
/// </summary>
public partial class ArenaData
{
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
