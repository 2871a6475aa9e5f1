/*
 * Sorts activity objects by data ID; the ID difference is multiplied by mSortOrder, which is 1 for
 * ascending or -1 for descending.
 */
using System.Collections.Generic;
using ElviTix.TableUtility;

public class ActivityIDCompare : IComparer<ActivityObject>
{
	private int mSortOrder = 1;
	
	public ActivityIDCompare()
	{
	}
	
	public ActivityIDCompare (bool desc)
	{
		this.mSortOrder = !desc ? 1 : -1;
	}
	
	public bool DESC {
		get {
			return this.mSortOrder == -1;
		}
		set {
			this.mSortOrder = (!value) ? 1 : -1;
		}
	}
	
	public int Compare (ActivityObject a, ActivityObject b)
	{
		// A null on either side compares as equal.
		if (a == null || b == null) {
			return 0;
		}
		return (a.mActivityData.ID - b.mActivityData.ID) * this.mSortOrder;
	}
}
