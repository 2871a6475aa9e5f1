/*
 * Turns m_Model about its Y axis on drag, by the horizontal delta times m_Sensitive, scaled to
 * 30%, in the opposite direction.
 */
using UnityEngine;

public class DragModel : MonoBehaviour {
    public GameObject m_Model;
    public float m_Sensitive = 1;
    private void OnDrag(Vector2 delta)
    {
        float YMouseMove = (-delta.x) * m_Sensitive;
		Vector3 dir = new Vector3(0,YMouseMove,0);
		m_Model.transform.Rotate(Vector3.Lerp(Vector3.zero,dir,0.3f));
    }
}
