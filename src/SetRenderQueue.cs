using UnityEngine;

// Attention: unity v3.5 will not automatically set this value
// so we need force to set it
public class SetRenderQueue : MonoBehaviour {
	
	/// <summary>
	/// Entry j sets the render queue of material slot j on every child renderer; slots beyond the
	/// array length keep their queue.
	/// </summary>
	public int[]		m_render_queue = null;
	public bool			m_UpdateNow = false;

	void OnEnable() {
		// Each enable reapplies the queues on the next Update.
		m_UpdateNow = true;
	}

	// Use this for initialization
	void Start () {
		UpdateRenderQueue();
	}
	
	// Update is called once per frame
	void Update () {
		if(m_UpdateNow) {
			UpdateRenderQueue();
			m_UpdateNow = false;
		}
	}

	void UpdateRenderQueue() {

		Renderer[] renders = GetComponentsInChildren<Renderer>();

		for(int i=0; i<renders.Length; ++i) {
			for(int j=0; j< renders[i].materials.Length; ++j) {
				if(renders[i].materials[j] && j < m_render_queue.Length) {
					renders[i].materials[j].renderQueue = m_render_queue[j];
				}
			}
		}
	}
}
