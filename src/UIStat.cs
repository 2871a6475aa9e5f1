/*
 * Keeps UI-wide state in two places: a static 64-bit flag word that every caller shares, and a
 * per-instance store of named values tagged with their runtime type. SetValue writes a value and
 * then calls OnValueChanged with its key. GetValue, RemoveValue and HasValue only succeed when the
 * requested type equals the stored type exactly. A lazily created Instance and several alias
 * properties all return that one object, and the window methods pass their calls on to
 * WindowActor.Instance.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class UIStat : IData
{
	
	/// <summary>
	/// Reads the object DataManager holds rather than the lazily created instance_ below.
	/// </summary>
	public static UIStat Current {
        get { return DataManager.Instance.UIStat; }
    }
	// The server's clock in milliseconds, for the views that read it here.
	public long currentTime { get { return DataManager.Instance.time; } }
	// The window stack's record of open windows and their history.
	public static System.Collections.Generic.Dictionary<string, WindowActor> OpenedWindows { get { return WindowActor.WindowStack.instance.OpenedWindows; } }
	public static System.Collections.Generic.List<string> WindowHistory { get { return WindowActor.WindowStack.instance.History; } }

	#region stat

	/// <summary>
	/// Single-bit masks for the flag word; combine them with | to test or change several bits at
	/// once, e.g. FlagBit1 | FlagBit2 is 6.
	/// </summary>
	public const ulong FlagBit0 = 0x0000000000000001;
	public const ulong FlagBit1 = 0x0000000000000002;
	public const ulong FlagBit2 = 0x0000000000000004;
	public const ulong FlagBit4 = 0x0000000000000010;
	public const ulong FlagBit5 = 0x0000000000000020;
	public const ulong FlagBit6 = 0x0000000000000040;
	public const ulong FlagBit7 = 0x0000000000000080;
	public const ulong FlagBit8 = 0x0000000000000100;
	public const ulong FlagBit9 = 0x0000000000000200;
	public const ulong FlagBit10 = 0x0000000000000400;
	public const ulong FlagBit11 = 0x0000000000000800;
	public const ulong FlagBit12 = 0x0000000000001000;
	public const ulong FlagBit13 = 0x0000000000002000;
	public const ulong FlagBit14 = 0x0000000000004000;
	public const ulong FlagBit15 = 0x0000000000008000;
	// The enter-game states (GGameGateWay). Being in game is flag 2, the flag that the data
	// handlers, tips and ticks test (HasAnyFlags(2ul)) to tell the game from its loading.
	public const ulong ENTERINGGAME = FlagBit0;
	public const ulong WAITINGEGAMEENTERED = FlagBit2;
	public const ulong ISINGAME = FlagBit1;
	// Set while a hero's evolution or level-up is waiting to be shown in the hero list.
	public const ulong HasEVO = FlagBit6;
	public const ulong HasLVUP = FlagBit7;
	// The player exists once the game is entered.
	public enum CreateFlag : ulong { player_ok = ISINGAME }
    #endregion

	/// <summary>
	/// Pairs a stored object with the runtime type it had when stored, so lookups can compare types
	/// without casting.
	/// </summary>
	private class ValueTV
	{
		System.Type type;
		object value;

		public ValueTV(object value)
		{
			// GetType on null throws, so a null value can never be stored.
			type = value.GetType();
			this.value = value;
		}
		public System.Type ValueType {
			get { return type; }
		}
		public object Value{
			get { return value; }
		}
	}

	public int CurrentBattleAttackIndex {
		get { return current_battle_attack_index; }
		set { current_battle_attack_index = value; }
	}

	/// <summary>
	/// Static, so the flags are shared by every UIStat object and survive Clear.
	/// </summary>
	private static ulong flags;
	private static UIStat instance_;
	public delegate void ValueNotify(string value);

	private int current_battle_attack_index;
	private ValueNotify valueNotify;
	
	public ValueNotify OnValueChanged {
		get { return valueNotify; }
		set { valueNotify = value; }
	}

	private Dictionary<string, ValueTV> values = new Dictionary<string, ValueTV>();

	/// <summary>
	/// An empty mask gives false here, while HasAllFlags gives true for it.
	/// </summary>
	public static bool HasAnyFlags (ulong mask)
	{
		return (flags & mask) != 0;
	}

	public static bool HasAllFlags (ulong mask)
	{
		return (flags & mask) == mask;
	}
	
	public static void AddFlag (ulong mask)
	{
		flags |= mask;
	}
	
	public static void RemoveFlag (ulong mask)
	{
		flags &= ~mask;
	}

    /// <summary>
    /// Resets every flag except FlagBit5, which is put back if it was set.
    /// </summary>
    public static void clearFlag()
    {

		bool keepFlag = HasAnyFlags(FlagBit5);
		flags = 0;
		if (keepFlag) {
			AddFlag(FlagBit5);
		}
    }
	
	/// <summary>
	/// Created on first read; all the alias properties below return this same object.
	/// </summary>
	public static UIStat Instance
	{
		get { 
			if (instance_ == null) {
				instance_ = new UIStat();
			}
			return instance_; 
		}
	}
    public static UIStat instance { get { return Instance; } }
    public static UIStat TheOne { get { return Instance; } }
    public static UIStat GetInstance() { return Instance; }
    // The value store under the names callers use.
    public static UIStat currentUi { get { return Instance; } }
    public static UIStat Data { get { return Instance; } }
    public static UIStat info { get { return Instance; } }
    public static UIStat sEnterGameParameters { get { return Instance; } }
    // Action power the player got last (set by PlayerManager), shown as the energy reward.
    public int mCall2ActionPower;
    public int energyReward { get { return mCall2ActionPower; } }
    // Window moves that callers ask of the stat holder go to the window actor.
    public void JumpToWindow(string winName, WindowActor.JumpType type, WindowActor wnd = null, GameObject btn = null)
    {
        WindowActor.Instance.JumpToWindow(winName, type, wnd, btn);
    }
    public bool RedirectToWindow(string winName, WindowActor.JumpType type, GameObject btn = null)
    {
        return WindowActor.Instance.RedirectToWindow(winName, type, btn);
    }
    public bool SendMessage(string targetWin, string msg, bool ignore = false)
    {
        return WindowActor.Instance.SendMessage(targetWin, msg, ignore);
    }
    public WindowActor GetWindow(string name)
    {
        return WindowActor.Instance.GetWindow(name);
    }

	/// <summary>
	/// Removes the entry only when its stored type equals T; on a mismatch the entry stays and
	/// default(T) comes back, so a caller can't tell a miss from a stored default value.
	/// </summary>
	public T RemoveValue<T> (string key)
	{
		if (values.ContainsKey(key) == true) {
			ValueTV v = values[key];
			if (v.ValueType == typeof(T)) {
				values.Remove(key);
				return (T)v.Value;
			}
		}
		return default(T);
	}

	public bool RemoveValueByName (string key)
	{
		return values.Remove(key);
	}

	public void SetValue<T> (string key, T valueObject)
	{
		// Overwrites any earlier value for the key, whatever its type.
		values [key] = new ValueTV (valueObject);
		if (OnValueChanged != null) {
			try {
				OnValueChanged(key);
			} catch (Exception e) {
				LogManager.GetInstance().LogException(e.Message, e, LogManager.ModuleFilter.Default, null);
				OnValueChanged = null;
			}
		}
	}

	/// <summary>
	/// Returns the stored object whatever its type, or null when the key is absent.
	/// </summary>
	public object GetValueByName(string key)
	{
		if (values.ContainsKey(key) == true) {
			ValueTV v = values[key];
			return v.Value;
		}
		return null;
	}

	public T GetValue<T> (string key)
	{
		if (values.ContainsKey(key) == true) {
			ValueTV v = values[key];
			// Exact type match only: an int stored under a key and read with GetValue<long> or
			// GetValue<object> gives 0 or null.
			if (v.ValueType == typeof(T)) {
				return (T)v.Value;
			}
		}
		return default(T);
	}

	public bool HasValue<T>(string key)
	{
		if (values.ContainsKey(key) == true) {
			ValueTV v = values[key];
			return v.ValueType == typeof(T);
		}
		return false;		
	}

	public bool HasValuePair<T>(string key, T value)
	{
		if (values.ContainsKey(key) == true) {
			ValueTV v = values[key];
			object stored = v.Value;
			// Compares the stored object's own type, then uses its Equals, so a boxed 5 matches
			// HasValuePair<int>(key, 5) but not HasValuePair<long>(key, 5L).
			if (stored.GetType() == typeof(T) && stored.Equals(value) == true) {
				return true;
			}
		}
		return false;		
	}

	public void Clear()
	{
		// Empties the values without calling OnValueChanged and without touching the static flags.
		values.Clear();
	}


}
