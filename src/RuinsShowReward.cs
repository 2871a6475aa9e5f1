/*
 * Opens RewardInfoWindow by first storing a TaskReward in the static RewardInfoWindow.rewardInfo,
 * which must be set before the jump. The parameterless overload builds the reward from inspector
 * fields; the other passes one through.
 */
using UnityEngine;
using com.elvitix.mo.message;

public class RuinsShowReward: MonoBehaviour
{
    public TaskReward.RewardType mType;
    public int mCount;
    public int mID;
    public string mUniqueID;
    public PlayerAttType mAttType;

    public void ShowRewardInfo()
    {
        TaskReward reward = new TaskReward();
        reward.attType = mAttType;
        reward.type = mType;
        reward._count = mCount;
        reward.id = mID;
        reward.uniqueID = mUniqueID;
        RewardInfoWindow.rewardInfo = reward;
        WindowActor.@default.JumpToWindow("RewardInfoWindow");
    }

    public void ShowRewardInfo(TaskReward rewardInfo)
    {
        RewardInfoWindow.rewardInfo = rewardInfo;
        WindowActor.@default.JumpToWindow("RewardInfoWindow");
    }
}
