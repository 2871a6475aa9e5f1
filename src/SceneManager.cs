/*
 * Switches game scenes through an intermediate loading scene, using a singleton that is created on
 * first use. loadScene marks the game as loading and starts a resource preload whose per-asset
 * callback counts down preload_count. It then opens a loading window and loads "Loading" or
 * "Loading2", leaving the requested scene in target. When onLevelWasLoaded is called, it takes
 * target and runs the LoadLevel coroutine. That coroutine reports progress through the shared
 * callback, waits for the preload, warms several data tables and loads the real scene
 * asynchronously. A loadScene call made while already loading only replaces target, which
 * LoadLevel reads just before the asynchronous load.
 */
using UnityEngine;
using System.Collections;
using System;
using ElviTix.TableUtility;

public class SceneManager{

	/// <summary>
	/// Receives load progress: LoadLevel reports values from 0 up to cursor while preloading, small
	/// steps above that during table warm-up, and finally 1.0.
	/// </summary>
	public delegate void OnLoadProgress(float p);

	private static SceneManager instance_;

	/// <summary>
	/// Name of the scene waiting to be loaded; loadScene sets it, and onLevelWasLoaded and
	/// LoadLevel each consume and clear it.
	/// </summary>
	private string target = null;
	public string nextSceneName { get { return target; } set { target = value; } }

	private string current_scene;

	private bool hold_loading;

	/// <summary>
	/// Preload requests still outstanding; set from ResManager.preload's return value and
	/// decremented once per onPreloadFinish call.
	/// </summary>
	private int preload_count;

	/// <summary>
	/// Share of the progress bar given to preloading, picked at random between 0.3 and 0.5, then
	/// raised by 0.01 for each warmed table.
	/// </summary>
	public float cursor;

	/// <summary>
	/// Public so other code can reach the pending scene load; it is null again once LoadLevel
	/// finishes.
	/// </summary>
	public AsyncOperation loading_ao;


	/// <summary>
	/// One callback shared by LoadProgress, OnLoadProgressUpdateEvent and onLoadProgress; loadScene
	/// overwrites it with its argument, even when that is null.
	/// </summary>
	private OnLoadProgress onLoadProcess;

	public bool HoldLoading{
		set{ hold_loading = value;}
	}

	public string CurrentScene{
		set{ current_scene = value;}
		get{ return current_scene;}
	}

	public void init(){}

	public void deinit(){}

	public void update(){}

	/// <summary>
	/// Created on first access; the five static aliases below all return this same object.
	/// </summary>
	public static SceneManager Instance{
		get{ 
			if( instance_ == null ){
				instance_ = new SceneManager();
			}
			return instance_;
		}
	}
    public static SceneManager instance { get { return Instance; } }
    public static SceneManager sceneManager { get { return Instance; } }
    public static SceneManager ref_instance { get { return Instance; } }
    public static SceneManager GetInstance() { return Instance; }
    public static SceneManager getInstance() { return Instance; }

	public OnLoadProgress LoadProgress{
		set{ onLoadProcess = value;}
	}
	public OnLoadProgress OnLoadProgressUpdateEvent { get { return onLoadProcess; } set { onLoadProcess = value; } }
	// Holding the switch keeps the loading scene until it is released.
	public bool blockedSwitch { set { hold_loading = value; } }
	// The sitcom to play in the scene being loaded.
	public string sitcomName;
	public OnLoadProgress onLoadProgress{
		get{ return onLoadProcess;}
		set{ onLoadProcess = value;}
	}

	public void loadScene( string s, OnLoadProgress b = null,bool show_loading_top = false ){
		// Already loading: only the destination changes, so the most recent request wins.
		if( GGameLogic.state == GGameLogic.GameState.Loading ){
			target = s;
			return;
		}

		GGameLogic.state = GGameLogic.GameState.Loading;
		GuideSystem.Instance.closeGuide();

		if( GGameLogic.mainMapLevelId != 131073 )
			AudioSystem.Instance.stopBackgroundMusic();

		preload_count = ResManager.Instance.preload(ResManager.PreloadKeyType.Scene,s,onPreloadFinish);

		onLoadProcess = b;

		if( show_loading_top ){


			// An open loading window is reused rather than opened a second time; scene names
			// containing "JingJiChang" get the arena variant.
			if( !hasLoadWindow() ){
				if( s.Contains("JingJiChang") ){
					WindowManager.Instance.showWindow( "ArenaLoadingWindow", true, WindowManager.WindowGroupID.CT );
				} else {
					WindowManager.Instance.showWindow( "LoadingWindow", true, WindowManager.WindowGroupID.CT );
				}
			}

			target = s;

			Application.LoadLevel("Loading");
		} else {
			if( !hasLoadWindow() )
				WindowManager.Instance.showWindow( "LoadingWindow2", true, WindowManager.WindowGroupID.CT );
			target = s;
			Application.LoadLevel("Loading2");
		}

		UIStat.Instance.Clear();

	}
	
	bool hasLoadWindow(){
		Window window = WindowManager.Instance.findWindow("ArenaLoadingWindow");
		if( null != window )
			return true;
		window = WindowManager.Instance.findWindow("LoadingWindow");
		if( null != window )
			return true;
		window = WindowManager.Instance.findWindow("LoadingWindow2");
		if( null != window )
			return true;

		return false;
	}

	void onPreloadFinish( UnityEngine.Object asset , int resourec_id , object param1 = null  , object param2 = null , object param3 = null  ){
		--preload_count;
	}

	IEnumerator LoadLevel( string next_scene ) {
		
		WaitForEndOfFrame frame = new WaitForEndOfFrame();
		WaitForSeconds delay = new WaitForSeconds(0.1f);

		cursor = UnityEngine.Random.Range( 0.3f , 0.5f );


		//pre load
		if( preload_count > 0 ){
			int current = 0;
			int total = preload_count;
			// Example: with total 4 and cursor 0.4, it first reports 0, and when 3 requests are
			// still left after a 0.1 s wait it reports 0.1. It keeps polling until all 4 have
			// finished and 0.4 is reported.
			while( current <= total ){
				UpdateLoadProgress(cursor * current / total );
				if( current == total ){
					break;
				}
				yield return delay;
				current = total - preload_count;
			}
		}else{
			yield return delay;
		}

		UpdateLoadProgress(cursor);

		AssetBundle _package = null;
		// An optional asset bundle for the scene is loaded from disk, kept through the scene load,
		// and unloaded afterwards with false, which leaves objects already taken from it intact.
		string _levelPath = ResManager.resPath + "Scene/" + next_scene + ".data";
		if(System.IO.File.Exists(_levelPath))
		{
			WWW _www = new WWW("file:///" + _levelPath);
			while(!_www.isDone) 
				yield return _www;
			_package = _www.assetBundle;
		}

		GC.Collect();

		// Loading pauses here while HoldLoading or blockedSwitch is set, after the bundle load and
		// before the table warm-up.
		while(hold_loading){ yield return frame; }

		//TypeTable Init cost much time , move it to tip time
		cursor += 0.01f;
		TableManager.GetInstance().GetDataPool(typeof(SkillBase));
		UpdateLoadProgress(cursor);
		yield return frame;

		cursor += 0.01f;
		TableManager.GetInstance().GetDataPool(typeof(SkillHurt));
		UpdateLoadProgress(cursor);
		yield return frame;

		//TypeTable Init cost much time , move it to tip time
		cursor += 0.01f;
		TableManager.GetInstance().GetDataPool(typeof(Monster));
		UpdateLoadProgress(cursor);
		yield return frame;

		//TypeTable Init cost much time , move it to tip time
		cursor += 0.01f;
		TableManager.GetInstance().GetDataPool(typeof(TableBuff));
		UpdateLoadProgress(cursor);
		yield return frame;

		//TypeTable Init cost much time , move it to tip time
		cursor += 0.01f;
		TableManager.GetInstance().GetDataPool(typeof(TableMaterial));
		UpdateLoadProgress(cursor);
		yield return frame;

		//TypeTable Init cost much time , move it to tip time
		cursor += 0.01f;
		TableManager.GetInstance().GetDataPool(typeof(Skillsound));
		UpdateLoadProgress(cursor);
		yield return frame;

		//TypeTable Init cost much time , move it to tip time
		cursor += 0.01f;
		TableManager.GetInstance().GetDataPool(typeof(TableEquipmentSkill));
		UpdateLoadProgress(cursor);
		yield return frame;

		// A loadScene call made while this coroutine runs replaces the scene that is loaded.
		if( target != null ){
			next_scene = target;
			target = null;
		}

		loading_ao = Application.LoadLevelAsync( next_scene );
		// With activation deferred, Unity does not finish this operation, so the yield below
		// resumes only after other code sets allowSceneActivation to true on loading_ao.
		loading_ao.allowSceneActivation = false;


		yield return loading_ao;


		if( _package != null ){
			_package.Unload(false);
		}

		UpdateLoadProgress(1.0f);

		loading_ao = null;

	}

	/// <summary>
	/// Other code must call this once the loading scene is up; it does nothing when no target is
	/// pending.
	/// </summary>
	public void onLevelWasLoaded() {
		if( target != null ){
		
			string next_scene = target;
			target = null;
			GRoot.Instance.StartCoroutine(LoadLevel(next_scene));
		}
	}

	private void UpdateLoadProgress(float p) {
		if( onLoadProcess != null )
			onLoadProcess(p);
	}	
}
