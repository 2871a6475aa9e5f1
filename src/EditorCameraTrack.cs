/*
 * Records matching keyframes on two iTweenPath paths, one for the camera and one for its look
 * target. Setting m_AddKeyFrame appends both current positions, and setting m_ResetKeyFrame
 * empties both paths. Each flag is consumed within one Update.
 */
using UnityEngine;

public class EditorCameraTrack : MonoBehaviour
{
    public Camera m_Camera;
    public Transform m_LookTarget;
    public iTweenPath m_CameraPath;
    public iTweenPath m_TargetPath;
    public bool m_ResetKeyFrame = false;
    public bool m_AddKeyFrame = false;
    private bool bFirst = true;

    void Start()
    {
        m_ResetKeyFrame = false;
        m_AddKeyFrame = false;

        m_CameraPath.enabled = true;
        m_TargetPath.enabled = true;
    }

    void Update()
    {
        // The camera is aimed at m_LookTarget every frame, before any keyframe handling.
        m_Camera.transform.LookAt(m_LookTarget);

        // After a reset or an added keyframe, both paths stay disabled until this block re-enables
        // them on the next Update.
        if (bFirst)
        {
            bFirst = false;

            m_CameraPath.enabled = true;
            m_TargetPath.enabled = true;
        }

        if (m_ResetKeyFrame)
        {
            m_ResetKeyFrame = false;

            // The counts are zeroed and the node lists themselves are cleared.
            m_CameraPath.nodes.Clear();
            m_TargetPath.nodes.Clear();
            m_CameraPath.nodeCount = 0;
            m_TargetPath.nodeCount = 0;

            m_CameraPath.enabled = false;
            m_TargetPath.enabled = false;

            bFirst = true;
        }

        if (m_AddKeyFrame)
        {
            m_AddKeyFrame = false;

            m_CameraPath.nodes.Add(m_Camera.transform.position);
            m_TargetPath.nodes.Add(m_LookTarget.transform.position);

            // nodeCount is maintained by hand so that it stays equal to the length of nodes.
            m_CameraPath.nodeCount++;
            m_TargetPath.nodeCount++;

            m_CameraPath.enabled = false;
            m_TargetPath.enabled = false;

            bFirst = true;
        }
    }
}
