// Stands in for the effect plug-in's NcParticleSystem component, which scales a particle system with its
// object. There is no renderer here: the component only holds its setting.
using UnityEngine;

public class NcParticleSystem : MonoBehaviour
{
	public bool isScaleSystem = true;
}
