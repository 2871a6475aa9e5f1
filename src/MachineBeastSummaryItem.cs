/*
 * Fills one row of a damage ranking with rank, name and damage. Rows for the local player, and
 * ranks 1 to 3 when ranks are shown, get colors from colorSet.
 */
using UnityEngine;
using ElviTix.Sociaty;

public class MachineBeastSummaryItem : GridItem
{
    public UILabel mRankText;
    public UILabel mName;
    public UILabel mHurtValue;
    public int mRankIndex;
    public int mHurt;
    /// <summary>
    /// Indexes 0 to 2 color ranks 1 to 3; index 3 marks the local player.
    /// </summary>
    Color[] colorSet = { new Color(1, 0, 0x12/255f), new Color(146/255f, 57/255f, 1f), new Color(0, 1f, 162/255f),new Color(0, 1f, 0), };

    public MachineBeastSummaryItem()
    {

    }

	public void InitRankInfo(PlayerAttackInfo info, int rank, bool rankShow)
	{
        mRankIndex = rank;
        mHurt = info.value;

        // The local player's color wins over any rank color.
        if (info.playerGuid == PlayerManager.GetInstance().mGuid)
        {
            mHurtValue.color = colorSet[3];
            mName.color = colorSet[3];
            mRankText.color = colorSet[3];
        }
        else if (rankShow && rank >= 1 && rank <= 3)
        {
            mHurtValue.color = colorSet[rank - 1];
            mName.color = colorSet[rank - 1];
            mRankText.color = colorSet[rank - 1];
        }
        

        if (rankShow)
        {
            mRankText.mText = rank.ToString();
        }
        else
        {
            mRankText.mText = Strings.LookUpDictionary(240551);
        }
	mName.mText = info.name;
	// Values below 100000 are shown in full. Larger values are shown in units of 10,000 with one
	// decimal and a W suffix, so 123456 becomes "12.3W".
	if(info.value < 100000)
	    {
    	    mHurtValue.mText = string.Format("{0}",info.value);
	    }
	    else
	    {
    	    mHurtValue.mText = string.Format("{0:F1}W",0.0001f * info.value);
	    }
	}

}
