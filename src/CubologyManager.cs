/*
 * Lazy singleton that loads one glow effect prefab in init and places tinted, scaled copies of it
 * on actors as slash hints. The copies are kept in slashCube until ClearSlashHintCube destroys
 * them all. init must run before AddSlashHintCube, which instantiates the loaded prefab.
 */
using UnityEngine;
using System.Collections.Generic;

public class CubologyManager
{
    protected static CubologyManager m_cubologyManager = null;
    private static float SCALE_VALUE = 0.25f;

    public UnityEngine.Object	m_objCubology;
    public List<GameObject> slashCube = new List<GameObject>();
    public static CubologyManager GetInstance()
    {
        if (m_cubologyManager != null)
        {
            return m_cubologyManager;
        }

        return m_cubologyManager = new CubologyManager();
    }

    public void init()
    {
        m_objCubology = ResManager.Instance.loadAssetSync("Game/Effect/eff_shuijing01_glow01", ResManager.ResideType.None);
    }

    public void deinit()
    {

    }

    public void AddSlashHintCube(ActorDummy dummy, Color color)
    {
        GameObject _slashCube = UnityEngine.Object.Instantiate(m_objCubology) as GameObject;
        ParticleSystemTool.setColor(_slashCube, color);
        // Scale is 0.25 times range[0] when m_typeProcess is 0, otherwise 0.25 times range[1]; a
        // range of 4 gives a scale of 1.
        if (dummy.m_typeProcess == 0)
        {
            ParticleSystemTool.setScale(_slashCube, SCALE_VALUE * dummy.cDataManageExt.baseRange.range[0]);
        }
        else
        {
            ParticleSystemTool.setScale(_slashCube, SCALE_VALUE * dummy.cDataManageExt.baseRange.range[1]);
        }
        // Parented to the actor model with zeroed local position and rotation, so the hint follows
        // the actor.
        _slashCube.transform.parent = dummy.m_objActor.transform;
        _slashCube.transform.localPosition = Vector3.zero;
        _slashCube.transform.localRotation = Quaternion.identity;
        slashCube.Add(_slashCube);
    }

    public void ClearSlashHintCube()
    {
        for (int i = 0; i < slashCube.Count; i++)
        {
            UnityEngine.Object.Destroy(slashCube[i]);
        }
        slashCube.Clear();
    }
}
