/*
 * Sorts actors by the rank HeroListGridItem.SortIndex gives them, ascending, or descending when
 * DESC is true.
 */
using System.Collections;
using System.Collections.Generic;

using ElviTix.TableUtility;

public class ActorSortor : IComparer<ActorData>
{
	private bool mDesc;
	public ActorSortor(bool desc)
	{
		DESC = desc;
	}
	
	public bool DESC {
		get {
			return mDesc;
		}
		set {
			this.mDesc = value;
		}
	}

	public int Compare(ActorData x, ActorData y)
	{
        int rankX = HeroListGridItem.SortIndex(x);
        int rankY = HeroListGridItem.SortIndex(y);
		// For example, ranks 3 and 5 give -2 ascending and 2 descending.
		int order = (rankX - rankY) * (DESC ? -1 : 1);
		return order;
	}
}
