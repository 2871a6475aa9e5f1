/*
 * Keeps key-value records in Unity's PlayerPrefs by putting a prefix in front of every key, so
 * several records share the one PlayerPrefs store without clashing. One Store with prefix
 * "device." holds device data, and a second Store holds the current player's data.
 * openPlayerRecord swaps in a new player Store whose prefix carries the account and player id. A
 * single lazily created RecordManager is reached through Instance, and every other static alias
 * and instance property only hands back Instance or one of the two Stores. Both save and
 * Store.Save call PlayerPrefs.Save, which writes the keys of all records at once.
 */
using UnityEngine;

/// <summary>
/// Local records kept on the device through PlayerPrefs: one record for the device (login
/// accounts, settings) and one for the player who is logged in (its keys carry the account and
/// player id, opened by openPlayerRecord when a player enters the game).
/// </summary>
public class RecordManager
{
    /// <summary>
    /// One record: keys under a prefix in PlayerPrefs.
    /// </summary>
    public class Store
    {
        /// <summary>
        /// The prefix is joined to each key with no separator added, so it must end with its own
        /// "." to keep keys apart; every prefix the manager builds does.
        /// </summary>
        string prefix;

        public Store(string keyPrefix)
        {
            prefix = keyPrefix;
        }

        /// <summary>
        /// Every call prefixes the key first, so HasKey("x") on the device record checks the
        /// PlayerPrefs key "device.x".
        /// </summary>
        public bool HasKey(string key) { return PlayerPrefs.HasKey(prefix + key); }
        public void DeleteKey(string key) { PlayerPrefs.DeleteKey(prefix + key); }
        public int GetInt(string key, int def = 0) { return PlayerPrefs.GetInt(prefix + key, def); }
        public void SetInt(string key, int value) { PlayerPrefs.SetInt(prefix + key, value); }
        public string GetString(string key, string def = "") { return PlayerPrefs.GetString(prefix + key, def); }
        public void SetString(string key, string value) { PlayerPrefs.SetString(prefix + key, value); }
        /// <summary>
        /// Booleans are kept as ints: true is written as 1 and false as 0, and on reading any
        /// non-zero int counts as true; def only applies when the key is missing.
        /// </summary>
        public bool GetBoolean(string key, bool def = false) { return PlayerPrefs.GetInt(prefix + key, def ? 1 : 0) != 0; }
        public void SetBoolean(string key, bool value) { PlayerPrefs.SetInt(prefix + key, value ? 1 : 0); }
        /// <summary>
        /// PlayerPrefs.Save is global, so this writes the keys of every record, not only those
        /// under this prefix.
        /// </summary>
        public void Save() { PlayerPrefs.Save(); }
    }

    public const string ONE_KEY_FIGHT = "OneKeyFight";
    public const string DEBUG_INFO = "DebugInfo";

    static RecordManager instance_;
    /// <summary>
    /// Created once and never replaced, so device keys always sit under "device.".
    /// </summary>
    Store deviceRecord = new Store("device.");
    /// <summary>
    /// Replaced by init and openPlayerRecord; a Store fetched earlier keeps its old prefix, so
    /// callers should fetch it again after a player is opened.
    /// </summary>
    Store playerRecord = new Store("player.");

    public static RecordManager Instance
    {
        get
        {
            // Created on first access and kept for the rest of the run; every static alias below
            // goes through here, so they all give the same object.
            if (instance_ == null)
                instance_ = new RecordManager();
            return instance_;
        }
    }
    public static RecordManager instance { get { return Instance; } }
    public static RecordManager GetInstance() { return Instance; }
    public static RecordManager prefs { get { return Instance; } }
    public static RecordManager sRecordManager { get { return Instance; } }
    public static RecordManager m_Instance { get { return Instance; } }
    public static RecordManager s_Instance { get { return Instance; } }
    public static RecordManager Singleton { get { return Instance; } }
    public static RecordManager SingletonInstance { get { return Instance; } }
    public static RecordManager Get { get { return Instance; } }
    /// <summary>
    /// Reads playerRecord at call time, so it follows the Store last set by init or
    /// openPlayerRecord.
    /// </summary>
    public static Store RecordData { get { return Instance.playerRecord; } }
    public static Store GetClientRecord() { return Instance.playerRecord; }

    public void init()
    {
        // Goes back to the plain "player." prefix, which is not tied to any account.
        playerRecord = new Store("player.");
    }

    public void save()
    {
        PlayerPrefs.Save();
    }

    // The player's record, for this account and player.
    public void openPlayerRecord(string account, string name, string playerId)
    {
        // For example, account "a1", player id "7" and key "gold" give the PlayerPrefs key
        // "player.a1.7.gold", so each player of each account keeps separate values.
        playerRecord = new Store("player." + account + "." + playerId + ".");
    }

    // A new player of the account starts with an empty record.
    public void resetPlayerRecord(string account, string name, string playerId)
    {
        openPlayerRecord(account, name, playerId);
    }

    /// <summary>
    /// These shortcuts read and write the device record, not the player's.
    /// </summary>
    public int GetInt(string key, int def = 0) { return deviceRecord.GetInt(key, def); }
    public void SetInt(string key, int value) { deviceRecord.SetInt(key, value); }
    public string GetString(string key, string def = "") { return deviceRecord.GetString(key, def); }
    public void SetString(string key, string value) { deviceRecord.SetString(key, value); }

    // The device's record.
    public Store localRecord { get { return deviceRecord; } }
    public Store localData { get { return deviceRecord; } }
    public Store GetLocalData() { return deviceRecord; }
    public Store LocalGlobalRecord { get { return deviceRecord; } }
    public Store Global { get { return deviceRecord; } }
    public Store localCache { get { return deviceRecord; } }
    public Store settingCfg { get { return deviceRecord; } }
    public Store settingSaver { get { return deviceRecord; } }
    public Store playerDeviceDatas { get { return deviceRecord; } }
    public Store Prefs { get { return deviceRecord; } }
    public Store playerPrefs { get { return deviceRecord; } }
    public Store mEditor { get { return deviceRecord; } }
    public Store recordStorage { get { return deviceRecord; } }
    public Store gameRecordInterface { get { return deviceRecord; } }
    public Store userPrefs { get { return deviceRecord; } }

    // The logged-in player's record.
    public Store sRecord { get { return playerRecord; } }
    public Store mPlayerData { get { return playerRecord; } }
    public Store mPlayerPrefs { get { return playerRecord; } }
    public Store record { get { return playerRecord; } }
    public Store Record { get { return playerRecord; } }
    public Store RecordSet { get { return playerRecord; } }
    public Store recordData { get { return playerRecord; } }
    public Store mRecord { get { return playerRecord; } }
    public Store mData { get { return playerRecord; } }
    public Store PScache { get { return playerRecord; } }
    public Store GetCurrentUserCache() { return playerRecord; }
    // The guild nest's records: its rule seen and the nest its fight won (GGameLogic writes it under mPlayerData).
    public Store LocalLoader { get { return playerRecord; } }
    public Store m_Custdata { get { return playerRecord; } }
    public Store pRecords { get { return playerRecord; } }
    public Store userRecord { get { return playerRecord; } }
    public Store user_profile { get { return playerRecord; } }
    public Store PlayerRecord { get { return playerRecord; } }
    public Store m_PrivateRecord { get { return playerRecord; } }
    public Store LocalUserDataTable { get { return playerRecord; } }
    public Store RecordHander { get { return playerRecord; } }
    public Store mCSave { get { return playerRecord; } }
    public Store pr { get { return playerRecord; } }
    public Store Account { get { return playerRecord; } }
    public Store battleRecorder { get { return playerRecord; } }
}
