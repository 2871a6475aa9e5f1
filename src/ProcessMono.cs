/*
 * Runs keyed per-frame tasks as ProcessMono components on one shared GameObject that survives
 * scene loads. StartProcess adds a component holding the task function and optional start and stop
 * callbacks; Unity then calls Start, which runs the start callback, and Update, which calls the
 * function once per frame unless a frame or time wait is pending. The task ends when it returns
 * false, when StopProcess sets the stop flag, when its Unity-object target is destroyed, or when
 * it throws; each of these destroys the component, and OnDestroy runs the stop callback.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class ProcessMono : MonoBehaviour {
	public delegate bool OnProcess(ProcessMono self);
	public delegate void OnProcessEvent(ProcessMono self);

	/// <summary>
	/// Created lazily by the first StartProcess and shared by every process.
	/// </summary>
	private static GameObject instance;
	string m_strProcessName;
	OnProcess m_funcOnProcess;
	bool m_bObjProcessor;
	OnProcessEvent m_funcOnProcessStart;
	OnProcessEvent m_funcOnProcessEnd;
	bool m_bStop;
	int m_nCacheFrame;
	float m_fCacheTime;
	float m_fTimeStep;
	int m_nCount;
	bool m_bCustomProcess;
	string m_strCustomProcess;
	object m_objCacheData;
	
	public static ProcessMono StartProcess(string strKey, OnProcess func, OnProcessEvent init = null, OnProcessEvent onStop = null)
	{
		if(func == null) return null;
		if( instance == null )
		{
			instance	= new GameObject("Process");
			GameObject.DontDestroyOnLoad(instance);
		}
		// Keys are not checked, so several live components can share one key.
		ProcessMono mono	= instance.AddComponent<ProcessMono>();
		mono.m_strProcessName		= strKey;
		mono.m_funcOnProcess		= func;
		// Remembers whether the function belongs to a Unity object, so Update can end the task
		// once that object is destroyed.
		mono.m_bObjProcessor		= func.Target as UnityEngine.Object;
		mono.m_funcOnProcessStart	= init;
		mono.m_funcOnProcessEnd		= onStop;
		return mono;
	}

	public static ProcessMono FindProcess(string strKey)
	{
		if( instance == null )return null;
		ProcessMono[] monoes = instance.GetComponents<ProcessMono>();
		for(int i = 0; i < monoes.Length; ++i)
		{
			if( monoes[i].m_strProcessName == strKey)
			{
				// Only the first component with the key is looked at; if it is already stopped the
				// result is null even when a later one matches.
				return monoes[i].m_bStop ? null : monoes[i];
			}
		}
		return null;
	}

	public static List<ProcessMono> FindProcess(Filter <string> filter)
	{
		List<ProcessMono> list = new List<ProcessMono> ();
		if( instance == null )
			return list;
		ProcessMono[] monoes = instance.GetComponents<ProcessMono> ();
		for (int i = 0; i < monoes.Length; ++i) 
		{
			if(monoes[i].m_bStop)
				continue;
			// A null filter returns every process that is not stopped.
			if(filter == null || filter.FilterTarget(monoes[i].m_strProcessName))
				list.Add(monoes[i]);
		}
		return list;
	}

	public static void StopProcess(string strKey)
	{
		ProcessMono mono	= FindProcess(strKey);
		if( mono )mono.StopProcess();
	}

	public static bool isProcessing { 
		get{ 
			// Counts any component still attached, including stopped ones whose Destroy has not
			// yet taken effect.
			return instance && instance.GetComponent<ProcessMono>();
		}
	}

	public string key{
		get{ return m_strProcessName;}
	}

	public OnProcess func
	{
		get{ return m_funcOnProcess;}
	}

	public OnProcessEvent onBegin
	{
		get{ return m_funcOnProcessStart; }
	}

	public OnProcessEvent onInterrupt
	{
		get{ return m_funcOnProcessEnd; }
	}

	public float timeStep
	{
		get{ return m_fTimeStep;}
		set{ m_fTimeStep = value; }
	}

	public int currentRound
	{
		get{ return m_nCount;}
		set{ m_nCount = value;}
	}

	public bool customProcess {
		get{ return m_bCustomProcess; }
		set{ m_bCustomProcess = value; }
	}
	
	public string currentCustomProcess{
		get{ return m_strCustomProcess; }
		set{ m_strCustomProcess = value; }
	}
	
	public object ProcArg { get { return cacheData; } set { cacheData = value; } }
	public object attachment { get { return cacheData; } set { cacheData = value; } }
	// Steps that a process's own function marks: its real work begun, its work ended.
	public bool begining;
	public bool isEnd;

	public object cacheData {
		get{ return m_objCacheData; } 
		set{ m_objCacheData = value; }
	}
	
	void Start()
	{
		// Start runs before the component's first Update, so this callback runs before the first
		// call of the function.
		if( onBegin != null ) onBegin(this);
	}

	public void YieldFrames(int frame)
	{
		// Skips that many Updates; frames are used up before any seconds wait.
		m_nCacheFrame	= frame;
	}

	public void YieldSeconds(float seconds)
	{
		m_fCacheTime	= seconds;
	}

	void Update()
	{
		// While frames are pending no time is subtracted: YieldFrames(2) skips two Updates and the
		// third may call the function.
		if( m_nCacheFrame > 0 ) 
		{
			--m_nCacheFrame;
			return;
		}
		if( m_fCacheTime > 0 ) 
		{
			m_fCacheTime	-= Time.deltaTime;
			return;
		}
		try
		{
			// Because && binds tighter than ||, the function is called only when the task is not
			// stopped and its target, if a Unity object, still exists.
			if( m_bStop || (m_bObjProcessor && func.Target as UnityEngine.Object == null || !func(this)) )
			{
	            m_bStop			= false;
	            Destroy(this);
	            return;
	        }
		} 
		catch (Exception e) {
			LogManager.GetInstance ().LogException (e.Message, e);
			// A throwing function ends its process after the exception is logged.
			Destroy (this);
		}
    }

	void OnDestroy()
	{
		try
		{
			// Runs on every ending, normal finish included, not only on StopProcess.
			if(onInterrupt != null)onInterrupt(this);
		}
		catch (Exception e) {
			LogManager.GetInstance ().LogException (e.Message, e);
		}
	}

	public void StopProcess()
	{
		// Only flags the task; it ends on the next Update that is not waiting out a yield.
		m_bStop			= true;
	}

}
