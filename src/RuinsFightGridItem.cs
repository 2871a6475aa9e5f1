/*
 * Fills one fight-log row: the attacker's guild name, or the raw player id when no member matches,
 * joined with text 240326 and the battle text for the record's wave. Result 3 shows the win
 * sprite; any other result shows fail. Waves are 1-based, so wave 1 reads battleInfoID[0].
 */
using UnityEngine;
using com.elvitix.mo.message;

using ElviTix.Sociaty;

public class RuinsFightGridItem : GridItem 
{
    public UILabel m_Attacker;
    public UISprite m_Result;
	public RunisRecord record;
	public void ShowInfo(RunisRecord rec, RuinsData data) 
	{
		record = rec;
	    GangMember mbr = SociatyManager.instance.playerGang.FindMember(rec.playerId);
        string name = mbr != null ? mbr.memberName : rec.playerId.ToString();
        m_Attacker.text = name + Strings.LookUpDictionary(240326)
                                + Strings.LookUpDictionary(data.cEntityUnionData.battleInfoID[rec.wave - 1]);

        if (rec.result == 3)
        {
            GHelper.setSprite(m_Result, "Ruins_Win");
        }
        else 
        {
            GHelper.setSprite(m_Result, "Ruins_Fail");
        }
	}
}
