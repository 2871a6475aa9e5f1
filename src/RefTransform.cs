/*
 * Labels a round marker: Response renames the object to 'Round' plus m_roundId and writes the id
 * into the TextMesh of the child named 'Round ID', which must exist. It runs at Start, on each
 * Update the editor runs outside play mode, and once each time m_response is set.
 */
using UnityEngine;

/// <summary>
/// 辅助常用类
/// </summary>
public class RefTransform : MonoBehaviour
{
    public int m_roundId;
    public bool m_follow_freeze_rotate;
    public float m_follow_yaw;
    public float m_follow_pitch = 30.0f;
    public float m_follow_distance = 5.0f;
    public float m_fix_forward_dist;
    public float m_follow_smooth = 2;
    public float m_fix_smooth = 3.0f;
    public float m_wait_time;

    public bool m_response;

	void Start () {
        Response();
	}
	
	void Update () {
        if (Application.isEditor && !Application.isPlaying)
        {
            Response();
        }
        if (m_response)
        {
            // Cleared before the call so the flag acts as a one-shot button.
            m_response = false;
            Response();
        }
	}

    public void Response()
    {
        this.name = "Round " + m_roundId;
        transform.FindChild("Round ID").GetComponent<TextMesh>().text = m_roundId.ToString();
    }
}
