using System.Collections.Generic;

// The part of BuffCountEffect that names ActorDummy; it builds once the actors do.
public partial class BuffCountEffect
{
	/// <summary>Per-target damage bonus: the counted buffs times factor_add, filled on a hit and read on the next hits.</summary>
	public Dictionary<ActorDummy, float> targetFactors;
}
