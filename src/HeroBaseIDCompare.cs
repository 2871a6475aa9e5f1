/*
 * Sorts HeroBase rows by ID, multiplying the difference by mSortOrder: 1 for ascending, -1 when
 * DESC is set.
 */
using System.Collections.Generic;
using ElviTix.TableUtility;

public class HeroBaseIDCompare : IComparer<HeroBase>
{
	private int mSortOrder = 1;

	public HeroBaseIDCompare()
	{
	}

	public HeroBaseIDCompare (bool desc)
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

	public int Compare (HeroBase a, HeroBase b)
	{
		// A null on either side compares as equal.
		if (a == null || b == null) {
			return 0;
		}
		return (a.ID - b.ID) * this.mSortOrder;
	}
}
