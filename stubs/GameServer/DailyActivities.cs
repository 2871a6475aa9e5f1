// Stand-in for the game's server: the daily activities (the client's ActivityGroup and ActivityCfg
// rows). Each group's uses today are kept in the account: an activity copy's runs won (its
// challenges and their triple-reward runs are copies fought as the campaign's are, refused once the
// group's limit is reached), a handout's takes (a repeatable one's once in each of its time ranges,
// on the server's clock). The state tells the uses, a byte a group; the day's reset starts them again.
namespace GameServer
{
    using System.Collections.Generic;
    using com.elvitix.mo.message;
    using ElviTix.TableUtility;
    using Newtonsoft.Json.Linq;

    public partial class Server
    {
        [Handles(MessageID.CSGetActivityState)]
        private void GetActivityState(Request request)
        {
            if (!this.SignedIn(request))
            {
                return;
            }
            request.Reply(ActivityState(request.Account));
        }

        /// <summary>
        /// The day's uses of each group, in the byte of its id % 100 (SCGetActivityStateHandler):
        /// the low six bits.
        /// </summary>
        private static SCGetActivityState ActivityState(Account account)
        {
            SCGetActivityState ret = Request.New<SCGetActivityState>(MessageID.SCGetActivityState);
            byte[] day = new byte[100];
            foreach (KeyValuePair<int, int> uses in account.ActivityUses)
            {
                day[uses.Key % 100] = (byte)System.Math.Min(uses.Value, 0x3f);
            }
            ret.SetDailyChgNum(Google.ProtocolBuffers.ByteString.CopyFrom(day));
            ret.RetCode = 0;
            return ret;
        }

        /// <summary>The group that lists the activity, or null.</summary>
        private static ActivityGroup GroupOf(int activityId)
        {
            foreach (TableBase row in Tables.All<ActivityGroup>().Values)
            {
                if (System.Array.IndexOf(((ActivityGroup)row).activitiet_array, activityId) >= 0)
                {
                    return (ActivityGroup)row;
                }
            }
            return null;
        }

        /// <summary>The group whose activity copy the copy is (a challenge or its triple-reward run), or null.</summary>
        private static ActivityGroup GroupOfCopy(int copyId)
        {
            foreach (TableBase row in Tables.All<ActivityCfg>().Values)
            {
                foreach (JToken challenge in ((ActivityCfg)row).Challenges ?? new JArray())
                {
                    if (challenge.Type == JTokenType.Object && ((int?)challenge["fbid"] == copyId || (int?)challenge["treble"] == copyId))
                    {
                        return GroupOf(row.DropID);
                    }
                }
            }
            return null;
        }

        private static int Uses(Account account, ActivityGroup group)
        {
            int uses;
            account.ActivityUses.TryGetValue(group.ID, out uses);
            return uses;
        }

        /// <summary>False for an activity copy whose group has no runs left today (limit 0: no limit).</summary>
        private static bool ActivityCopyOpen(Account account, int copyId)
        {
            ActivityGroup group = GroupOfCopy(copyId);
            return group == null || group.LimitCounts[0] == 0 || Uses(account, group) < group.LimitCounts[0];
        }

        /// <summary>A won copy that is an activity copy counts a run of its group; true if it is one.</summary>
        private static bool CountActivityRun(Account account, int copyId)
        {
            ActivityGroup group = GroupOfCopy(copyId);
            if (group == null)
            {
                return false;
            }
            account.ActivityUses[group.ID] = Uses(account, group) + 1;
            return true;
        }

        /// <summary>
        /// Takes a handout's ActivityCfg reward: a repeatable one (type 4xx) in the time range the
        /// client names (its take time), which must be the one now and not taken today; another
        /// while its group's uses are under the limit. The items of its material cost are paid.
        /// </summary>
        [Handles(MessageID.CSTakeActivity)]
        private void TakeActivity(Request request)
        {
            if (!this.SignedIn(request))
            {
                return;
            }
            CSTakeActivity asked = request.Message<CSTakeActivity>();
            SCTakeActivity ret = Request.New<SCTakeActivity>(MessageID.SCTakeActivity);
            Account account = request.Account;
            ActivityCfg activity = Tables.Get<ActivityCfg>(asked.ActID);
            ActivityGroup group = activity == null ? null : GroupOf(activity.ID);
            ret.ActID = asked.ActID;
            int used = group == null ? 0 : Uses(account, group);
            bool repeat = activity != null && activity.TypeCode / 100 == (int)ActivityType.repeatBehaviour;
            if (group == null || (repeat ? !InTimeRange(group, asked.TakeTime) || (used & (1 << asked.TakeTime)) != 0 : group.LimitCounts[0] != 0 && used >= group.LimitCounts[0]))
            {
                ret.RetCode = Refused;
                request.Reply(ret);
                return;
            }
            Reward reward = new Reward(account);
            foreach (JToken cost in activity.MaterialCost ?? new JArray())
            {
                if ((string)cost["type"] == "item" && account.Count((int)cost["id"]) < (int)cost["count"])
                {
                    ret.RetCode = NotEnoughItems;
                    request.Reply(ret);
                    return;
                }
            }
            foreach (JToken cost in activity.MaterialCost ?? new JArray())
            {
                if ((string)cost["type"] == "item")
                {
                    reward.Item((int)cost["id"], -(int)cost["count"]);
                }
            }
            Give(reward, activity.Reward);
            account.ActivityUses[group.ID] = repeat ? used | (1 << asked.TakeTime) : used + 1;
            ret.Reward = reward.Message;
            ret.RetCode = 0;
            request.Reply(ret);
        }

        /// <summary>Whether the server's clock is in the group's time range of that index.</summary>
        private static bool InTimeRange(ActivityGroup group, int index)
        {
            return index >= 0 && index < group.show_stime.Count && new TimeRange(group.show_stime[index]).IsTimeInRange(Now.UtcDateTime);
        }

        [DailyReset]
        private void NewDayOfDailyActivities(Account account)
        {
            account.ActivityUses.Clear();
        }
    }
}
