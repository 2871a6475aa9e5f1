/*
 * Orbits the camera around a look target using two-finger drags during a fight. Init records the
 * camera's current Euler angles as the centre, and LateUpdate adds clamped yaw and pitch offsets
 * to that centre. It then places the camera m_Distance behind m_Target along the new rotation. The
 * offsets persist between gestures until Init or Reset zeroes them, and IsZero reports whether
 * they are both zero.
 */
using UnityEngine;

public class CameraOrbit : MonoBehaviour
{
    float m_Distance;

    /// <summary>
    /// MDistance and m_camera_halt_distance both read and write m_Distance, just as MTarget and
    /// m_camera_look_target share m_Target.
    /// </summary>
    public float MDistance
    {
        get { return m_Distance; }
        set { m_Distance = value; }
    }
    public float m_camera_halt_distance { get { return m_Distance; } set { m_Distance = value; } }

    Vector3 m_Target = Vector3.zero;

    public Vector3 MTarget
    {
        get { return m_Target; }
        set { m_Target = value; }
    }
    public Vector3 m_camera_look_target { get { return m_Target; } set { m_Target = value; } }

    public float m_xSpeed = 250.0f;
    public float m_ySpeed = 120.0f;

    public float m_xMinLimit = -45f;
    public float m_xMaxLimit = 45f;

    public float m_yMinLimit = -25f;
    public float m_yMaxLimit = 25f;
    private float m_CenterX;
    private float m_CenterY;
    private float m_OriginX;
    private float m_OriginY;

    private bool bFirstTouch = true;

    void Start()
    {
        // Speeds are rescaled against a 1136x640 reference screen, so a 2272-pixel-wide screen
        // halves m_xSpeed from 250 to 125.
        m_xSpeed = m_xSpeed * 1136 / Screen.width;
        m_ySpeed = m_ySpeed * 640 / Screen.height;
    }

    void LateUpdate()
    {
        // Orbiting runs only in a fight with GConfig.BNEW_VERSION set, and not while a cinema
        // plays or a behead is in progress.
        if (!GConfig.BNEW_VERSION || SitcomSystem.CCinema.isPlaying() || !BattleSceneManager.GetInstance().IsFighting() || (null != BeheadSystem.GetInstance() && BeheadSystem.GetInstance().MbInBeheadIng))
        {
            return;
        }

        if (Input.touchCount == 2)
        {
            // The first frame of a two-finger touch only clears the flag, so rotation begins on
            // the following frame.
            if (!bFirstTouch)
            {
                Touch touch = Input.GetTouch(0);
                Vector2 t0 = touch.deltaPosition;
                Vector2 t1 = Input.GetTouch(1).deltaPosition;
                // The drag applies only when the two fingers move the same way on each axis,
                // because the delta products must be non-negative, so pinches are ignored.
                if (t0.y * t1.y >= 0 && t0.x * t1.x >= 0)
                {
                    // With both fingers 10 px right, the yaw offset grows by 20 * 250 * 0.01 = 50,
                    // which the default limit clamps to 45.
                    m_OriginX += (t0.x + t1.x) * m_xSpeed * 0.01f;
                    m_OriginY -= (t0.y + t1.y) * m_ySpeed * 0.01f;
                    m_OriginX = ClampAngle(m_OriginX, m_xMinLimit, m_xMaxLimit);
                    m_OriginY = ClampAngle(m_OriginY, m_yMinLimit, m_yMaxLimit);

                    // Horizontal drag turns yaw (the Euler y angle) and vertical drag turns pitch,
                    // each added to the centre that Init captured.
                    Quaternion rotation = Quaternion.Euler(m_CenterX + m_OriginY, m_CenterY + m_OriginX, 0);
                    Vector3 position = rotation * new Vector3(0.0f, 0.0f, -m_Distance) + m_Target;

                    transform.rotation = rotation;
                    transform.position = position;
                }
            }
            else
            {
                bFirstTouch = false;
            }
        }
        else
        {
            bFirstTouch = true;
        }
    }

    public void Init()
    {
        // Init must run before orbiting; otherwise the centre angles stay at zero.
        m_CenterY = transform.eulerAngles.y;
        m_CenterX = transform.eulerAngles.x;

        m_OriginX = 0;
        m_OriginY = 0;
    }

    public void Reset()
    {
        m_OriginX = 0;
        m_OriginY = 0;
    }

    public bool IsZero()
    {
        return ((m_OriginX == 0) && (m_OriginY == 0));
    }

    private static float ClampAngle(float angle, float min, float max)
    {
        // Only values beyond ±360 are wrapped by one turn (370 becomes 10) before the min/max
        // clamp is applied.
        if (angle < -360F)
            angle += 360F;
        if (angle > 360F)
            angle -= 360F;
        return Mathf.Clamp(angle, min, max);
    }
}
