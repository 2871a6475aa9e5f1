/*
 * Moves and turns srcObj each frame along curves looked up from ACManager under the names src.s,
 * src.x, src.y and src.z. The constructor picks one of four update routines by MoveType. The
 * caller then sets srcObj, tar and duration, calls play once to face srcObj toward tar, and calls
 * update every frame until it returns false. Each routine samples its curves at curTime/duration.
 * The step size is the fixed speed of 0.3 per call and is not scaled by deltaTime.
 */
using UnityEngine;

/// <summary>
/// 物体运动方式
/// </summary>
public class ACMovement
{
    /// <summary>
    /// 移动方式
    /// </summary>
    public enum MoveType
    {
        /// <summary>
        /// 向心移动
        /// </summary>
        Centripetence,
        /// <summary>
        /// 物体自身朝向旋转(nospeed表示旋转,xyz协防)
        /// </summary>
        Yaw,
        /// <summary>
        /// 固定朝向
        /// </summary>
        Dir,
        /// <summary>
        /// 只改变位置
        /// </summary>
        Position
    }
    /// <summary>
    /// 更新执行函数
    /// </summary>
    delegate void UpdateFunc();

    public UnityEngine.Transform tar;
    public Transform srcObj;
    public float duration;
    private float curTime;
    private float speed;
    private AnimationCurve speedCurve;
    private AnimationCurve xCurve;
    private AnimationCurve yCurve;
    private AnimationCurve zCurve;

    private UpdateFunc updateFunc;
    float x, y, z;

    public ACMovement(MoveType type, string src)
    {
        curTime = 0;
        speed = 0.3f;
        speedCurve = ACManager.Instance.ac(src + ".s");
        xCurve = ACManager.Instance.ac(src + ".x");
        yCurve = ACManager.Instance.ac(src + ".y");
        zCurve = ACManager.Instance.ac(src + ".z");

        switch (type)
        {
            case MoveType.Centripetence:
                updateFunc = CentripetenceUpdate;
                break;
            case MoveType.Yaw:
                updateFunc = YawUpdate;
                break;
            case MoveType.Dir:
                updateFunc = DirUpdate;
                break;
            case MoveType.Position:
                updateFunc = PosUpdate;
                break;
        }
    }

    public void play()
    {
        if (updateFunc == null)
            return;
        srcObj.LookAt(tar);
    }

    public bool update()
    {
        // Curves are sampled at the time before this frame's delta is added, so samples run from 0
        // up to just below 1.
        if (curTime >= duration)
            return false;
        float delta = Time.deltaTime;

        updateFunc();
        curTime += delta;
        return true;
    }

    void CentripetenceUpdate()
    {
        // Builds a frame around the line to the target: ver points at tar, vx is horizontal and
        // perpendicular to it, and vy is perpendicular to both. The x and y curves therefore steer
        // sideways and up, while the z curve closes in.
        var delt = tar.position - srcObj.position;
        var ver = delt.normalized;
        var x = Vector3.Cross(ver, Vector3.up);
        var vx = x.normalized;//垂直平面两方向
        var y = Vector3.Cross(vx, ver);
        var vy = y.normalized;

        var newPos = srcObj.position;
        newPos += vx*speed*xCurve.Evaluate(curTime/duration);
        newPos += vy*speed*yCurve.Evaluate(curTime/duration);


        var zOffset = ver * speed * zCurve.Evaluate(curTime / duration);
        // If this frame's step toward the target is at least the remaining distance, the movement
        // ends by forcing curTime to duration. The position is left unchanged, which discards the
        // sideways offsets as well.
        if (zOffset.magnitude >= (tar.position - srcObj.position).magnitude)
        {
            curTime = duration;
            newPos = srcObj.position;
        }
        else
        {
            newPos += zOffset;
        }

        srcObj.position = newPos;
    }

    void YawUpdate()
    {
        // Angles accumulate here, adding one curve value times 360 degrees per call, and are
        // brought back below 360 by a single subtraction. For example, x at 350 with a curve value
        // of 0.05 becomes 368, then 8.
        if (xCurve != null)
            x += xCurve.Evaluate(curTime / duration) * 360;
        if (yCurve != null)
            y += yCurve.Evaluate(curTime / duration) * 360;
        if (zCurve != null)
            z += zCurve.Evaluate(curTime / duration) * 360;
        if (x >= 360)
            x -= 360;
        if (y >= 360)
            y -= 360;
        if (z >= 360)
            z -= 360;

        srcObj.localRotation = Quaternion.Euler(x, y, z);

        var newPos = srcObj.position;
        newPos += srcObj.forward.normalized*speed*speedCurve.Evaluate(curTime/duration);
        srcObj.position = newPos;
    }

    void DirUpdate()
    {
        // Unlike YawUpdate, each curve sets its angle outright on every call instead of adding to
        // it.
        if (xCurve != null)
            x = xCurve.Evaluate(curTime / duration) * 360;
        if (yCurve != null)
            y = yCurve.Evaluate(curTime / duration) * 360;
        if (zCurve != null)
            z = zCurve.Evaluate(curTime / duration) * 360;
        if (x >= 360)
            x -= 360;
        if (y >= 360)
            y -= 360;
        if (z >= 360)
            z -= 360;

        srcObj.localRotation = Quaternion.Euler(x, y, z);

        var newPos = srcObj.position;
        newPos += srcObj.forward.normalized * speed * speedCurve.Evaluate(curTime / duration);
        srcObj.position = newPos;
    }

    void PosUpdate()
    {
        // x, y and z act as a base offset, but only YawUpdate and DirUpdate change them. For
        // Position they stay 0, so the local position is speed times the curve values.
        var p = srcObj.localPosition;
        p.x = x + speed * xCurve.Evaluate(curTime / duration);
        p.y = y + speed * yCurve.Evaluate(curTime / duration);
        p.z = z + speed * zCurve.Evaluate(curTime / duration);
        srcObj.localPosition = p;
    }
}
