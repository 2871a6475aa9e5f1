/*
 * Runs the guide steps of a sitcom script. runAction picks a handler by the action string, and
 * each handler reads its JSON param and drives GuideSystem, WindowManager, cameras or scene
 * objects. Most handlers end with runNextAction, so the script moves on at once. show, fade and
 * slideMain instead wait for a window-load, fade or spring callback before they continue. timer
 * continues at once but later jumps to another action by id. Values passed from a handler to its
 * callback sit in the fadeFrom and nextAction fields, and shared objects go through SitcomSystem's
 * parameter store.
 */
using UnityEngine;
using System.Collections.Generic;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using ElviTix.CommonDefine;

public class SitcomGuide : SitcomSystem.Action 
{
    /// <summary>
    /// Fade start value read by show and handed to the guide window in onWindowLoadFinish; it keeps
    /// its earlier value when the param has no fade key.
    /// </summary>
    float fadeFrom;
    public SitcomGuide() : base()
	{
	}

	public override void runAction()
	{
		// A null action returns at once, and a name matching no case below does nothing; in both
		// cases runNextAction is not called from here.
		if (null == action)
		{
			return;
		}
		switch (action)
		{
		    case "config": config(); break;
		    case "show": show(); break;
		    case "highlight": highlight(); break;
		    case "mask": mask(); break;
		    case "center": center(); break;
            case "tip": tip(); break;
		    case "timer": timer(); break;
		    case "fade": fade(); break;
		    case "effect": effect(); break;
            case "particle": particle(); break;
            case "background": background(); break;
		    case "backeffect": backEffect(); break;
		    case "closeguide": closeguide(); break;
		    case "hidemask": hidemask(); break;
		    case "progress": progress(); break;
		    case "set slash": setSlash(); break;
		    case "slide main": slideMain(); break;
		    case "set drag": setDrag(); break;
		}
	}

	void config()
	{
	    // Each key is optional and overwrites its GuideSystem setting only when present, so
	    // settings from an earlier config step persist.
	    JObject parseObj = JsonConvert.DeserializeObject(param) as JObject;
	    if (null != parseObj.Property("showfinger"))
	    {
            GuideSystem.Instance.showFinger = parseObj["showfinger"].ToObject<bool>();
	    }
        if (null != parseObj.Property("showmask"))
        {
            GuideSystem.Instance.m_maketEnable = parseObj["showmask"].ToObject<bool>();
        }
        if (null != parseObj.Property("showframe"))
        {
            GuideSystem.Instance.showFrame = parseObj["showframe"].ToObject<bool>();
        }

        if (null != parseObj.Property("anim"))
        {
            GuideSystem.Instance.anim = parseObj["anim"].ToString();
        }

        runNextAction();
    }

	private void show()
	{
	    // With a null param the window still opens, using whatever fadeFrom already holds.
	    if (null != param)
	    {
            JObject parseObj = JsonConvert.DeserializeObject(param) as JObject;
            if (null != parseObj.Property("fade"))
            {
                fadeFrom = parseObj["fade"].ToObject<float>();
            }
	    }
	    WindowManager.Instance.showWindow(
        "GuideWindow",
        true,
        "CT",
        onWindowLoadFinish);
	}

    private void onWindowLoadFinish(Window win)
    {
        // The fade value is copied onto the loaded window before the script continues, so the next
        // step runs only once the window exists.
        GuideWindow guideWin = win as GuideWindow;
        guideWin.fadeFrom = fadeFrom;
        runNextAction();
    }

	private void mask()
	{
        // The target is chosen in one of three ways: by a key into SitcomSystem's stored params,
        // by a scene path passed to showDetectMask with checktime and action, or by neither, which
        // calls showMask with a null target. mark, checktime and action default to false, 0 and 0.
        JObject parseObj = JsonConvert.DeserializeObject(param) as JObject;
        GameObject target = null;

        bool mark = false;
        if (null != parseObj.Property("mark"))
        {
            mark = parseObj["mark"].ToObject<bool>();
        }

        // 检测
		float checkTime = 0f;
		if (null != parseObj.Property("checktime"))
		{
		    checkTime = parseObj["checktime"].ToObject<float>();
		}

        int action = 0;
		if (null != parseObj.Property("action"))
		{
		    action = parseObj["action"].ToObject<int>();
		}

        //设置tipaction
	    if (null != parseObj.Property("tipaction"))
	    {
            // Stores the tip action under the shared "action" param for later steps to read.
            SitcomSystem.Instance.setParam("action", parseObj["tipaction"].ToString());
	    }
	    
        if (null != parseObj.Property("param")) 
        {
            // This local shadows the param field; it holds the name of a stored param, not the
            // JSON text.
            string param = parseObj["param"].ToString();
            target = SitcomSystem.Instance.getParam(param) as GameObject;
            GuideSystem.Instance.showMask(target, mark);
        } 
        else if (null != parseObj.Property("path"))
        {
            string path = parseObj["path"].ToString();
            GuideSystem.Instance.showDetectMask(path, mark, checkTime, action);
        }
        else
        {
            GuideSystem.Instance.showMask(target, mark);
        }
		runNextAction();
	}

	private void center()
	{
		GameObject target = SitcomSystem.Instance.getParam("target") as GameObject;
		// The paths are built around the camera that renders the target's layer.
		Camera cam = NGUITools.FindCameraForLayer(target.layer);
		// 动态add 路径给动态的 camera
		if (null == iTweenPath.GetPath("yindaotargetpath"))
		{
			GameObject path = new GameObject();
			path.name = "guidePath";
			path.tag = "Sitcom";
			iTweenPath pObj = path.AddComponent<iTweenPath>();
			pObj.pathName = "yindaotargetpath";
			Vector3 tp = target.transform.position;
			// Target path runs from a point 5 units in front of the camera to the target's
			// position.
			Vector3 cp = cam.transform.position+cam.transform.forward*5;
			pObj.nodes [0] = new Vector3 (cp.x, cp.y, cp.z);
			pObj.nodes [1] = new Vector3 (tp.x, tp.y, tp.z);
			iTweenPath.addPath(pObj);
			
			pObj = path.AddComponent<iTweenPath>();
			pObj.pathName = "yindaocamerapath";
			// Camera path runs from the camera to a point 5 units along the direction to the
			// target. For a camera at (0,0,0) and a target at (0,0,20) it ends at (0,0,5).
			Vector3 p = cam.transform.position + ((target.transform.position-cam.transform.position).normalized)*5;
			Vector3 p2 = cam.transform.position;
			pObj.nodes [0] = new Vector3 (p2.x, p2.y, p2.z);
			pObj.nodes [1] = new Vector3 (p.x, p.y, p.z);
			iTweenPath.addPath(pObj);
		}
	    runNextAction();
	}

	private void highlight()
	{
        List<GameObject> lstObj = new List<GameObject>(); 
	    JObject parseObj = JsonConvert.DeserializeObject(param) as JObject;
	    // target is a comma-separated list of GameObject names, and names GameObject.Find cannot
	    // resolve are skipped; without the key, the stored "target" param is used.
	    if (null != parseObj.Property("target"))
	    {
	        string[] strs = parseObj["target"].ToString().Split(',');
	        foreach (var str in strs)
	        {
	            GameObject obj = GameObject.Find(str);
	            if (null == obj)
	            {
	                continue;
	            }
                lstObj.Add(obj);
	        }
	    } 
	    else
	    {
            lstObj.Add(SitcomSystem.Instance.getParam("target") as GameObject);
	    }
        // The camera is chosen from the first object's layer, so the list needs at least one
        // entry.
        Camera cam = NGUITools.FindCameraForLayer(lstObj[0].layer);
        


        // The set key is required; true adds highlight rendering and false removes it.
        bool val = parseObj["set"].ToObject<bool>();
		if (val) {
		    // The overlay cameras are created only once, as children of the scene camera and of
		    // the NGUI camera.
		    if (null == cam.transform.FindChild("SitcomCam"))
            {
                GameObject recCam = new GameObject();
                recCam.name = "SitcomCam";
                recCam.tag = "Sitcom";
                recCam.transform.parent = cam.transform;
                Camera newCam = recCam.AddComponent<Camera>();
                newCam.CopyFrom(cam);
                // 1 << 13 is 8192, so this copy draws only layer 13. It sits at depth 2 above its
                // source and clears only depth, so the normal image stays beneath it.
                newCam.cullingMask = 1 << 13;
                newCam.depth = 2;
                newCam.clearFlags = CameraClearFlags.Depth;
                recCam.AddComponent<CamerPickup>();

                //UI相机
                GameObject recUICam = new GameObject();
                recUICam.name = "SitcomUICam";
                recUICam.tag = "Sitcom";
                recUICam.transform.parent = GRoot.Instance.nguiCamera.transform;
                newCam = recUICam.AddComponent<Camera>();
                newCam.CopyFrom(GRoot.Instance.nguiCamera);
                // The UI copy draws only layer 8, at depth 3 on top of the scene overlay.
                newCam.cullingMask = 1 << 8;
                newCam.depth = 3;              
            }

            for (int i = 0; i < lstObj.Count; ++i)
		    {
		        int oldLayer = lstObj[i].layer;
		        // NGUITools.SetLayer moves the object and its children to layer 13. The next line
		        // restores only the object's own layer, so its children are what the layer-13
		        // camera draws.
		        NGUITools.SetLayer(lstObj[i], 13);
                lstObj[i].layer = oldLayer;  //并不改layer了
		    }
		} else {
		    for (int i = 0; i < lstObj.Count; ++i)
		    {
		        int oldLayer = lstObj[i].layer;
                // Same pattern in reverse: the children go to layer 0 and the root keeps its
                // layer.
                NGUITools.SetLayer(lstObj[i], 0);
		        lstObj[i].layer = oldLayer;  //并不改layer了
		    }
		}
        runNextAction();
	}

	private void tip()
	{
        JObject parseObj = JsonConvert.DeserializeObject(param) as JObject;
        // text is a required text-table id that GHelper.id2Str turns into the shown string; func
        // defaults to false.
        int textID = parseObj["text"].ToObject<int>();
        bool type = false;
        if (null != parseObj.Property("func"))
        {
            type = parseObj["func"].ToObject<bool>();
        }
        
        GuideSystem.Instance.showTip(GHelper.id2Str(textID), type);
        runNextAction();
	}

	/// <summary>
	/// Action id to jump to when the timer started by timer() fires; it is read by onTimeCallback.
	/// </summary>
	int nextAction;
	private void timer()
	{
        JObject parseObj = JsonConvert.DeserializeObject(param) as JObject;
        float time = parseObj["duration"].ToObject<float>();
        nextAction = parseObj["next"].ToObject<int>();
        GuideSystem.Instance.showTimer(time, onTimeCallback);
        // The script continues immediately, and the timer's later jump to nextAction happens on
        // its own.
        runNextAction();
	}

    private void background()
    {
        JObject parseObj = JsonConvert.DeserializeObject(param) as JObject;
        // Both show and target are required keys.
        bool show = parseObj["show"].ToObject<bool>();
        string path = parseObj["target"].ToString();
        GuideSystem.Instance.showBackground(show, path);
        runNextAction();
    }
    //新手引导使用　--最前端的　黑幕背景-透明　渐出
	private void fade()
	{
        JObject parseObj = JsonConvert.DeserializeObject(param) as JObject;
        float from = parseObj["from"].ToObject<float>();
        float to = parseObj["to"].ToObject<float>();
        float time = float.Parse(parseObj["duration"].ToString());
        // There is no runNextAction here; the script waits until GuideSystem invokes
        // onFadeCallback.
        GuideSystem.Instance.showFade(from, to, time, onFadeCallback);
	}

	private void effect()
	{
        JObject parseObj = JsonConvert.DeserializeObject(param) as JObject;
        int id = parseObj["id"].ToObject<int>();
        // target is optional; a missing or empty name plays the effect with no bound object.
        string targetPath = null != parseObj.Property("target") ? parseObj["target"].ToString() : null;
        GameObject path = string.IsNullOrEmpty(targetPath) ? null : GameObject.Find(targetPath);

        EffectManager.Instance.play(id, null, path, onEffectCallback);
		runNextAction ();
	}

	private void onEffectCallback(Effect.EventType type, Effect effe, GameObject obj)
	{
		// Only the Play event is handled.
		if (Effect.EventType.Play != type)
		{ 
			return;
		}
		// When the effect is tied to an object outside layer 5, bindObj is set to 13, the layer
		// the highlight overlay camera draws.
		if (null != obj && 5 != obj.layer) 
		{
			effe.bindObj = 13;
		}
        effe.canShare = true;
	    // Gets the same Sitcom tag given to the guide path and overlay camera objects.
	    effe.effectObject.tag = "Sitcom";
	}

    private void particle()
    {
        JObject parseObj = JsonConvert.DeserializeObject(param) as JObject;

        // host comes only from the stored param named by the param key, and the enable key is
        // required.
        GameObject host = null;
        if (null != parseObj.Property("param"))
        {
            string param = parseObj["param"].ToString();
            host = SitcomSystem.Instance.getParam(param) as GameObject;
        }

        bool enable = parseObj["enable"].ToObject<bool>();
        if (enable)
        {
            // Enabling adds a ParticleSimulator if the host lacks one; disabling expects one to be
            // there already.
            ParticleSimulator sim = NGUITools.AddMissingComponent<ParticleSimulator>(host);
            sim.enabled = true;
        }
        else
        {
            ParticleSimulator sim = host.GetComponent<ParticleSimulator>();
            sim.enabled = false;
        }
        runNextAction();
    }

    private void backEffect()
    {
        JObject parseObj = JsonConvert.DeserializeObject(param) as JObject;
        bool show = parseObj["show"].ToObject<bool>();
        GuideSystem.Instance.showBackEffect(show);
        runNextAction();
    }

    private void onFadeCallback()
    {
        runNextAction();
    }

    private void onTimeCallback()
    {
        // Jumps the script to the action id saved by timer().
        SitcomSystem.Instance.activeAction(nextAction);
    }

    private void closeguide()
    {
        GuideSystem.Instance.closeGuide();
        // The guide is closed and the script advanced before any follow-up guide named by
        // nextguide is started.
        runNextAction();
	    if (null != param)
	    {
	        JObject parseObj = JsonConvert.DeserializeObject(param) as JObject;
            
            //引导之后播放新的引导动作 （特殊情况　无界面）
            if (null != parseObj.Property("nextguide"))
            {
                int nextguide = parseObj["nextguide"].ToObject<int>();
                GuideSystem.Instance.showGuide(nextguide);
            }
	    }

    }

    private void hidemask()
    {
        WindowManager.Instance.closeWindow("GuideWindow");
        runNextAction();
    }

    private void progress()
    {
        JObject parseObj = JsonConvert.DeserializeObject(param) as JObject;
        // Syncs only when sync is present and true; otherwise the step just continues.
        if (null != parseObj.Property("sync") && parseObj["sync"].ToObject<bool>())
        {
            GuideSystem.Instance.syncGuideProgress();
        }
        runNextAction();
    }

    private void setSlash()
    {
        JObject parseObj = JsonConvert.DeserializeObject(param) as JObject;
        int val = parseObj["value"].ToObject<int>();
		//界面上呈现的评估值
        DataManager.Instance.FightInfo.addEvaluateScore(val);
        runNextAction();
    }

    private void slideMain()
    {
        JObject parseObj = JsonConvert.DeserializeObject(param) as JObject;
        string target = parseObj["target"].ToString(); //对应预制查找用的 名字
        float xpercent = parseObj["xpercent"].ToObject<float>(); //目标移动到的位置 x比率 0-1.0
        float xspeed = parseObj["xspeed"].ToObject<float>(); //移动速度

        MainWindow win = WindowManager.Instance.findWindow("MainWindow") as MainWindow;
        // The callback is attached before the slide starts. springOver detaches it and then
        // continues, so each slide step sets it again.
        win.OnSpringOver = springOver;
        win.SpringItemToScreen(GameObject.Find(target), xpercent, xspeed);
    }

    void springOver()
    {
        MainWindow win = WindowManager.Instance.findWindow("MainWindow") as MainWindow;
        win.OnSpringOver = null;
        runNextAction();
    }
    //禁止拖拽
    private void setDrag()
    {
        JObject parseObj = JsonConvert.DeserializeObject(param) as JObject;
        bool enable = parseObj["enable"].ToObject<bool>();
        // With enable false, dragging through GRoot stays off until a later set drag step turns it
        // back on.
        GRoot.Instance.canDrag = enable;
        runNextAction();
    }
}
