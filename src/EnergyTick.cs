/*
 * Regenerates player energy on a real-time countdown. Once UI flag 2 is set, Update reads the tick
 * amount and interval from a packed constant. Each time the countdown runs out, it adds the amount
 * up to the level cap and restarts the timer, carrying over any overshoot. The live instance sits
 * in _d so that static properties and ResetEnergy can read or adjust its timer and pause state.
 * Energy is re-requested through HeroToolkit.DownloadAttribute on init, enable and regained focus.
 */
using System;
using ElviTix;
using UnityEngine;
using static TimeManager;
using com.elvitix.mo.message;

/// <summary>
/// Energy
/// </summary>
public class EnergyTick : MonoBehaviour
{
    //单例
    private static EnergyTick _d;

    //倒计时
    private float _timer;

    //每次增加的量
    private int _addAmount;
    
    //间隔时间 秒
    private float _step;

    /// <summary>
    /// Runs on real time, set in Awake; each unpaused frame copies its leftTime into _timer.
    /// </summary>
    private CountDownTimer _countDownTimer = new CountDownTimer();

    private bool _bInited;

    /// <summary>
    /// 一次跳动增加多少
    /// </summary>
    public static int AddAmount
    {
        // Zero until Init has parsed the settings, or when no instance exists.
        get { return _d != null && _d._bInited ? _d._addAmount : 0; }
    }

    /// <summary>
    /// 每次跳动间隔
    /// </summary>
    public static float Step
    {
        get { return _d != null && _d._bInited ? _d._step : 0; }
    }

    /// <summary>
    /// 体力上限
    /// </summary>
    public static int MaxEnergy
    {
        get
        {
            var levelNum = PlayerManager.GetInstance().PlayerLevel;
            ElviTix.TableUtility.LevelUp levelup = HeroToolkit.FindLevel((int)levelNum, true);
            // Falls back to a cap of 1 when no level row is found for the player's level.
            return (levelup != null) ? levelup.max_energy : 1;
        }
    }

    private void Awake()
    {
        // A newer instance takes over the static slot; Destroy(_d) removes the old component, not
        // its GameObject.
        if (_d)
        {
            Destroy(_d);
        }
        _d = this;
        
        _countDownTimer.timeType = TimeType.real_time;
    }

    /// <summary>
    /// 开始读条
    /// </summary>
    private void Init()
    {
        string packedVals = MainToolkit.ConstString(5);
        string[] arr = packedVals.Split('/');
        
        // The constant is "minutes/amount", so "5/1" gives a 300-second step and 1 energy per
        // tick; the invariant culture parses "1.5" the same in every locale.
        _addAmount = int.Parse(arr[1]);
        _step = float.Parse(arr[0], System.Globalization.CultureInfo.InvariantCulture)*60;
        _bInited = true;
        
        HeroToolkit.DownloadAttribute(new[]{PlayerAttType.player_energy});
    }

    private void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        if (!_bInited)
        {
            // Settings are read only once UI flag 2 is set; until then nothing ticks.
            if (UIStat.HasAnyFlags(2ul))
            {
                Init();
            }
            else
            {
                return;
            }
        }

        int maxEnergy = MaxEnergy;
        // Pausing at or above the cap stops time accruing, so full energy banks no ticks.
        _countDownTimer.pause = (int) PlayerManager.GetInstance().PlayerEnergy >= maxEnergy;
        //能量已满
        if (_countDownTimer.pause)
            return;

        //上一轮剩余
        _timer = _countDownTimer.leftTime;
        // At most one tick per frame: a leftTime of -2 with a step of 300 restarts the countdown
        // at 298, keeping the overshoot.
        if (_timer <= 0)
        {
            PlayerManager.GetInstance().PlayerEnergy = 
                Mathf.Min(maxEnergy, (int)PlayerManager.GetInstance().PlayerEnergy+_addAmount);
            _countDownTimer.ResetTime(_step + _timer);
        }
    }

    void OnEnable()
    {
        if (!_bInited) return;
        HeroToolkit.DownloadAttribute(new[] { PlayerAttType.player_energy });
    }

    private void OnApplicationFocus(bool focus)
    {
        if (!_bInited) return;
        if (!focus)
        {
            return;
        }

        HeroToolkit.DownloadAttribute(new[] { PlayerAttType.player_energy });
    }

    public static void ResetEnergy(int num, float timer)
    {
        PlayerManager.GetInstance().PlayerEnergy = num;
        if (_d == null)
            return;
        // The timer argument is seconds already spent in the current tick: with Step 300 and timer
        // 120 the countdown restarts at 180; out-of-range values are clamped to 0..Step, and
        // before Init Step is 0.
        _d._countDownTimer.ResetTime(Mathf.Clamp(Step-timer,0,Step));
        _d._countDownTimer.pause =  (num >= MaxEnergy) ;

        if (NotifyManager.ISNTANCE != null)
        {
            NotifyManager.ISNTANCE.OnEnergyChanged();
        }
    }

    public static void ResetEnergy(int num)
    {
        PlayerManager.GetInstance().PlayerEnergy = num;
        if (_d == null)
            return;
        // Unlike the two-argument overload, this one leaves the countdown's remaining time
        // untouched.
        _d._countDownTimer.pause =  (num >= MaxEnergy) ;

        if (NotifyManager.ISNTANCE != null)
        {
            NotifyManager.ISNTANCE.OnEnergyChanged();
        }
    }

    // Under the names callers use: the cap, the energy, the amount and seconds of one tick, the
    // time to the next tick.
    public static int MAX_ENERGY { get { return MaxEnergy; } }
    public static int StaticMaxValue { get { return MaxEnergy; } }
    public static int energyMax { get { return MaxEnergy; } }
    public static int EnergyCount { get { return Energy; } }
    public static int TickTime { get { return AddAmount; } }
    public static float ETickTime { get { return Step; } }
    public static float nextTickSec { get { return TimeLeft; } }
    public static float nextTime { get { return TimeLeft; } }

    public static float TimeLeft
    {
        // _timer only changes in unpaused Update, so while energy is full this keeps the last
        // value; negative overshoot reads as 0.
        get { return _d == null ? 0 : Mathf.Max(0, _d._timer); }
    }

    public static int Energy
    {
        get { return (int)PlayerManager.GetInstance().PlayerEnergy; }
    }

    public static void SyncEnergy()
    {
        if (_d != null)
        {
            // Goes through OnEnable, so it does nothing before Init.
            _d.OnEnable();
        }
    }

    public static void SetEnable(bool arg)
    {
        if (_d != null)
        {
            _d.enabled = arg;
        }
    }

    public static void Reset()
    {
        if (_d != null)
        {
            // The next Update runs Init again once the flag allows, but the countdown keeps its
            // current state.
            _d._bInited = false;
        }
    }
}
