/*
 * Lays out battle positions in two ways. As a scene component it parses the team and summon
 * strings into role nodes and draws a grid and those nodes as editor gizmos. In play mode it steps
 * team 1 nodes along x toward the nearest active node of team 2 or the summons, until one is
 * within reach. Its static helpers place real actors: they compute local positions from each
 * actor's zpos and lane, store them in the actor's localpos, and convert them to world space
 * through a given transform. Heroes take the negative x side and monsters the positive side, so
 * the side chooses the sign of each x offset.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 预览战斗布阵编辑基础类
/// </summary>
public class BattlePerform : MonoBehaviour
{
    /// <summary>
    /// When true, team 1 is mirrored onto negative x and team 2 onto positive x; when false the
    /// sides swap.
    /// </summary>
    public bool m_R1Nigative;
    //real data
    public float m_Unit = 0.25f;
    /// <summary>
    /// Half-extents of the grid in cells: DrawLines draws m_Row lines on each side of z = 0 and
    /// m_Col on each side of x = 0, spaced m_Unit apart before m_Scale is applied.
    /// </summary>
    public int m_Row = 20;
    public int m_Col = 40;
    public float m_Scale = 1;
    /// <summary>
    /// Holds one flag per parsed team node, in parse order; InitMainRoles rebuilds these arrays
    /// from the node list, and Update copies them back onto the nodes every frame.
    /// </summary>
    public bool[] m_ActiveTeam1;
    public bool[] m_ActiveTeam2;
    /// <summary>
    /// Team strings hold ';'-separated entries of the form 'model,tspeed[,scale]', parsed by
    /// InitMainRole; m_Calls holds 'x,y,tspeed[,scale]' entries, parsed by InitCalls.
    /// </summary>
    public string m_Team1 = string.Empty;
    public string m_Team2 = string.Empty;
    public string m_Calls = string.Empty;

    private bool b1;
    private bool b2;
    private bool bInit;
    /// <summary>
    /// Index 0 is team 1, index 1 is team 2 and index 2 is the summons; OnDrawGizmos walks all
    /// three.
    /// </summary>
    private List<RNode>[] roles = new List<RNode>[] { new List<RNode>(), new List<RNode>(), new List<RNode>() };
    /// <summary>
    /// Slot positions for the line-up before mirroring; TeamOrder picks which slots each model
    /// fills.
    /// </summary>
    private static Vector2[] Team1Pos = new Vector2[]{
        new Vector2(1.5f, 0),
        new Vector2(4, 0),
        new Vector2(6.5f, 0),
        new Vector2(3, 1.75f),
        new Vector2(5.25f, 1.75f),
        new Vector2(3, -1.75f),
        new Vector2(5.25f, -1.75f)
    };
    /// <summary>
    /// Has one row per model 0 to 3, listing Team1Pos indexes in fill order. Model 0 has one slot
    /// (index 0) and models 1 to 3 have three each; nodes beyond a model's slots are dropped.
    /// </summary>
    private static int[][] TeamOrder = new int[][]{
        new int[1],
        new int[]{3,5,1},
        new int[]{6,4,1},
        new int[]{2,6,4}};
    /// <summary>
    /// Gizmo colour per tmodel: 0 to 3 for team nodes, 4 for the summon nodes InitCalls creates.
    /// </summary>
    private static Color[] RNodeColor = new Color[]{
        new Color(0,0,1,0.6f),
        new Color(1,0.6f,0,0.6f),
        new Color(0,1,0,0.6f),
        new Color(0,0.6f,1,0.6f),
        new Color(0.3f,0.3f,1,0.6f)
    };
    /// <summary>
    /// FindSummonPosition adds these cumulatively, so the z offsets tried are 0, +0.5 and -0.5 from
    /// the starting z.
    /// </summary>
    private static float[] CallPos = new float[] { 0f, 0.5f, -1f };
    public static float[] ActorZPosition = new float[]{3, 3.5f, 5.5f, 7.5f, 7.5f};
    public static float[] PetZPosition = new float[] { 3, 2.5f, 5.5f, 8.5f, 8.5f };
    /// <summary>
    /// Returns the same array as PetZPosition, so writes through it change PetZPosition.
    /// </summary>
    public static float[] tr { get { return PetZPosition; } }
    /// <summary>
    /// Lane z multipliers by member index; multiplied by offs they give lanes 0, -2, +2 and 0.
    /// </summary>
    private static int[] foro0 = new int[] { 0, -1, 1, 0 };
    private static float fspa = 1.75f;
    private static float offs = 2;
    /// <summary>
    /// Grid step that FindPosition snaps x down to.
    /// </summary>
    private static float offr = 0.25f;
    private static Vector3 tempv = new Vector3();
    /// <summary>
    /// Weight of a z difference against an x difference, both in distances and in how much x is
    /// pulled back per lane.
    /// </summary>
    private static float kHeroZunit = 0.5f;

    private void Start()
    {
        bInit = true;
        // Setting bInit first stops OnDrawGizmos from re-parsing the strings, which would
        // otherwise reset the positions Update moves in play mode.
        InitMainRoles(m_Team1, ref roles[0], m_R1Nigative, ref m_ActiveTeam1);
        InitMainRoles(m_Team2, ref roles[1], !m_R1Nigative, ref m_ActiveTeam2);
        foreach (RNode rn in roles[0])
        {
            Vector2 v = rn.pos;
            // Pushes team 1 out past the grid edge: with m_Col 40, m_Unit 0.25 and m_Scale 1, px
            // is 10, so slot x -3 becomes -13 when m_R1Nigative is true.
            float px = m_Col * m_Unit * m_Scale;
            if (m_R1Nigative)
            {
                px = -px;
            }
            v.x = v.x + px;
            rn.pos = v;
        }
    }

    private void Update()
    {
        // Summons are re-parsed every frame, so edits to m_Calls show at once, but summon nodes
        // keep no state between frames.
        InitCalls(m_Calls, ref roles[2]);
        float off = m_Unit * m_Scale;
        b1 = false;
        b2 = false;
        int i;
        // Assumes the active arrays still have the lengths InitMainRoles gave them.
        for (i = 0; i < roles[0].Count; i++)
        {
            roles[0][i].active = m_ActiveTeam1[i];
            b1 = b1 || m_ActiveTeam1[i];
        }
        for (i = 0; i < roles[1].Count; i++)
        {
            roles[1][i].active = m_ActiveTeam2[i];
            b2 = b2 || m_ActiveTeam2[i];
        }
        foreach (RNode rn in roles[0])
        {
            // The default step points toward the centre from team 1's side; FindTarget overwrites
            // it with the sign of the x gap to its chosen node, or 0 when that node is in reach.
            int forw = m_R1Nigative ? 1 : -1;
            // A node with a target in reach stays put. Otherwise it steps while it is more than
            // two cells inside the grid edge, or at any distance while team 2 has an active node;
            // with the defaults that means |x| < 9.5. Each step is m_Unit, not scaled by m_Scale.
            if (rn.FindTarget(roles[1], roles[2], ref forw))
            {

            }
            else if (Mathf.Abs(rn.pos.x) + off * 2 < m_Unit * m_Col * m_Scale || b2)
            {
                Vector2 v = rn.pos;
                v.x = v.x + forw * m_Unit;
                rn.pos = v;
            }
        }
    }

    /// <summary>
    /// Parses one entry with invariant culture; scale defaults to 1. Returns null for an empty
    /// entry, one ending in a comma, one with a single token, or one that fails to parse (the
    /// failure is logged).
    /// </summary>
    private RNode InitMainRole(string ins)
    {
        RNode rn = null;
        string line = ins.Trim();
        if (!string.IsNullOrEmpty(line) && !line.EndsWith(","))
        {
            string[] tk = line.Split(',');
            if (tk.Length > 1)
            {
                try
                {
                    rn = new RNode();
                    rn.tmodel = int.Parse(tk[0].Trim());
                    rn.tspeed = float.Parse(tk[1].Trim(), System.Globalization.CultureInfo.InvariantCulture);
                    if (tk.Length > 2)
                    {
                        rn.scale = float.Parse(tk[2].Trim(), System.Globalization.CultureInfo.InvariantCulture);
                    }
                    else
                    {
                        rn.scale = 1;
                    }
                }
                catch (System.Exception e)
                {
                    LogManager.GetInstance().LogException("Error in InitMainRole.", e);
                    rn = null;
                }
            }
        }
        return rn;
    }

    /// <summary>
    /// Rebuilds the summon list, giving each node tmodel 4 and a default scale of 0.5. Empty,
    /// comma-ended or short entries are skipped, but a parse failure is logged and ends the loop,
    /// keeping the nodes already added.
    /// </summary>
    private void InitCalls(string ins, ref List<RNode> lrn)
    {
        lrn.Clear();
        string[] lines = ins.Split(';');
        foreach (string l in lines)
        {
            string line = l.Trim();
            if (!string.IsNullOrEmpty(line) && !line.EndsWith(","))
            {
                string[] tk = line.Split(',');
                if (tk.Length > 2)
                {
                    try
                    {
                        RNode rn = new RNode();
                        rn.pos = new Vector2(float.Parse(tk[0].Trim(), System.Globalization.CultureInfo.InvariantCulture), float.Parse(tk[1].Trim(), System.Globalization.CultureInfo.InvariantCulture));
                        rn.tspeed = float.Parse(tk[2].Trim(), System.Globalization.CultureInfo.InvariantCulture);
                        if (tk.Length > 3)
                        {
                            rn.scale = float.Parse(tk[3].Trim(), System.Globalization.CultureInfo.InvariantCulture);
                        }
                        else
                        {
                            rn.scale = 0.5f;
                        }
                        rn.tmodel = 4;
                        lrn.Add(rn);
                    }
                    catch (System.Exception e)
                    {
                        LogManager.GetInstance().LogException("Error in InitCalls.", e);
                        break;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Rebuilds one team: each parsed node takes the next free slot of its model from TeamOrder,
    /// mirrored on x when flag is true. The first entry that fails to parse ends the team, and an
    /// empty string gives an empty team. Example: '1,2;1,2' places two model 1 nodes at (3, 1.75)
    /// and (3, -1.75).
    /// </summary>
    private void InitMainRoles(string ins, ref List<RNode> lrn, bool flag, ref bool[] ab)
    {
        // Counts the slots used so far per model; tmodel must be 0 to 3 to index this array and
        // TeamOrder.
        int[] iTeamIndex = new int[4];
        lrn.Clear();
        string[] lines = ins.Split(';');
        for (int i = 0; i < lines.Length; i++)
        {
            RNode rn = InitMainRole(lines[i]);
            if (rn != null)
            {
                if (iTeamIndex[rn.tmodel] < TeamOrder[rn.tmodel].Length)
                {
                    Vector2 v = Team1Pos[TeamOrder[rn.tmodel][iTeamIndex[rn.tmodel]]];
                    if (flag)
                    {
                        v.x = -v.x;
                    }
                    rn.pos = v;
                    iTeamIndex[rn.tmodel]++;
                    lrn.Add(rn);
                }
            }
            else
            {
                break;
            }
        }
        // The active array is replaced with one entry per placed node, all true since RNode starts
        // active, so earlier inspector values are lost.
        ab = new bool[lrn.Count];
        for (int i = 0; i < ab.Length; i++)
        {
            ab[i] = lrn[i].active;
        }
    }

    /// <summary>
    /// Draws the grid in the component's local space. Index 0 draws a single red line at z = 0 and
    /// a single blue line at x = 0; every other index draws a mirrored pair. Lines on a whole unit
    /// are black and the rest grey; with m_Unit 0.25, row 4 (z = 1.0) is black and row 1 (z = 0.25)
    /// is grey.
    /// </summary>
    private void DrawLines()
    {
        for (int i = 0; i < m_Row; i++)
        {
            float offz = m_Unit * i;
            float offx = m_Unit * m_Col;
            if (i == 0)
            {
                Gizmos.color = new Color(1, 0, 0, 1);
            }
            else
            {
                float temp = offz - Mathf.Floor(offz);
                temp = temp != 0 ? 0.5f : 0;
                Gizmos.color = new Color(temp, temp, temp, 1);
                Gizmos.DrawLine(new Vector3(-offx, 0, -offz) * m_Scale, new Vector3(offx, 0, -offz) * m_Scale);
            }
            Gizmos.DrawLine(new Vector3(-offx, 0, offz) * m_Scale, new Vector3(offx, 0, offz) * m_Scale);
        }
        for (int i = 0; i < m_Col; i++)
        {
            float offz = m_Unit * m_Row;
            float offx = m_Unit * i;
            if (i == 0)
            {
                Gizmos.color = new Color(0, 0, 1, 1);
            }
            else
            {
                float temp = offx - Mathf.Floor(offx);
                temp = temp != 0 ? 0.5f : 0;
                Gizmos.color = new Color(temp, temp, temp, 1);
                Gizmos.DrawLine(new Vector3(-offx, 0, -offz) * m_Scale, new Vector3(-offx, 0, offz) * m_Scale);
            }
            Gizmos.DrawLine(new Vector3(offx, 0, -offz) * m_Scale, new Vector3(offx, 0, offz) * m_Scale);
        }
        Gizmos.color = new Color(1, 1, 1, 1);
        // White marker at the local origin.
        Gizmos.DrawSphere(Vector3.zero, 0.05f);
    }

    /// <summary>
    /// Draws an active node as a flat square of side scale * m_Scale at (pos.x, 0, pos.y), plus a
    /// line to its target lifted to y 0.3. Only the size is multiplied by m_Scale, not the
    /// position.
    /// </summary>
    private void DrawRoleNode(RNode rn, Color color)
    {
        if (rn == null)
        {
            return;
        }
        if (!rn.active)
        {
            return;
        }
        Gizmos.color = color;
        float off = rn.scale * m_Scale;
        Vector3 v, t;
        v = new Vector3(rn.pos.x, 0, rn.pos.y);
        Gizmos.DrawCube(v, new Vector3(off, 0, off));
        if (rn.target != null)
        {
            t = new Vector3(rn.target.pos.x, 0.3f, rn.target.pos.y);
            Gizmos.DrawLine(v, t);
        }
    }

    void OnDrawGizmos()
    {
        // Draws in the component's transform; the previous matrix is restored at the end so other
        // gizmo code is unaffected.
        Matrix4x4 temp = Gizmos.matrix;
        Gizmos.matrix = this.transform.localToWorldMatrix;
        DrawLines();
        // Before Start has run, as in edit mode, all three strings are parsed on every draw so
        // inspector edits appear at once; this also rebuilds both active arrays.
        if (!bInit)
        {
            InitMainRoles(m_Team1, ref roles[0], m_R1Nigative, ref m_ActiveTeam1);
            InitMainRoles(m_Team2, ref roles[1], !m_R1Nigative, ref m_ActiveTeam2);
            InitCalls(m_Calls, ref roles[2]);
        }
        foreach (List<RNode> lrn in roles)
        {
            foreach (RNode rn in lrn)
            {
                DrawRoleNode(rn, RNodeColor[rn.tmodel]);
            }
        }
        Gizmos.matrix = temp;
    }

    /// <summary>
    /// The enemy side's line-up (monsters), placed as FindPosition with flag false places it.
    /// </summary>
    public static List<Vector3> FindPosition(Transform root, List<ActorDummy> team1)
    {
        return FindPosition(root, team1, false);
    }

    /// <summary>
    /// 设置人物布阵
    /// </summary>
    /// <param name="team1"></param>
    /// <param name="flag"></param>
    /// <returns></returns>
    public static List<Vector3> FindPosition(Transform root, List<ActorDummy> team1, bool flag)
    {
        // Places up to four members in lanes from foro0 and derives each x from zpos. It takes
        // zpos - |lane z| * 0.5, snaps it down to a 0.25 step, then moves it 1.75 toward the own
        // side; flag true mirrors it to negative x. Example: zpos 5.5 at index 1 gives z -2 and x
        // 4.5, then 2.75 for flag false or -2.75 for true. Any exception is logged and null is
        // returned.
        try{
            // The first and fourth members share lane 0. If they also share a zpos, the first is
            // pulled back by 2 so they don't overlap; this changes the caller's actor.
            if (team1.Count == 4 && team1[0].zpos == team1[3].zpos)
            {
                team1[0].zpos -= offs;
            }
            ActorDummy ad = null;
            List<Vector3> lv = new List<Vector3>();
            for (int i = 0; i < team1.Count; i++)
            {
                ad = team1[i];
                // tempv is a shared static scratch vector. Every component is rewritten here
                // before use, and afterwards it holds the world point added to the list.
                tempv.z = foro0[i] * offs;
                tempv.x = ad.zpos - Mathf.Abs(tempv.z) * kHeroZunit;
                tempv.x = Mathf.Floor(tempv.x / offr) * offr;
                tempv.y = 0;
                if (flag)
                {
                    tempv.x = -tempv.x + fspa;
                }
                else
                {
                    tempv.x = tempv.x - fspa;
                }
                // localpos keeps the local result, which FindActorPosition and CalculateDistance
                // later read.
                ad.localpos = tempv;
                Matrix4x4 m = root.localToWorldMatrix;
                tempv = m.MultiplyPoint(ad.localpos);
                lv.Add(tempv);
            }
            return lv;
        }
        catch (System.Exception e)
        {
            LogManager.GetInstance().LogException("FindPosition Error: " + e.Message, e, LogManager.ModuleFilter.Battle);
            return null;
        }
    }

    /// <summary>
    /// 设置单个人物位置
    /// </summary>
    /// <param name="ad"></param>
    public static void SetActorZOffset(ActorDummy ad)
    {
        // Gives an actor the first free row and lane on its own side. Starting at row
        // min(bigQuantity, 3) and working down to row 1, it tries lanes z 0, -2 and +2, taking the
        // first one no other listed actor holds at the same zpos, and sets localpos to (±100, 0,
        // lane). Example: bigQuantity 5 starts at zpos 7.5. If every spot is taken, zpos ends at
        // ActorZPosition[1] with localpos unchanged; bigQuantity 0 or less changes nothing.
        List<ActorDummy> leftList = null;
        float actorXPos = -100;
        if (ad.IsMonster())
        {
            leftList = MonsterManager.GetInstance().m_MonsterList; //right
            actorXPos = 100;
        }
        else
        {
            leftList = HeroManager.GetInstance().heroList; //left
            actorXPos = -100;
        }
        float zOff = 0;
        int maxXPos = ad.attr.soul.bigQuantity;
        if (maxXPos > 3)
        {
            maxXPos = 3;
        }
        for (; maxXPos > 0; maxXPos--)
        {
            ad.zpos = ActorZPosition[maxXPos];
            for (int s = 0; s < 3; s++)
            {
                zOff = foro0[s] * offs;
                int cur = 0;
                for (cur = 0; cur < leftList.Count; cur++)
                {
                    ActorDummy act = leftList[cur];
                    if (ad == act)
                    {
                        continue;
                    }
                    if (act.localpos.z == zOff && act.zpos == ad.zpos)
                    {
                        break;
                    }
                }
                if (cur == leftList.Count)
                {
                    ad.localpos = new Vector3(actorXPos, 0, zOff);
                    return;
                }
            }
        }
    }

    /// <summary>
    /// 角色定位
    /// </summary>
    /// <param name="ptrans"></param>
    /// <param name="caster"></param>
    /// <returns></returns>
    public static Vector3 FindActorPosition(Transform ptrans, ActorDummy caster)
    {
        //找出当前最近的对手
        List<ActorDummy> list = caster.GetEnemyList();
        // Chooses the nearest enemy by CalculateDistance, breaking exact ties by the smaller
        // consZ. If any enemy is already within caster.zpos, or there is no enemy, it returns
        // Vector3.zero and leaves localpos alone.
        float min = float.MaxValue;
        ActorDummy target = null;
        int i = 0;
        for (; i < list.Count; i++)
        {
            ActorDummy ad = list[i];
            float dis = CalculateDistance(caster, ad);
            if (dis <= caster.zpos)
            {
                return Vector3.zero;
            }
            else if (dis < min)
            {
                min = dis;
                target = ad;
            }
            else if (dis == min)
            {
                if (ad.attr.soul.consZ < target.attr.soul.consZ)
                {
                    target = ad;
                }
            }
        }
        if (target == null)
        {
            return Vector3.zero;
        }
        // This is the x gap that puts the target at exactly distance caster.zpos. With caster zpos
        // 3.5, a lane gap of 2 and target x 4.5, zpos is 2.5 and a hero goes to x 2.0, giving
        // distance 2.5 + 2 * 0.5 = 3.5. A negative value means the lane gap alone exceeds the
        // range; it is logged and zero is returned.
        float zpos = caster.zpos - Mathf.Abs(caster.localpos.z - target.localpos.z) * kHeroZunit;
        if (zpos < 0)
        {
            LogManager.GetInstance().LogError("Error in Find Hero Position.", LogManager.ModuleFilter.Battle);
            return Vector3.zero;
        }
        // Monsters stand on the larger-x side of their target, heroes on the smaller.
        if (caster.IsMonster())
        {
            caster.localpos.x = target.localpos.x + zpos;
        }
        else
        {
            caster.localpos.x = target.localpos.x - zpos;
        }
        return ptrans.localToWorldMatrix.MultiplyPoint(caster.localpos);
    }

    /// <summary>
    /// 设置角色位置
    /// </summary>
    /// <param name="ptrans"></param>
    /// <param name="caster"></param>
    /// <param name="xoffset"></param>
    /// <param name="zoffset"></param>
    /// <returns></returns>
    public static Vector3 SetActorPosition(Transform ptrans, ActorDummy caster, float xoffset, float zoffset)
    {
        // xoffset is measured away from the centre: monsters get +xoffset and heroes -xoffset. z
        // is set as given, and the world point is returned.
        if (caster.IsMonster())
        {
            caster.localpos.x = xoffset;
        }
        else
        {
            caster.localpos.x = -xoffset;
        }
        caster.localpos.z = zoffset;
        return ptrans.localToWorldMatrix.MultiplyPoint(caster.localpos);
    }

    /// <summary>
    /// 召唤物定位
    /// </summary>
    /// <param name="flag"></param>
    /// <param name="pet"></param>
    /// <param name="targetpos"></param>
    /// <param name="type"></param>
    /// <param name="team1"></param>
    /// <param name="typeid"></param>
    public static void FindSummonPosition(bool flag, ActorDummy pet, int targetpos, JobType type, int team1, int typeid)
    {
        // off is the side sign, -1 when flag is true, so the x shifts mirror between the two
        // sides.
        float off = 1;
        if (flag)
        {
            off = -1;
        }
        // Only target positions 13, 4 and 5 are handled. At 13 a tank moves one unit the opposite
        // way from other jobs, and 4 and 5 move like a non-tank at 13. Any other value is logged
        // and the pet is left unchanged.
        switch (targetpos)
        {
            case 13:
                if (type == JobType.Tank)
                {
                    pet.localpos.x += off * 1;
                }
                else
                {
                    pet.localpos.x -= off * 1;
                }
                break;
            case 4:
                pet.localpos.x -= off * 1;
                break;
            case 5:
                pet.localpos.x -= off * 1;
                break;
            default:
                LogManager.GetInstance().LogError("召唤物配置的位置出错，当前目标位置为:" + targetpos, LogManager.ModuleFilter.Battle);
                return;
        }
        // Type 2 is offset half a unit in z by team. Other types search for a z that no other pet
        // on their side holds exactly: the start, then +0.5, then -0.5; if all three clash the pet
        // stays at -0.5.
        if (typeid == 2)
        {
            if (team1 == 1)
            {
                pet.localpos.z += 0.5f;
            }
            else
            {
                pet.localpos.z -= 0.5f;
            }
        }
        else
        {
            List<ActorDummy> taunt = pet.GetFriendList();
            for (int m = 0; m < CallPos.Length; m++)
            {
                pet.localpos.z += CallPos[m];
                bool conf = true;
                for (int i1 = 0; i1 < taunt.Count; i1++)
                {
                    if (pet != taunt[i1] && taunt[i1].attr.IsType(ActorType.Pet))
                    {
                        // Vector3.Equals compares components exactly, so near misses don't count
                        // as clashes.
                        if (taunt[i1].localpos.Equals(pet.localpos))
                        {
                            conf = false;
                            break;
                        }
                    }
                }
                if (conf)
                {
                    break;
                }
            }
        }
    }

    /// <summary>
    /// 计算2者的距离
    /// </summary>
    /// <param name="ad1"></param>
    /// <param name="ad2"></param>
    /// <returns></returns>
    public static float CalculateDistance(ActorDummy ad1, ActorDummy ad2)
    {
        // Manhattan distance with z weighted by 0.5, ignoring y: a gap of 3 in x and 2 in z gives
        // 4.
        float dis = Mathf.Abs(ad1.localpos.x - ad2.localpos.x) + Mathf.Abs(ad1.localpos.z - ad2.localpos.z) * kHeroZunit;
        return dis;
    }

    /// <summary>
    /// 已方英雄宠物定位， 距离英雄1.5米，y值为0
    /// </summary>
    /// <param name="transform"></param>
    /// <param name="pet"></param>
    /// <returns></returns>
    public static Vector3 FindHeroPetPosition(Transform transform, PetDummy pet)
    {
        // Tracks the smallest hero x despite the name, so the pet goes 1.5 beyond the leftmost
        // hero on lane z 0; with no heroes it uses x -6.5.
        float xmax = float.MaxValue;
        List<ActorDummy> hero = HeroManager.GetInstance().heroList;
        for (int i = 0; i < hero.Count; i++)
        {
            if (hero[i].localpos.x < xmax)
            {
                xmax = hero[i].localpos.x;
            }
        }
        if (xmax != float.MaxValue)
        {
            pet.localpos = new Vector3(xmax - 1.5f, 0, 0);
        }
        else
        {
            pet.localpos = new Vector3(-6.5f, 0, 0);
        }
        return transform.localToWorldMatrix.MultiplyPoint(pet.localpos);
    }

    /// <summary>
    /// 敌方英雄宠物定位 距离敌方英雄1.5米，y值为0
    /// </summary>
    /// <param name="transform"></param>
    /// <param name="pet"></param>
    /// <returns></returns>
    public static Vector3 FindMonsterPetPosition(Transform transform, PetDummy pet)
    {
        // Tracks the largest monster x, placing the pet 1.5 beyond the rightmost monster; a null
        // or empty list gives x 6.5.
        float xmin = float.MinValue;
        List<ActorDummy> monster = MonsterManager.GetInstance().m_MonsterList;
        if (monster != null)
        {
            for (int i = 0; i < monster.Count; i++)
            {
                if (monster[i].localpos.x > xmin)
                {
                    xmin = monster[i].localpos.x;
                }
            }
        }
        if (xmin != float.MinValue)
        {
            pet.localpos = new Vector3(xmin + 1.5f, 0, 0);
        }
        else
        {
            pet.localpos = new Vector3(6.5f, 0, 0);
        }
        return transform.localToWorldMatrix.MultiplyPoint(pet.localpos);
    }
}
/// <summary>
/// Preview node for BattlePerform. It holds a position on the grid plane (world x and z stored as x
/// and y), the reach tspeed used by FindTarget, a size, a colour model and the current target.
/// </summary>
class RNode
{
    private Vector2 pPos;
    /// <summary>
    /// Nodes start active, and InitMainRoles copies that into the active arrays.
    /// </summary>
    private bool pActive = true;
    private float pSpeed;
    private float pScale;
    private int pModel;
    private RNode pTarget;

    public RNode target
    {
        get { return pTarget; }
        set { pTarget = value; }
    }

    public bool active
    {
        get { return pActive; }
        set { pActive = value; }
    }
    public Vector2 pos
    {
        get { return pPos; }
        set { pPos = value; }
    }

    public float scale
    {
        get { return pScale; }
        set { pScale = value; }
    }

    public float tspeed
    {
        get { return pSpeed; }
        set { pSpeed = value; }
    }

    public int tmodel
    {
        get { return pModel; }
        set { pModel = value; }
    }

    /// <summary>
    /// Picks, among active nodes of both lists, the one with the smallest |x| gap, then the smaller
    /// |y| gap, keeping the earlier node on full ties. If its Manhattan distance is within tspeed
    /// it becomes target, iForw is set to 0 and true is returned; otherwise iForw becomes the sign
    /// of the x gap (-1 when zero). With no active node iForw is untouched. target is cleared on
    /// each call. Example: a node at (-5, 0) with tspeed 2 and candidates (-3, 1.75) and (4, 0)
    /// picks the first; since 2 + 1.75 &gt; 2, iForw is 1.
    /// </summary>
    public bool FindTarget(List<RNode> t1, List<RNode> t2, ref int iForw)
    {
        List<RNode> targets = new List<RNode>();
        if (t1 != null)
        {
            targets.AddRange(t1);
        }
        if (t2 != null)
        {
            targets.AddRange(t2);
        }
        float distX = 0;
        float distY = 0;
        target = null;
        RNode targetRole = null;
        foreach (RNode rn in targets)
        {
            if (rn.active)
            {
                float dist1, dist2;
                bool bNeg = false;
                dist1 = rn.pos.x - pos.x;
                dist2 = rn.pos.y - pos.y;
                bNeg = false;
                if (targetRole == null || (Mathf.Abs(dist1) < Mathf.Abs(distX)))
                {
                    bNeg = true;
                }
                else if (Mathf.Abs(distX) == Mathf.Abs(dist1))
                {
                    if ((Mathf.Abs(dist2) < Mathf.Abs(distY)))
                    {
                        bNeg = true;
                    }
                }
                if (bNeg)
                {
                    targetRole = rn;
                    distX = dist1;
                    distY = dist2;
                }
            }
        }
        if (targetRole != null)
        {
            if (Mathf.Abs(distX) + Mathf.Abs(distY) <= this.tspeed)
            {
                target = targetRole;
                iForw = 0;
                return true;
            }
            else if (distX > 0)
            {
                iForw = 1;
            }
            else
            {
                iForw = -1;
            }

        }
        return false;
    }
}
