/*
 * Tracks the pressure of one touch and turns JSON shortcut requests into ShortcutItem objects for
 * a registered receiver. One live instance, stored statically in Awake and cleared in OnDestroy,
 * backs the static force and threshold accessors, which return zeroed values when it is absent.
 * The string-taking handlers drive a per-touch cycle on the shared ForceData: OnTouchBegin resets
 * it, OnForceTouch feeds 'current|maximum' readings, OnTouchEnded or OnTouchCancelled flag the
 * end, and Update clears the readings once Unity reports no touches left. ForceInfo is a struct
 * copy of the same readings with the same normalisation.
 */
using UnityEngine;
using Newtonsoft.Json.Linq;
using System;
using System.Globalization;

public class App3DTouch : MonoBehaviour
{
    /// <summary>
    /// Receiver handed each fully built ShortcutItem that PerformApplicationShortcutItem decodes.
    /// </summary>
    public interface IShortcutItemPerform
    {
        void PerformShortcutItem(ShortcutItem item);
    }

    /// <summary>
    /// The numbers are explicit because the icon arrives as a JSON integer and is cast straight to
    /// this enum, so 5 becomes Search; an integer with no named member still casts, to an unnamed
    /// value.
    /// </summary>
    public enum ShortcutItemIcon
    {
        Compose = 0,
        Play = 1,
        Pause = 2,
        Add = 3,
        Location = 4,
        Search = 5,
        Share = 6,
        Prohibit = 7,
        Contact = 8,
        Home = 9,
        MarkLocation = 10,
        Favorite = 11,
        Love = 12,
        Cloud = 13,
        Invitation = 14,
        Confirmation = 15,
        Mail = 16,
        Message = 17,
        Date = 18,
        Time = 19,
        CapturePhote = 20,
        CaptureVideo = 21,
        Task = 22,
        TaskCompleted = 23,
        Alarm = 24,
        Bookmark = 25,
        Shuffle = 26,
        Audio = 27,
        Update = 28,
    }

    public class ShortcutItem
    {
        public ShortcutItem()
        {            
        }

        /// <summary>
        /// Every key is optional: a missing one leaves its property at the default, so {"id":"a"}
        /// yields null title, subtitle and customIcon and icon Compose (0). A present key whose
        /// value can't convert, such as "icon":"x", throws from ToObject.
        /// </summary>
        public ShortcutItem(JObject json)
        {
            JToken token;
            if (json.TryGetValue("id", out token))
            {
                id = token.ToObject<string>();
            }
            if (json.TryGetValue("title", out token))
            {
                title = token.ToObject<string>();
            }
            if (json.TryGetValue("subtitle", out token))
            {
                subtitle = token.ToObject<string>();
            }
            if (json.TryGetValue("icon", out token))
            {
                icon = (ShortcutItemIcon)token.ToObject<int>();
            }
            if (json.TryGetValue("customIcon", out token))
            {
                customIcon = token.ToObject<string>();
            }            
        }

        public string id { get; set; }
        public string title { get; set; }
        public string subtitle { get; set; }
        public ShortcutItemIcon icon { get; set; }
        public string customIcon { get; set; }
    }

    /// <summary>
    /// Copy of ForceData's three readings made by ForceData.info; being a struct, a copy a caller
    /// holds does not follow later touch updates.
    /// </summary>
    public struct ForceInfo
    {
        public float maxForce;
        public float curForce;
        public float maxPossibleForce;

        /// <summary>
        /// Current force as a share of the hardware maximum, clamped to 0..1: 3.2 of 6.67 gives
        /// about 0.48, while 8 of 6.67 clamps to 1. A zero or negative maximum, as in a default
        /// value, yields 0 instead of dividing.
        /// </summary>
        public float normalized
        {
            get
            {
                if (maxPossibleForce > 0.0f)
                {
                    return Mathf.Clamp01(curForce / maxPossibleForce);
                }
                return 0.0f;
            }
        }

        public float Level { get { return normalized; } }
        /// <summary>
        /// Peak force of the touch on the same 0..1 scale and behind the same zero-maximum guard.
        /// </summary>
        public float maxNormalized
        {
            get
            {
                if (maxPossibleForce > 0.0f)
                {
                    return Mathf.Clamp01(maxForce / maxPossibleForce);
                }
                return 0.0f;
            }
        }
    }

    /// <summary>
    /// Mutable per-touch state written by the touch handlers and Update; the flags mark where the
    /// touch is in its begin/end cycle, and vibrated records that the vibrate threshold was already
    /// reached during this touch.
    /// </summary>
    public class ForceData
    {
        public bool isTouching = false;
        public bool isTouchCancelled = false;
        public bool isTouchEnded = false;
        public float maxForce = 0f;
        public float curForce = 0f;
        public float maxPossibleForce = 0f;
        public bool vibrated = false;
        
        /// <summary>
        /// Built field by field into a new struct, so the result is a snapshot that later readings
        /// don't change.
        /// </summary>
        public ForceInfo info
        {
            get
            {
                ForceInfo val;
                val.maxForce = this.maxForce;
                val.curForce = this.curForce;
                val.maxPossibleForce = this.maxPossibleForce;
                return val;
            }
        }

        public float normalized
        {
            get
            {
                if (maxPossibleForce > 0.0f)
                {
                    return Mathf.Clamp01(curForce / maxPossibleForce);
                }
                return 0.0f;
            }
        }

        public float maxNormalized
        {
            get
            {
                if (maxPossibleForce > 0.0f)
                {
                    return Mathf.Clamp01(maxForce / maxPossibleForce);
                }
                return 0.0f;
            }
        }
    }

    /// <summary>
    /// The live component, set in Awake and cleared in OnDestroy; the static force and threshold
    /// accessors read through it.
    /// </summary>
    private static App3DTouch s_Instance;
    private IShortcutItemPerform m_ShortcutItemPerform;

    private static bool _IsSupport = false;
    public static bool isSupport
    {
        get { return _IsSupport; }
        private set { _IsSupport = value; }
    }

    private ForceData _ForceData = new ForceData();

    // Under the names buttons use: the screen's force now, and the share of it that makes a 3D click.
    public static ForceInfo SceenForceInfo { get { return touchForce; } }
    public static float Sensitivity { get { return forcePercentFor3DClick; } }

    /// <summary>
    /// Without an instance this returns a default ForceInfo of all zeros, whose normalized values
    /// are then 0 through the zero-maximum guard.
    /// </summary>
    public static ForceInfo touchForce
    {
        get
        {
            if (s_Instance != null && s_Instance._ForceData != null)
            {
                return s_Instance._ForceData.info;
            }
            return new ForceInfo();
        }
    }    

    /// <summary>
    /// Shares of the maximum possible force, compared with clamped 0..1 values: at 0.6 the peak
    /// must reach 60% of the maximum. A vibrate share of 0 or below turns the vibrate check off.
    /// </summary>
    public float m_ForcePercentForVibrate = 0.6f;
    public float m_ForcePercentFor3DClick = 0.6f;

    /// <summary>
    /// Uses Unity's object truth test, which is also false for a destroyed component, and gives 0
    /// without a live instance.
    /// </summary>
    public static float forcePercentForVibrate
    {
        get { return s_Instance? s_Instance.m_ForcePercentForVibrate : 0.0f; }
    }
    public static float forcePercentFor3DClick
    {
        get { return s_Instance ? s_Instance.m_ForcePercentFor3DClick : 0.0f; }
    }

    /// <summary>
    /// Sets the object's name to a fixed string and takes the static slot; a second component that
    /// wakes later replaces the first.
    /// </summary>
    void Awake()
    {
        gameObject.name = "App3DTouch";
        s_Instance = this;        
    }

    void OnDestroy()
    {
        s_Instance = null;
    }

    /// <summary>
    /// Resets the readings only after an end or cancel and once Unity reports zero touches, so
    /// while another finger is still down the last values stay readable. vibrated is left for
    /// OnTouchBegin to clear.
    /// </summary>
    void Update()
    {
        if (_ForceData != null)
        {
            if (_ForceData.isTouchEnded || _ForceData.isTouchCancelled)
            {
                if (Input.touchCount == 0)
                {
                    _ForceData.isTouching = false;
                    _ForceData.curForce = 0;
                    _ForceData.maxForce = 0;
                    _ForceData.maxPossibleForce = 0;
                    _ForceData.isTouchCancelled = false;
                    _ForceData.isTouchEnded = false;
                }
            }            
        }
        else
        {
            // With no force data there is nothing to reset, so the component stops receiving
            // per-frame calls.
            enabled = false;
        }
    }

    /// <summary>
    /// Expects a JSON object string such as {"id":"x","icon":3}; empty text or no registered
    /// receiver skips decoding. Text that decodes to JSON null gives a null JObject and is dropped,
    /// while malformed JSON throws from the deserializer.
    /// </summary>
    private void PerformApplicationShortcutItem(string text)
    {                
        if (string.IsNullOrEmpty(text) || m_ShortcutItemPerform == null)
        {
            return;
        }
        var json = Newtonsoft.Json.JsonConvert.DeserializeObject<JObject>(text);
        if(json != null)
        {            
            var item = new ShortcutItem(json);
            m_ShortcutItemPerform.PerformShortcutItem(item);
        }
    }

    public static void SetShortcutItem(int mode, ShortcutItem item)
    {
        
    }

    /// <summary>
    /// Starts a new cycle by clearing both end flags, the vibrate mark and all readings, so values
    /// from an earlier touch never carry into this one; the string argument is not read.
    /// </summary>
    private void OnTouchBegin(string str)
    {
        if (_ForceData != null)
        {
            _ForceData.isTouching = true;
            _ForceData.isTouchCancelled = false;
            _ForceData.isTouchEnded = false;
            _ForceData.vibrated = false;
            _ForceData.maxForce = 0;
            _ForceData.curForce = 0;
            _ForceData.maxPossibleForce = 0;
        }
    }

    /// <summary>
    /// Only flags the end; the readings stay until Update sees no touches remaining.
    /// </summary>
    private void OnTouchEnded(string str)
    {
        if (_ForceData != null)
        {
            _ForceData.isTouchEnded = true;
        }
    }

    private void OnTouchCancelled(string str)
    {
        if (_ForceData != null)
        {
            _ForceData.isTouchCancelled = true;
        }
    }

    /// <summary>
    /// Expects 'current|maximum' in the invariant culture, e.g. '3.2|6.67' sets curForce 3.2 and
    /// maxPossibleForce 6.67. Input with other than exactly two parts, or a part that fails to
    /// parse such as '3,2|6.67', is ignored whole.
    /// </summary>
    private void OnForceTouch(string str)
    {
        if (_ForceData != null && !string.IsNullOrEmpty(str))
        {
            var arr = str.Split('|');
            float cur, max;
            if (arr.Length == 2 && 
                float.TryParse(arr[0], NumberStyles.Float, CultureInfo.InvariantCulture, out cur) &&
                float.TryParse(arr[1], NumberStyles.Float, CultureInfo.InvariantCulture, out max))
            {
                _ForceData.maxPossibleForce = max;
                _ForceData.curForce = cur;
                // Keeps the running peak since OnTouchBegin: a reading of 2 after 4.5 leaves
                // maxForce at 4.5.
                _ForceData.maxForce = Mathf.Max(cur, _ForceData.maxForce);
                // Sets vibrated once per touch, when the peak first reaches the threshold: with
                // 0.6 and a maximum of 6.67, a peak of 3.2 (about 0.48) doesn't, 4.5 (about 0.67)
                // does, and later readings leave the flag as is.
                if (m_ForcePercentForVibrate > 0 && 
                    !_ForceData.vibrated && 
                    _ForceData.maxNormalized >= m_ForcePercentForVibrate)
                {
                    _ForceData.vibrated = true;
                }
            }
        }
    }
}
