/*
 * Flies pooled bullet objects from a start point towards a fixed point or a followed Transform,
 * with progress along the path shaped by a constant-acceleration curve that reaches 1 at the end
 * of the flight. A Push overload builds a Bullet record and queues it in bulletList. Update then
 * waits out each bullet's stay delay, advances its clock, and removes it once it is near the
 * target and its time is up. On arrival the bullet's own callback runs first and then the
 * component-wide onTouchCallback. Finished objects go to a cache that GetBullet reuses, and the
 * cache is destroyed one object per frame while no bullets are flying.
 */
using UnityEngine;
using System.Collections.Generic;

public class PushEffect : MonoBehaviour
{
    /// <summary>
    /// The float carries startSpeed when a bullet starts moving and the progress rate at arrival
    /// when it touches the target.
    /// </summary>
    public delegate void TouchCallback(object sender, float delay);

    /// <summary>
    /// Holds the flight state of one pushed object; Push returns it so callers can adjust fields
    /// such as endScale before it starts moving.
    /// </summary>
    public class Bullet
    {
        public GameObject obj;
        public Vector3 startPos;
        public float startSpeed;
        public float gravity;
        /// <summary>
        /// curTime counts flight seconds from zero up to allTime; a value of exactly zero marks a
        /// bullet that has not yet had its first moving frame.
        /// </summary>
        public float curTime;
        public float allTime;
        /// <summary>
        /// Seconds to wait, object kept inactive, before the flight starts; counted down in Update.
        /// </summary>
        public float staySeconds;
        public object sender;
        public TweenCtrl tweenCtrl;
        public Vector3 target;
        public Transform targetTransform;
        public Vector3 beginScale = Vector3.one;
        public bool removeAfterTouchTarget;
        public Vector3 endScale;
        /// <summary>
        /// desScale and _localScalePara both read and write endScale, so setting any of the three
        /// sets the same target scale.
        /// </summary>
        public Vector3 desScale { get { return endScale; } set { endScale = value; } }
        public Vector3 _localScalePara { get { return endScale; } set { endScale = value; } }
        public TouchCallback onTouchTargetCallback;
        public TouchCallback onTouchCallback;
        /// <summary>
        /// Re-reads targetTransform on every access so a moving target is followed; if the
        /// Transform is unset or destroyed, the last stored target is used.
        /// </summary>
        public Vector3 pos{
            get
            {
                if (targetTransform)
                    target = targetTransform.position;
                return target;
            }
        }
    }

    public GameObject m_Bullet;
    public Transform m_Target;

    private TouchCallback m_onTouchCallback;
    List<Bullet> bulletList = new List<Bullet>();
    /// <summary>
    /// Deactivated bullet objects kept for reuse by GetBullet, and destroyed one per frame once no
    /// bullet is in flight.
    /// </summary>
    LinkedList<GameObject> bulletCacheList = new LinkedList<GameObject>();

    void Start()
    {

    }

    public TouchCallback onTouchCallback
    {
        get
        {
            return m_onTouchCallback;
        }
        set
        {
            m_onTouchCallback = value;
        }
    }
    /// <summary>
    /// Both properties are aliases of onTouchCallback and share its single stored delegate.
    /// </summary>
    public TouchCallback m_This { get { return onTouchCallback; } set { onTouchCallback = value; } }
    public TouchCallback TouchCallback_ { get { return onTouchCallback; } set { onTouchCallback = value; } }

    public bool hasBullet
    {
        get
        {
            return bulletList.Count > 0;
        }
    }
    public bool isEmpty { get { return bulletList.Count == 0; } }
    /// <summary>
    /// hasBullet and m_IsForwarding are both true while any bullet is queued, including one still
    /// waiting out its stay time; isEmpty and isComplate are their negation.
    /// </summary>
    public bool m_IsForwarding { get { return bulletList.Count > 0; } }
    public bool isComplate { get { return isEmpty; } }

    // Update is called once per frame
    void Update()
    {
        float deltaTime = Time.deltaTime;
        // Iterating backwards lets RemoveAt drop a finished bullet without skipping the next one.
        for (int i = bulletList.Count - 1; i >= 0; --i)
        {
            Bullet b = bulletList[i];
            if (b.staySeconds > 0)
            {
                b.staySeconds -= deltaTime;
                continue;
            }

            if (!b.obj.activeSelf)
                b.obj.SetActive(true);
            // On the first moving frame, the current scale is taken as the start of the scale
            // interpolation, and the start callback and the forward tween fire once.
            if(b.curTime == 0)
            {
                b.beginScale = b.obj.transform.localScale;
                if (b.onTouchCallback != null)
                    b.onTouchCallback(b.sender, b.startSpeed);

                if (b.tweenCtrl)
                    b.tweenCtrl.PlayForward();
            }
            Vector3 targetPos = b.pos;
            if (b.curTime < b.allTime)
                b.curTime += deltaTime;
            // Progress is v0·t + ½·g·t², forced to 1 once the clock reaches allTime. Example:
            // allTime 1 and startSpeed 0.5 give gravity 1, so at t 0.5 progress is 0.25 + 0.125 =
            // 0.375.
            float he = !(b.curTime < b.allTime) ? 1 : b.startSpeed * b.curTime + b.gravity * b.curTime * b.curTime * 0.5f;
            Vector3 np = Vector3.Lerp(b.startPos, targetPos, he);
            // endScale starts equal to the object's scale, so scaling happens only if a caller
            // changed endScale on the returned Bullet.
            if(b.endScale != b.obj.transform.localScale)
                b.obj.transform.localScale = Vector3.Lerp(b.beginScale, b.endScale, he);
            // Arrival needs both closeness to the interpolated point and an elapsed full duration.
            if (MainToolkit.CloseToWorldPosition(b.obj.transform, np, 0.3f, 1) && b.curTime >= b.allTime)
            {
                bulletList.RemoveAt(i);
                // A bullet flagged removeAfterTouchTarget is left active and is not cached.
                if(!b.removeAfterTouchTarget)
                {
                    b.obj.SetActive(false);
                    bulletCacheList.AddLast(b.obj);
                }

                // This is the derivative of the progress curve at the current time. With the
                // example above it gives 0.5 + 1·1 = 1.5 at t 1.
                float delay = b.startSpeed + b.gravity * b.curTime;
                if (b.onTouchTargetCallback != null)
                    b.onTouchTargetCallback(b.sender, delay);
                OnTouchTarget(b.sender, delay);
            }
        }
        // Only one cached object is destroyed per idle frame, spreading the cost over several
        // frames.
        if (bulletList.Count == 0 && bulletCacheList.Count > 0)
        {
            GameObject o = bulletCacheList.First.Value;
            bulletCacheList.RemoveFirst();
            Destroy(o);
        }
    }

    void OnTouchTarget(object sender, float delay)
    {
        if (onTouchCallback != null)
            onTouchCallback(sender, delay);
    }

    /// <summary>
    /// Prefers a cached object, taking the oldest first, and only instantiates a new child from
    /// m_Bullet when the cache is empty.
    /// </summary>
    GameObject GetBullet
    {
        get
        {
            GameObject bullet = null;
            if (bulletCacheList.Count > 0)
            {
                bullet = bulletCacheList.First.Value;
                bulletCacheList.RemoveFirst();
            }
            else
            {
                bullet = ComponentToolkit.Instantiate(transform, "bullet", m_Bullet);
            }
            return bullet;
        }
    }

    /// <summary>
    /// Targets m_Target and returns null when no bullet prefab is set. allTime must be non-zero,
    /// because gravity divides by it.
    /// </summary>
    public Bullet Push(object sender, Vector3 worldPos, float startSpeed, float allTime, float staySeconds, TouchCallback onTouchCallback = null, bool removeAfterTouchTarget = false)
    {
        if (!m_Bullet)
            return null;
        Bullet b = new Bullet();
        b.obj = GetBullet;
        b.obj.SetActive(false);
        b.obj.transform.position = worldPos;
        b.allTime = allTime;
        b.startPos = worldPos;
        b.startSpeed = startSpeed;
        // Chosen so that progress equals exactly 1 at t = allTime: v0·T + ½·(2/T² − 2v0/T)·T² = 1.
        b.gravity = 2 / (allTime * allTime) - 2 * startSpeed / allTime;
        b.curTime = 0;
        b.staySeconds = staySeconds;
        b.sender = sender;
        b.targetTransform = m_Target;
        b.onTouchTargetCallback = onTouchCallback;
        b.removeAfterTouchTarget = removeAfterTouchTarget;
        b.endScale = b.obj.transform.localScale;
        b.beginScale = b.endScale;
        b.tweenCtrl = b.obj.GetComponent<TweenCtrl>();
        // A TweenCtrl on the bullet stretches the flight to at least its forward time, while
        // gravity stays based on the requested allTime.
        if (b.tweenCtrl)
            b.allTime = Mathf.Max(b.tweenCtrl.m_ForwardTime, allTime);
        // New bullets go to the front, so the backward loop in Update processes older bullets
        // first.
        bulletList.Insert(0, b);
        return b;
    }

    public Bullet Push(object sender, Vector3 worldPos, Vector3 target, float startSpeed, float allTime, float staySeconds, TouchCallback onTouchCallback = null, bool removeAfterTouchTarget = false)
    {
        if (!m_Bullet)
            return null;
        Bullet b = new Bullet();
        b.obj = GetBullet;
        b.obj.SetActive(false);
        b.obj.transform.position = worldPos;
        b.allTime = allTime;
        b.startPos = worldPos;
        b.startSpeed = startSpeed;
        b.gravity = 2 / (allTime * allTime) - 2 * startSpeed / allTime;
        b.curTime = 0;
        b.staySeconds = staySeconds;
        b.sender = sender;
        b.target = target;
        b.onTouchTargetCallback = onTouchCallback;
        b.removeAfterTouchTarget = removeAfterTouchTarget;
        b.endScale = b.obj.transform.localScale;
        b.beginScale = b.endScale;
        b.tweenCtrl = b.obj.GetComponent<TweenCtrl>();
        if (b.tweenCtrl)
            b.allTime = Mathf.Max(b.tweenCtrl.m_ForwardTime, allTime);
        bulletList.Insert(0, b);
        return b;
    }
    /// <summary>
    /// endSpeed is used as the flight duration here: it sets allTime and is the divisor in gravity.
    /// </summary>
    public Bullet Push(object sender, Vector3 worldPos, Transform target, float startSpeed, float endSpeed, float staySeconds, TouchCallback onTouchCallback = null, bool removeAfterTouchTarget = false)
    {
        if (!m_Bullet)
            return null;
        Bullet b = new Bullet();
        b.obj = GetBullet;
        b.obj.SetActive(false);
        b.obj.transform.position = worldPos;
        b.allTime = endSpeed;
        b.startPos = worldPos;
        b.startSpeed = startSpeed;
        b.gravity = 2 / (endSpeed * endSpeed) - 2 * startSpeed / endSpeed;
        b.curTime = 0;
        b.staySeconds = staySeconds;
        b.sender = sender;
        b.targetTransform = target;
        b.onTouchTargetCallback = onTouchCallback;
        b.removeAfterTouchTarget = removeAfterTouchTarget;
        b.endScale = b.obj.transform.localScale;
        b.beginScale = b.endScale;
        b.tweenCtrl = b.obj.GetComponent<TweenCtrl>();
        if (b.tweenCtrl)
            b.allTime = Mathf.Max(b.tweenCtrl.m_ForwardTime, endSpeed);
        bulletList.Insert(0, b);
        return b;
    }
    /// <summary>
    /// Uses the caller's object rather than the pool, and returns null if it is missing. The object
    /// still goes into the cache on arrival unless removeAfterTouchTarget is set.
    /// </summary>
    public Bullet Push(object sender, Vector3 worldPos, Vector3 target, float startSpeed, float endSpeed, float staySeconds, GameObject bullet, TouchCallback onTouchCallback, bool removeAfterTouchTarget)
    {
        if (!bullet)
            return null;
        Bullet b = new Bullet();
        b.obj = bullet;
        b.obj.SetActive(false);
        b.obj.transform.position = worldPos;
        b.allTime = endSpeed;
        b.startPos = worldPos;
        b.startSpeed = startSpeed;
        b.gravity = 2 / (endSpeed * endSpeed) - 2 * startSpeed / endSpeed;
        b.curTime = 0;
        b.staySeconds = staySeconds;
        b.sender = sender;
        b.target = target;
        b.onTouchTargetCallback = onTouchCallback;
        b.removeAfterTouchTarget = removeAfterTouchTarget;
        b.endScale = b.obj.transform.localScale;
        b.beginScale = b.endScale;
        b.tweenCtrl = b.obj.GetComponent<TweenCtrl>();
        if (b.tweenCtrl)
            b.allTime = Mathf.Max(b.tweenCtrl.m_ForwardTime, endSpeed);
        bulletList.Insert(0, b);
        return b;
    }
    public Bullet Push(object sender, Vector3 worldPos, Transform target, float startSpeed, float endSpeed, float staySeconds, GameObject bullet, TouchCallback onTouchCallback, bool removeAfterTouchTarget)
    {
        if (!bullet)
            return null;
        Bullet b = new Bullet();
        b.obj = bullet;
        b.obj.SetActive(false);
        b.obj.transform.position = worldPos;
        b.allTime = endSpeed;
        b.startPos = worldPos;
        b.startSpeed = startSpeed;
        b.gravity = 2 / (endSpeed * endSpeed) - 2 * startSpeed / endSpeed;
        b.curTime = 0;
        b.staySeconds = staySeconds;
        b.sender = sender;
        b.targetTransform = target;
        b.onTouchTargetCallback = onTouchCallback;
        b.removeAfterTouchTarget = removeAfterTouchTarget;
        b.endScale = b.obj.transform.localScale;
        b.beginScale = b.endScale;
        b.tweenCtrl = b.obj.GetComponent<TweenCtrl>();
        if (b.tweenCtrl)
            b.allTime = Mathf.Max(b.tweenCtrl.m_ForwardTime, endSpeed);
        bulletList.Insert(0, b);
        return b;
    }
}
