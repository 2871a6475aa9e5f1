/*
 * Puts coin and diamond rewards before all other rewards and leaves every other pair equal.
 */
using com.elvitix.mo.message;

using System.Collections;
using System.Collections.Generic;

public class RewardEffectCompare : IComparer<TaskReward>
{
	#region IComparer[TaskReward] 成员
	
	public int Compare(TaskReward x, TaskReward y)
    {
        // When exactly one side is null, the null goes after the reward.
        if (x == null || y == null)
        {
            return y != null ? 1 : -1;
        }

        int compare = 0;
        int other = 0;
        if (x.attType == PlayerAttType.player_coin || x.attType == PlayerAttType.player_diamond)
        {
            compare = -1;
        }
        if (y.attType == PlayerAttType.player_coin || y.attType == PlayerAttType.player_diamond)
        {
            other = -1;
        }
        // For example, x coin and y of another type give -1 - 0 = -1, so x comes first.
        return compare - other;
    }
	#endregion
}
