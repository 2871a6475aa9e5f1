/*
 * Loads, caches and releases Unity assets, looking first for a bundle file "<key>.data" under the
 * persistent Res folder and otherwise falling back to Resources. Each cache entry carries a
 * ResideType that decides its lifetime: the clearAsset coroutine started by init sweeps the cache,
 * while Ref entries are counted up by getFromCach and down by decAssetRef. Async loads of the same
 * key share one LoadReq, so later requests wait for the first load instead of reading the file
 * again. Preloading reads TablePreload rows naming text lists of "key reside" lines, then loads
 * those items in a coroutine. Paths are built from savePath, which preinit or init sets.
 */
using System.IO;
using System.Threading;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using ICSharpCode.SharpZipLib.Zip;
using ElviTix.TableUtility;
using static FBData;
using com.elvitix.mo.message;

public class ResManager
{
	#region Enum
	/// <summary>
	/// Stored per cache entry. getFromCach overwrites it with the caller's non-None value unless
	/// the entry is Ref. clearAsset evicts only None entries and InTime entries that have gone
	/// stale, so InView and InScene entries stay until forceClearAsset or preloadScene demotes them
	/// to None.
	/// </summary>
	public enum ResideType
	{
		/// <summary>
		/// Never stored by addToCach. An entry demoted to None is removed at the next sweep.
		/// </summary>
		None,
		InView,                  //进入和离开视觉位置时加载和释放
		InTime,                   //进入后60秒释放(如闹钟头像等)
		InScene,                //和当前场景关联并在场景切换时释放
		InGame,                 //游戏整个生命周期加载后不再释放
		Ref                     //减引用计数释放(计数减为0时)
	}

	/// <summary>
	/// Values are compared with TablePreload.nType, so they must match the numbers used in that
	/// table.
	/// </summary>
	public enum PreloadKeyType
	{
		Scene = 1,
		Hero = 2,
		Monster = 3,
	}
	#endregion

	#region Const
	/// <summary>
	/// Default count passed to Encrypt and Decrypt. A count of 0, or one larger than the file,
	/// means the whole file.
	/// </summary>
	public const int EncryptRangeLen = 256;
	private const string androidHelper = "com.elvitix.plugin.Helper";
	/// <summary>
	/// Set by preinit and init. Every load path is savePath + key + ".data".
	/// </summary>
	public static string savePath;
	// The folder of downloaded resources under the names callers use.
	public static string Path { get { return savePath; } }
	public static string resPath { get { return savePath; } }
	public static string dataPath { get { return savePath; } }
	public static string assetDirPersist { get { return savePath; } }
	#endregion

	#region Member
	private static ResManager instance_;
	/// <summary>
	/// True while the clearAsset loop should keep running. init checks it so a second sweep
	/// coroutine is never started, and deinit clears it so the loop ends after its next tick.
	/// </summary>
	private bool mClear;
	/// <summary>
	/// Running total of evicted entries, reset to 0 after each forced Resources.UnloadUnusedAssets.
	/// </summary>
	private int mCachRelease;
	/// <summary>
	/// Set by forceClearAsset so the next 0.1s tick sweeps at once and also unloads unused assets.
	/// It is cleared after that sweep.
	/// </summary>
	private bool mCommonCleaning;
	/// <summary>
	/// Guards mCach; mLoadRequests and mCommonBundles are used outside it.
	/// </summary>
	private object mLock = new object();
	/// <summary>
	/// Keyed by the asset path without ".data", e.g. "Table/name".
	/// </summary>
	private Dictionary<string, CachItem> mCach = new Dictionary<string, CachItem>();
	/// <summary>
	/// One LoadReq per key while an async load is in flight; the last sharer removes it through
	/// LoadReq.release.
	/// </summary>
	private Dictionary<string, LoadReq> mLoadRequests = new Dictionary<string, LoadReq>();
	/// <summary>
	/// Common bundles stay open until the next loadCommonRes unloads them.
	/// </summary>
	private List<AssetBundle> mCommonBundles = new List<AssetBundle>();
	/// <summary>
	/// Off by default: preload returns 0 and loads nothing until enablePreload(true) is called.
	/// </summary>
	private bool enablePreload_ = false;
	#endregion

	#region public-method
	/// <summary>
	/// 预初始化
	/// </summary>
	public void preinit()
	{
		// Lets the path getters work before init runs.
		savePath = Application.persistentDataPath + "/Res/";
	}

	/// <summary>
	/// android解压zip文件
	/// </summary>
	private void callAndroidUnzip(string zip, string temp, string to)
	{
		using (AndroidJavaClass ajc = new AndroidJavaClass(androidHelper))
		{
			// Packs the zip, temp and output paths plus a GameObject name and method name into one
			// JSON string for the Java helper's static doUnzipAssetFile. The empty first argument
			// is passed as is.
			JObject cidInfo = new JObject();
			cidInfo["zip_path"] = zip;
			cidInfo["tmp_path"] = temp;
			cidInfo["out_path"] = to;
			cidInfo["gameobject"] = "WelcomeWindow";
			cidInfo["callback"] = "onAndroidCallback";
			string infostr = JsonConvert.SerializeObject(cidInfo);
			ajc.CallStatic("doUnzipAssetFile", string.Empty, infostr);
		}
	}

	/// <summary>
	/// 解压完整包内的res.zip
	/// </summary>
	public bool unzipResZip(UnzipCach.OnUnzipProgress progress)
	{
		// Returns false when Res already exists, so extraction is only requested while that folder
		// is absent.
		string res = Application.persistentDataPath + "/Res/";
		if (Directory.Exists(res))
		{
			return false;
		}

		string temp = Application.persistentDataPath + "/TempRes/";
		if (!Directory.Exists(temp))
		{
			Directory.CreateDirectory(temp);
		}

		// Reads the zip from inside the APK through a jar:file URL. Thread.Sleep polling blocks
		// the calling thread until the read completes.
		WWW www = new WWW("jar:file://" + Application.dataPath + "!/assets/" + FileUtils.relResZip);
		while(!www.isDone)
		{
			Thread.Sleep(100);
		}

		// 无法使用持久化路径获得资源地址,未知原因
		if (www.size < 1)
		{
			return false;
		}

		// Returns true once the helper has been called. The helper receives the relative zip name,
		// not the jar URL.
		callAndroidUnzip(FileUtils.relResZip,temp,res);
		return true;
	}

	/// <summary>
	/// 初始化
	/// </summary>
	public void init()
	{
		savePath = Application.persistentDataPath + "/Res/";
		// Table/ entries survive unless mTableClearLua forces a full clear.
		clearCach(TableManager.GetInstance().mTableClearLua);
		if (mClear)
		{
			return;
		}

		// Set before starting the coroutine so a repeated init returns early instead of starting a
		// second sweep loop.
		mClear = true;
		GRoot.Instance.StartCoroutine(clearAsset());
	}

	/// <summary>
	/// 反初始化
	/// </summary>
	public void deinit()
	{
		// Only stops the sweep loop; cached entries remain.
		mClear = false;
	}

	/// <summary>
    /// 单件
    /// </summary>
	public static ResManager Instance
	{
		get
		{
			// Created lazily on first access without locking.
			if (instance_ != null)
			{
				return instance_;
			}

			return instance_ = new ResManager();
		}
	}
	/// <summary>
	/// Every alias below returns the same lazily created instance.
	/// </summary>
	public static ResManager instance { get { return Instance; } }
	public static ResManager sResTypePreset { get { return Instance; } }
	public static ResManager INSTANCE { get { return Instance; } }
	public static ResManager Inst { get { return Instance; } }
	public static ResManager inst { get { return Instance; } }
	public static ResManager mInstance { get { return Instance; } }
	public static ResManager mPcs { get { return Instance; } }
	public static ResManager ref_instance { get { return Instance; } }
	public static ResManager ResideInstance { get { return Instance; } }
	public static ResManager SingleInstance { get { return Instance; } }
	public static ResManager Agent { get { return Instance; } }
	public static ResManager GetInstance() { return Instance; }

	/// <summary>
	///  是否允许预加载
	/// </summary>
	public void enablePreload(bool flag)
	{
		enablePreload_ = flag;
	}

	/// <summary>
	///预加载场景相关资源
    /// </summary>
	public int preload(PreloadKeyType type, string key, OnLoadAssetsFinish callback)
	{
		// Returns the number of items queued. List files are read synchronously while collecting
		// items, then all items load in one coroutine, since count defaults to 1.
		if (!enablePreload_)
		{
			return 0;
		}

		List<AssetItem> items = new List<AssetItem>();
		switch (type)
		{
			case PreloadKeyType.Scene:
				{
					preloadScene(key, items);
				}
				break;
			case PreloadKeyType.Hero:
				{
					preloadHero(key, items);
				}
				break;
			case PreloadKeyType.Monster:
				{
					preloadMonster(key, items);
				}
				break;
		}

		loadAsset(items, callback);
		return items.Count;
	}

	/// <summary>
	///预加载场景相关资源
    /// </summary>
	private void preloadScene(string key, List<AssetItem> items)
	{
		// 释放
		lock (mLock)
		{
			foreach (KeyValuePair<string, CachItem> pair in mCach)
			{
				if (pair.Value.reside == ResideType.InScene)
				{
					pair.Value.reside = ResideType.None;
				}
			}
		}

		// 预加载
		Dictionary<int, TableBase> dict = TableManager.GetInstance().GetDataPool(typeof(TablePreload));
		foreach (KeyValuePair<int, TableBase> kv in dict)
		{
			TablePreload data = kv.Value as TablePreload;
			if (data.nType != (int)PreloadKeyType.Scene)
			{
				continue;
			}

			// Matches an exact key or a prefix, so a row keyed "Battle" also matches the key
			// "Battle_01".
			if (data.nKeyID == key || key.StartsWith(data.nKeyID))
			{
				// Loaded with None so the list file itself is not cached.
				onPreloadFileFinish(loadAssetSync(data.path, ResideType.None), items);
			}
		}

		// Battle scenes also preload the lists of every hero and every monster model in the
		// current unit data.
		if (key.StartsWith("Battle"))
		{
			var heros = DataManager.Instance.mUnit.heroes;
			for (int i = 0, c = heros.Count; i < c; i++)
			{
				FBData.HeroInfo hero = heros[i];
				preloadHero(hero.heroId.ToString(), items);
			}

			var monsters = DataManager.Instance.mUnit.monsters;
			for (int i = 0, c = monsters.Count; i < c; i++)
			{
				CopyMonsterGroup group = monsters[i];
				// Each group holds several monsters, and each monster's model id is looked up as
				// its own key.
				for (int j = 0, k = group.MonsterListLength; j < k; j++)
				{
					CopyMonsterInfo info = group.GetMonsterList(j);
					preloadMonster(info.copy_monModelId.ToString(), items);
				}
			}
		}
	}

	/// <summary>
	///预加载英雄相关资源
    /// </summary>
	private void preloadHero(string key, List<AssetItem> items)
	{
		Dictionary<int, TableBase> dict = TableManager.GetInstance().GetDataPool(typeof(TablePreload));
		foreach (KeyValuePair<int, TableBase> kv in dict)
		{
			TablePreload data = kv.Value as TablePreload;
			if (data.nType != (int)PreloadKeyType.Hero)
			{
				continue;
			}

			if (data.nKeyID == key)
			{
				onPreloadFileFinish(loadAssetSync(data.path, ResideType.None), items);
			}
		}
	}

	/// <summary>
	///预加载怪物相关资源
    /// </summary>
	private void preloadMonster(string key, List<AssetItem> items)
	{
		Dictionary<int, TableBase> dict = TableManager.GetInstance().GetDataPool(typeof(TablePreload));

		foreach (KeyValuePair<int, TableBase> kv in dict)
		{
			TablePreload data = kv.Value as TablePreload;
			if (data.nType != (int)PreloadKeyType.Monster)
			{
				continue;
			}

			if (data.nKeyID == key)
			{
				onPreloadFileFinish(loadAssetSync(data.path, ResideType.None), items);
			}
		}
	}

	/// <summary>
	///解析预加载列表文件
    /// </summary>
	private void onPreloadFileFinish(Object obj, List<AssetItem> items)
	{
		TextAsset file = obj as TextAsset;
		// Each nonempty line is "path reside", e.g. "UI/Icon 2" gives key UI/Icon with reside
		// InTime. A line without exactly two space-separated tokens, or whose path starts with
		// '-', is logged and skipped. A non-numeric second token makes int.Parse throw, which
		// stops the remaining lines.
		string[] strs = file.text.Split(new char[] { '\n' }, System.StringSplitOptions.RemoveEmptyEntries);
		for (int i = 0, c = strs.Length; i < c; i++)
		{
			string[] s = strs[i].Split(new char[] { ' ' }, System.StringSplitOptions.RemoveEmptyEntries);
			if (s.Length != 2 || s[0][0] == '-')
			{
				LogManager.GetInstance().LogError("preload res error file=" + obj.name, LogManager.ModuleFilter.RES);
				continue;
			}

			items.Add(new AssetItem(s[0], (ResideType)int.Parse(s[1])));
		}
	}

	/// <summary>
	  ///同步加载公共资源
	  ///</summary>
	public void loadCommonRes(OnLoadCommonFinish callback)
	{
		// Unload(false) closes the previous bundles but keeps objects already loaded from them.
		for (int i = 0, c = mCommonBundles.Count; i < c; i++)
		{
			mCommonBundles[i].Unload(false);
		}

		mCommonBundles.Clear();

		List<string> keys = new List<string>();
		string path = savePath + "Common";
		if (Directory.Exists(path))
		{
			DirectoryInfo dir = new DirectoryInfo(path);
			FileInfo[] files = dir.GetFiles("*.data");
			for (int i = 0; i < files.Length; i++)
			{
				keys.Add(string.Format("Common/{0}", System.IO.Path.GetFileNameWithoutExtension(files[i].Name)));
			}
		}

		// The coroutine opens the bundles synchronously and calls the callback before its only
		// yield, so all of this happens inside this call.
		GRoot.Instance.StartCoroutine(loadAsync(keys.ToArray(), callback));
	}

	/// <summary>
	  ///同步加载lua表
    /// </summary>
	public void loadTable()
	{
		string path = savePath + "Table/tables.data";
		if (!File.Exists(path))
		{
			return;
		}

		// An unverified or missing tables file leaves the table cache unchanged.
		XmlPatch patch_ = new XmlPatch(savePath);
		if (!patch_.verifyFile(path))
		{
			return;
		}

		// The tables bundle is decrypted before it is opened.
		AssetBundle bundle = createAssetBundleFromFile(path, true);
		Object[] objs = bundle.LoadAll();
		for (int i = 0, c = objs.Length; i < c; i++)
		{
			string path_ = "Table/" + objs[i].name;
			int index = objs[i].name.IndexOf("Region");
			if (index != -1)
			{
				// Names containing "Region" go in a subfolder named from "Region" up to the last
				// five characters. For example, "HeroRegionAsia12345" (length 19, index 4,
				// substring length 10) becomes Table/RegionAsia/HeroRegionAsia12345.
				path_ = "Table/" + objs[i].name.Substring(index, objs[i].name.Length - index - 5) + "/" + objs[i].name;
			}

			// InGame entries are never swept. clearCach without force keeps them too because of
			// the Table/ prefix.
			addToCach(path_, objs[i], ResideType.InGame);
		}

		// Unload(false) keeps the loaded tables alive in the cache.
		bundle.Unload(false);
	}

	/// <summary>
	  ///异步加载预设
	  ///</summary>
	public void load(string key, OnLoadFinish callback, object param1 = null, object param2 = null, object param3 = null, ResideType reside = ResideType.None)
	{
		// On a cache hit the caller gets a fresh clone, never the cached prefab. The lookup also
		// refreshes the entry's time and may change its reside.
		Object obj = getFromCach(key, reside);
		if (obj != null)
		{
			GameObject go = Object.Instantiate(obj) as GameObject;
			if (callback != null)
			{
				callback(go, param1, param2, param3);
			}

			return;
		}

		GRoot.Instance.StartCoroutine(loadAsync(key, callback, param1, param2, param3, reside));
	}

	/// <summary>
	  ///异步加载资源
	  ///</summary>
	public void loadAsset(string path, OnLoadAssetFinish callback, object param1 = null, object param2 = null, object param3 = null, ResideType reside = ResideType.None)
	{
		// Returns the cached object itself, not a copy.
		Object obj = getFromCach(path, reside);
		if (obj != null)
		{
			if (callback != null)
			{
				callback(obj, param1, param2, param3);
			}

			return;
		}

		GRoot.Instance.StartCoroutine(loadAsync(path, callback, param1, param2, param3, reside));
	}

	/// <summary>
	  ///异步加载T型资源
	  ///</summary>
	public void loadAssetT<T>(string path, OnLoadAssetFinish callback, object param1 = null, object param2 = null, object param3 = null, ResideType reside = ResideType.None) where T : Object
	{
		// A cached object of another type becomes null through the cast, which falls through to a
		// fresh typed load.
		T obj = getFromCach(path, reside) as T;
		if (obj != null)
		{
			if (callback != null)
			{
				callback(obj, param1, param2, param3);
			}

			return;
		}

		GRoot.Instance.StartCoroutine(loadAsyncT<T>(path, callback, param1, param2, param3, reside));
	}

	/// <summary>
	 ///异步加载资源
    /// </summary>
	private void loadAsset(List<AssetItem> items, OnLoadAssetsFinish callback, int count = 1)
	{
		// Splits items into count slices of ceiling size. For 10 items and count 3, size is 4 and
		// the slices start at 0, 4 and 8; the coroutine clamps the last slice to 10.
		int size = (items.Count + count - 1) / count;
		for (int i = 0; i < count; i++)
		{
			GRoot.Instance.StartCoroutine(loadAsync(items, callback, i * size, size));
		}
	}
	#endregion
	#region co
	/// <summary>
	///异步加载预设
    /// </summary>
	private IEnumerator loadAsync(string key, OnLoadFinish callback, object param1, object param2, object param3, ResideType reside)
	{
		// Loading starts only at the end of the current frame, so the callback is never called
		// from inside load.
		yield return new WaitForEndOfFrame();

		LoadReq req = getLoadReq(key);
		// A count above 1 means an earlier coroutine is already loading this key; this one polls
		// each frame and reuses that coroutine's res.
		if (req.count > 1)
		{
			while (!req.isFinish)
			{
				yield return null;
			}
		}
		else
		{
			string path = savePath + key + ".data";
			if (File.Exists(path))
			{
				AssetBundle bundle = null;
				byte[] data = File.ReadAllBytes(path);
				AssetBundleCreateRequest req2 = AssetBundle.CreateFromMemory(data);
				yield return req2;
				bundle = req2.assetBundle;
				// Only the main asset is kept. Unload(false) closes the bundle but keeps that
				// object alive.
				req.res = bundle.mainAsset;
				req.isFinish = true;
				bundle.Unload(false);
			}
			else
			{
				ResourceRequest req2 = Resources.LoadAsync(key);
				yield return req2;
				req.res = req2.asset;
				req.isFinish = true;
			}
		}

		// Reached when neither a bundle nor Resources produced an object. The callback still runs
		// with null so callers can finish their own flow.
		if (null == req.res)
		{
			if (callback != null)
			{
				callback(null, param1, param2, param3);
			}

			LogManager.GetInstance().LogError("Resources.Load failed path=" + key, LogManager.ModuleFilter.RES);
		}
		else
		{
			GameObject go = Object.Instantiate(req.res) as GameObject;
			if (callback != null)
			{
				callback(go, param1, param2, param3);
			}

			// Every sharer of a request adds the same object, so the last one to finish sets the
			// entry's reside and time.
			addToCach(key, req.res, reside);
		}

		// Each sharer releases once; the last release removes the request so a later load starts
		// afresh.
		req.release();
	}

	/// <summary>
	///异步加载asset
    /// </summary>
	private IEnumerator loadAsync(string key, OnLoadAssetFinish callback, object param1, object param2, object param3, ResideType reside)
	{
		yield return new WaitForEndOfFrame();

		LoadReq req = getLoadReq(key);
		if (req.count > 1)
		{
			while (!req.isFinish)
			{
				yield return null;
			}
		}
		else
		{
			string path = savePath + key + ".data";
			if (File.Exists(path))
			{
				AssetBundle bundle = null;
				byte[] data = File.ReadAllBytes(path);
				AssetBundleCreateRequest req2 = AssetBundle.CreateFromMemory(data);
				yield return req2;
				bundle = req2.assetBundle;
				req.res = bundle.mainAsset;
				req.isFinish = true;
				bundle.Unload(false);
			}
			else
			{
				ResourceRequest req2 = Resources.LoadAsync(key);
				yield return req2;
				req.res = req2.asset;
				req.isFinish = true;
			}
		}

		if (null == req.res)
		{
			if (callback != null)
			{
				callback(null, param1, param2, param3);
			}

			LogManager.GetInstance().LogError("Resources.Load failed path=" + key, LogManager.ModuleFilter.RES);
		}
		else
		{
			if (callback != null)
			{
				callback(req.res, param1, param2, param3);
			}

			addToCach(key, req.res, reside);
		}

		req.release();
	}

	/// <summary>
	  ///异步加载T型
    /// </summary>
	private IEnumerator loadAsyncT<T>(string path, OnLoadAssetFinish onLoadFinish, object param1, object param2, object param3, ResideType reside) where T : Object
	{
		yield return new WaitForEndOfFrame();

		LoadReq req = getLoadReq(path);
		if (req.count > 1)
		{
			while (!req.isFinish)
			{
				yield return null;
			}
		}
		else
		{
			string fp = savePath + path + ".data";
			if (File.Exists(fp))
			{
				AssetBundle bundle = null;
				byte[] data = File.ReadAllBytes(fp);
				AssetBundleCreateRequest req2 = AssetBundle.CreateFromMemory(data);
				yield return req2;

				bundle = req2.assetBundle;
				// Loads the main asset's name as type T, so a bundle whose main asset has another
				// type yields null here.
				AssetBundleRequest req3 = bundle.LoadAsync(bundle.mainAsset.name, typeof(T));
				while (!req3.isDone)
				{
					yield return req3;
				}

				req.res = req3.asset;
				req.isFinish = true;
				bundle.Unload(false);
			}
			else
			{
				ResourceRequest req2 = Resources.LoadAsync(path, typeof(T));
				yield return req2;
				req.res = req2.asset;
				req.isFinish = true;
			}
		}

		if (null == req.res)
		{
			if (onLoadFinish != null)
			{
				onLoadFinish(null, param1, param2, param3);
			}

			LogManager.GetInstance().LogError("Resources.Load failed path=" + path, LogManager.ModuleFilter.RES);
		}
		else
		{
			if (onLoadFinish != null)
			{
				onLoadFinish(req.res, param1, param2, param3);
			}

			addToCach(path, req.res, reside);
		}

		req.release();
	}

	/// <summary>
	  /// 同步加载公共资源
    /// </summary>
	private IEnumerator loadAsync(string[] keys, OnLoadCommonFinish callback, object param1 = null, object param2 = null, object param3 = null, ResideType reside = ResideType.None)
	{
		for (int i = 0; i < keys.Length; i++)
		{
			// Opened synchronously despite running as a coroutine.
			AssetBundle bundle = AssetBundle.CreateFromFile(savePath + keys[i] + ".data");
			if (keys[i].StartsWith("Common/shader"))
			{
				// Shader bundles have every object loaded up front; other common bundles are only
				// kept open.
				bundle.LoadAll();
			}

			mCommonBundles.Add(bundle);
		}

		if (callback != null)
		{
			callback();
		}

		yield return new WaitForEndOfFrame();
	}

	/// <summary>
	  ///异步加载扩展资源
    /// </summary>
	private IEnumerator loadAsync(List<AssetItem> keys, OnLoadAssetsFinish callback, int from, int count)
	{
		// Clamps the slice end to the list size so the last slice may be shorter.
		int end = count + from > keys.Count ? keys.Count : count + from;
		for (int i = from; i < end; i++)
		{
			AssetItem key = keys[i];
			Object obj = getFromCach(key.key, key.reside);
			if (obj != null)
			{
				if (callback != null)
				{
					// The index passed back is the position in the full item list, not within this
					// slice.
					callback(obj, i);
				}

				continue;
			}

			string path = savePath + key.key + ".data";
			if (File.Exists(path))
			{
				// Uses a file URL through WWW instead of LoadReq, so concurrent slices loading the
				// same key each read it.
				WWW www = new WWW("file:///" + path);
				while (!www.isDone)
				{
					yield return www;
				}

				AssetBundle bundle = www.assetBundle;
				obj = bundle.mainAsset;
				bundle.Unload(false);
			}
			else
			{
				obj = Resources.Load(key.key);
			}

			// Waits to the end of the frame after each fresh load, spreading a long list over
			// frames.
			yield return new WaitForEndOfFrame();
			if (null == obj)
			{
				if (callback != null)
				{
					callback(null, i);
				}

				LogManager.GetInstance().LogError("Resources.Load failed path=" + key.key, LogManager.ModuleFilter.RES);
			}
			else
			{
				if (callback != null)
				{
					callback(obj, i);
				}

				addToCach(key.key, obj, key.reside);
			}
		}
	}
	#endregion

	#region sync-method
	/// <summary>
	///同步加载预设
    /// </summary>
	public GameObject loadSync(string key, ResideType reside = ResideType.None)
	{
		Object o = getFromCach(key, reside);
		if (o != null)
		{
			// Clones the cached prefab; the original stays in the cache.
			return Object.Instantiate(o) as GameObject;
		}

		GameObject go = null;
		Object obj = null;
		AssetBundle bundle = null;
		string path = savePath + key + ".data";
		if (File.Exists(path))
		{
			bundle = createAssetBundleFromFile(path);
			if (null == bundle)
			{
				// A read or decrypt failure returns null without the load-failed log.
				return null;
			}

			obj = bundle.mainAsset;
		}
		else
		{
			obj = Resources.Load(key);
		}

		if (null == obj)
		{
			LogManager.GetInstance().LogError("Resources.Load failed path=" + key, LogManager.ModuleFilter.RES);
		}
		else
		{
			go = Object.Instantiate(obj) as GameObject;
			// The original prefab is cached, not the returned clone.
			addToCach(key, obj, reside);
		}

		if (null != bundle)
		{
			// Unload(false) comes after Instantiate so the clone and cached object stay valid.
			bundle.Unload(false);
		}

		return go;
	}

	/// <summary>
	 ///同步加载资源
    /// </summary>
	public Object loadAssetSync(string path, ResideType reside = ResideType.None)
	{
		Object obj = getFromCach(path, reside);
		if (null != obj)
		{
			return obj;
		}

		AssetBundle bundle = null;
		string fp = savePath + path + ".data";
		if (File.Exists(fp))
		{
			bundle = createAssetBundleFromFile(fp);
			if (null == bundle)
			{
				return null;
			}

			obj = bundle.mainAsset;
			bundle.Unload(false);
		}
		else
		{
			obj = Resources.Load(path);
		}

		if (null == obj)
		{
			LogManager.GetInstance().LogError("Resources.Load failed path=" + path, LogManager.ModuleFilter.RES);
		}
		else
		{
			addToCach(path, obj, reside);
		}

		return obj;
	}

	/// <summary>
	 ///同步加载T型资源
    /// </summary>
	public T loadAssetSync<T>(string path, ResideType reside = ResideType.None) where T : Object
	{
		T obj = getFromCach(path, reside) as T;
		if (null != obj)
		{
			return obj;
		}

		string fp = savePath + path + ".data";
		if (File.Exists(fp))
		{
			AssetBundle bundle = createAssetBundleFromFile(fp);
			if (null == bundle)
			{
				return null;
			}

			// Loads by the main asset's name with type T, so a main asset of another type gives
			// null and is logged.
			obj = bundle.Load(bundle.mainAsset.name, typeof(T)) as T;
			bundle.Unload(false);
		}
		else
		{
			obj = Resources.Load(path, typeof(T)) as T;
		}

		if (null == obj)
		{
			LogManager.GetInstance().LogError("Resources.Load failed path=" + path, LogManager.ModuleFilter.RES);
		}
		else
		{
			addToCach(path, obj, reside);
		}

		return obj;
	}
	#endregion

	#region private-method
	/// <summary>
	 ///清空指定key的资源
    /// </summary>
	public void forceClearAsset(string key)
	{
		lock (mLock)
		{
			CachItem item = null;
			if (mCach.TryGetValue(key, out item))
			{
				// Unloads regardless of reside or reference count.
				Resources.UnloadAsset(item.obj);
				item.obj = null;
				mCach.Remove(key);
			}
		}
	}

	/// <summary>
	 ///递减引用，为0时尝试清理
    /// </summary>
	public void decAssetRef(string key)
	{
		lock (mLock)
		{
			CachItem item = null;
			if (mCach.TryGetValue(key, out item))
			{
				// Only Ref entries are counted; other entries are left to the sweep.
				if (item.reside != ResideType.Ref)
				{
					return;
				}

				// count starts at 1 in addToCach and rises once per non-None cache hit. For
				// example, an add and then two hits give 3, and the third decAssetRef removes the
				// entry.
				if (--item.count > 0)
				{
					return;
				}

				// GameObjects are only dropped from the cache, not unloaded.
				if (!(item.obj is GameObject))
				{
					Resources.UnloadAsset(item.obj);
				}
				item.obj = null;
				mCach.Remove(key);
			}
		}
	}

	/// <summary>
	///强制清理部分资源
    /// </summary>
	public void forceClearAsset()
	{
		lock (mLock)
		{
			foreach (KeyValuePair<string, CachItem> pair in mCach)
			{
				if (pair.Value.reside == ResideType.InView)
				{
					pair.Value.reside = ResideType.None;
				}
			}
		}

		// The sweep runs on the next 0.1s tick instead of waiting up to 30 seconds, and then also
		// unloads unused assets.
		mCommonCleaning = true;
	}

	/// <summary>
	  ///清理缓存
	  ///</summary>
	private void clearCach(bool force)
	{
		lock (mLock)
		{
			if (force)
			{
				// A forced clear drops every entry, tables included.
				IDictionaryEnumerator iter = mCach.GetEnumerator();
				while (iter.MoveNext())
				{
					((CachItem)iter.Value).obj = null;
				}

				mCach.Clear();
			}
			else
			{
				// Without force, table entries survive a cache clear. They are put back under
				// their old key.
				List<CachItem> luaObjs = new List<CachItem>();
				List<string> luaKeys = new List<string>();
				IDictionaryEnumerator iter = mCach.GetEnumerator();
				while (iter.MoveNext())
				{
					string key = iter.Key as string;
					CachItem l = iter.Value as CachItem;
					if (key.StartsWith("Table/"))
					{
						luaObjs.Add(l);
						luaKeys.Add(key);
					}
					else
					{
						l.obj = null;
					}
				}

				mCach.Clear();
				for (int i = 0; i < luaObjs.Count; i++)
				{
					mCach.Add(luaKeys[i], luaObjs[i]);
				}
			}
		}
	}

	/// <summary>
	  ///添加到缓存
	  ///</summary>
	private void addToCach(string key, Object obj, ResideType reside)
	{
		// None is never cached, so a None load is served fresh each time.
		if (reside == ResideType.None)
		{
			return;
		}

		lock (mLock)
		{
			// Replaces any existing entry, which also resets a Ref count to 1.
			mCach[key] = new CachItem(Time.realtimeSinceStartup, obj, reside);
		}
	}

	/// <summary>
	  ///从缓存读取
	  ///</summary>
	private Object getFromCach(string key, ResideType reside)
	{
		CachItem item = null;
		lock (mLock)
		{
			if (mCach.ContainsKey(key))
			{
				if ((item = mCach[key]) != null)
				{
					// A None lookup only refreshes the time. Any other lookup adds a reference to
					// a Ref entry, or otherwise replaces the entry's reside, so an InGame entry
					// can be demoted.
					if (reside != ResideType.None)
					{
						if (item.reside == ResideType.Ref)
						{
							item.count++;
						}
						else
						{
							item.reside = reside;
						}
					}

					// The sweep measures InTime age from the last access, so each hit restarts the
					// 60 second timer.
					item.time = Time.realtimeSinceStartup;
				}
			}
		}

		return null != item ? item.obj : null;
	}

	/// <summary>
	 ///获取资源加载请求
	 ///</summary>
	private LoadReq getLoadReq(string key)
	{
		LoadReq req = null;
		bool exists = mLoadRequests.TryGetValue(key, out req);
		// The first caller gets count 1 and performs the load; later callers get a higher count
		// and wait.
		if (exists)
		{
			++req.count;
			return req;
		}

		mLoadRequests[key] = req = new LoadReq(key);
		return req;
	}

	/// <summary>
	 ///清理缓存协程
    /// </summary>
	private IEnumerator clearAsset()
	{
		WaitForSeconds wait = new WaitForSeconds(0.1f);
		ArrayList list = new ArrayList();
		uint count = 0;

		while (mClear)
		{
			yield return wait;

			// Runs every 300 ticks of 0.1s, about 30 seconds, or at once when a cleaning is
			// forced.
			if ((count += 1) >= 300 || mCommonCleaning)
			{
				System.GC.Collect();
				count = 0;
				list.Clear();
				lock (mLock)
				{
					IDictionaryEnumerator iter = mCach.GetEnumerator();
					while (iter.MoveNext())
					{
						string name = iter.Key as string;
						CachItem luaObj = iter.Value as CachItem;
						// Since && binds tighter than ||, this reads (InTime and idle over 60s) or
						// None.
						if (luaObj.reside == ResideType.InTime && Time.realtimeSinceStartup - luaObj.time > 60 || luaObj.reside == ResideType.None)
						{
							luaObj.obj = null;
							list.Add(name);
						}
					}

					// Removal happens after enumeration because a Dictionary can't be changed
					// while it is being enumerated.
					for (int i = 0, c = list.Count; i < c; i++)
					{
						mCach.Remove(list[i] as string);
					}
				}

				mCachRelease += list.Count;
				if (mCommonCleaning)
				{
					// Resources.UnloadUnusedAssets runs only on forced sweeps.
					yield return Resources.UnloadUnusedAssets();
					mCachRelease = 0;
				}

				mCommonCleaning = false;
			}
		}
	}

	/// <summary>
	///加密文件
    /// </summary>
	public static void Encrypt(string path, int count = EncryptRangeLen, int offset = 0)
	{
		byte[] data = File.ReadAllBytes(path);
		if (data == null)
		{
			throw (new System.Exception("encrypt file failed"));
		}

		// Clamps count to the file length; 0 also means the whole file.
		if (count == 0 || count > data.Length)
		{
			count = data.Length;
		}

		Cipher.NativeEncrypt(data, count, false);
		// The file is overwritten in place with the encrypted bytes.
		File.WriteAllBytes(path, data);
	}

	/// <summary>
	///解密文件
    /// </summary>
	public static byte[] Decrypt(string path, int count = EncryptRangeLen, int offset = 0)
	{
		byte[] data = File.ReadAllBytes(path);
		if (data == null)
		{
			throw (new System.Exception("decrypt file failed"));
		}

		if (count == 0 || count > data.Length)
		{
			count = data.Length;
		}

		// Decrypts only the returned buffer; the file on disk is left encrypted.
		Cipher.NativeDecrypt(data, count, false);
		return data;
	}

	/// <summary>
	/// 创建资源包
	/// </summary> 
	private AssetBundle createAssetBundleFromFile(string path, bool encrypt = false)
	{
		byte[] data = null;
		// Read and decrypt errors are logged and turn into null; bundle creation below is outside
		// the try.
		try
		{
			data = encrypt ? Decrypt(path) : File.ReadAllBytes(path);
		}
		catch (System.Exception e)
		{
			LogManager.GetInstance().LogException("createAssetBundleFromFile failed path=" + path, e, LogManager.ModuleFilter.RES);
			return null;
		}

		return AssetBundle.CreateFromMemoryImmediate(data);
	}
	#endregion

	#region CachItem
	/// <summary>
	/// One cached object with its lifetime data; count matters only for Ref and time is the
	/// realtimeSinceStartup of the add or last hit.
	/// </summary>
	private class CachItem
	{
		public int count;
		public float time;
		public Object obj;
		public ResideType reside;
		public CachItem(float t, Object o, ResideType r)
		{
			time = t;
			obj = o;
			reside = r;
			count = 1;
		}
	}
	#endregion
	#region LoadReq
	/// <summary>
	///资源加载请求
    /// </summary>
	private class LoadReq
	{
		public string key;
		public bool isFinish;
		public Object res;
		public int count;

		public LoadReq(string k)
		{
			count = 1;
			key = k;
		}

		public void release()
		{
			--count;
			if (count > 0)
			{
				return;
			}

			res = null;
			// Removes itself from the singleton's map once the last sharer releases.
			ResManager.Instance.mLoadRequests.Remove(key);
		}
	}
	#endregion
	#region AssetItem
	/// <summary>
	/// One parsed line of a preload list: the asset key and the reside it is cached with.
	/// </summary>
	private class AssetItem
	{
		public string key;
		public ResideType reside;
		public AssetItem(string k, ResideType r)
		{
			key = k;
			reside = r;
		}
	}
	#endregion
	#region delegate
	/// <summary>
	/// 异步加载回调
    /// </summary>
	public delegate void OnLoadFinish(GameObject obj, object p1 = null, object p2 = null, object p3 = null);

	/// <summary>
    /// 异步加载回调
    /// </summary>
	public delegate void OnLoadAssetFinish(Object obj, object p1 = null, object p2 = null, object p3 = null);

	/// <summary>
	  /// 异步多个加载回调
	  /// </summary>
	public delegate void OnLoadAssetsFinish(Object obj, int p1, object p2 = null, object p3 = null, object p4 = null);

	/// <summary>
	 // 加载公共资源回调
    /// </summary>
	public delegate void OnLoadCommonFinish();
	#endregion
}
