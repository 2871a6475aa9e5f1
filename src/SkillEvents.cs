/*
 * Loads a skill's timed events from its table row into one list kept sorted by time.
 */
using System.Collections.Generic;
using Newtonsoft.Json.Linq;
using System;
using System.Globalization;
using ElviTix.TableUtility;

public class SkillEvents
{
	public List<SkillEvent> events = new List<SkillEvent>();
	public List<SkillEvent> Events { get { return events; } }

	public SkillEvents()
	{

	}

	public float ParseEvents(int eventsID)
	{
		float firstHitPoint = -1;
		events.Clear();
		var evts = TableManager.GetInstance().GetDataByKey(typeof(TableSkillEvents), eventsID) as TableSkillEvents;
		if (evts != null)
		{
			SkillEvent evt;
			// Entries are flat triples of type, time and par1, parsed with the invariant culture.
			string[] arrEvents = evts.Events.Split(',');
			for (int k = 0; k < arrEvents.Length; k += 3)
			{
				evt.evt_type = int.Parse(arrEvents[k]);
				evt.时间 = float.Parse(arrEvents[k + 1], CultureInfo.InvariantCulture);
				evt.par1 = float.Parse(arrEvents[k + 2], CultureInfo.InvariantCulture);

				// 按时间进行排序
				int evtSeq = 0;
				// Each event is inserted before the first event with an equal or later time, so
				// events with equal times end up in reverse parse order.
				foreach (SkillEvent obj in events)
				{
					if (evt.时间 <= obj.时间)
					{
						break;
					}

					++evtSeq;
				}

				events.Insert(evtSeq, evt);

				// The method returns the last APPEAR_SKILL_END time parsed, or -1 if there is
				// none.
				if (evt.evt_type == (int)ActorEvent.APPEAR_SKILL_END)
				{
					firstHitPoint = evt.时间;
				}
			}
		}

		return firstHitPoint;
	}
}
