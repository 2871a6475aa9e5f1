// Stands in for Unity's Standard Assets image effects (grayscale, fast bloom, antialiasing): camera effects
// that hold their settings; nothing is rendered.
using UnityEngine;

public partial class GrayscaleEffect : MonoBehaviour
{
	public Texture textureRamp;
	public float rampOffset;
}

public partial class FastBloom : MonoBehaviour
{
	public Shader fastBloomShader;
	public float threshold = 0.25f;
	public float intensity = 0.75f;
}

public partial class AntialiasingAsPostEffect : MonoBehaviour
{
	public Shader shaderFXAAIII;
}
