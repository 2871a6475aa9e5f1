/// <summary>
/// A buff row shared by a side for the whole battle (BattleBuffManager): rg is the actor that owns
/// it (null for a dungeon buff), tableBuff the buff row.
/// </summary>
public class BattleBuff
{
    public ActorDummy rg;
    public ElviTix.TableUtility.TableBuff tableBuff;

    public BattleBuff(ActorDummy owner, ElviTix.TableUtility.TableBuff buff)
    {
        rg = owner;
        tableBuff = buff;
    }
}
