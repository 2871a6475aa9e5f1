/*
 * Runs the general steps of a sitcom script, chosen by the action string: setting shared params,
 * pausing, loading scenes and windows, starting other sitcoms, movies and battles, and driving the
 * biography flow. Most handlers call runNextAction at once. restart and playSitcom never do,
 * playMovie continues from its video callback, and BiographyChoose continues only when the server
 * reply reports success. Values shared with other steps go through SitcomSystem's parameter store,
 * for example the hidden background object kept under "i.background".
 */
using UnityEngine;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using ElviTix.CommonDefine;
using ElviTix.TableUtility;
using com.elvitix.mo.message;

public class SitcomHelper : SitcomSystem.Action
{
    public SitcomHelper() : base()
	{
    }

    public override void runAction()
	{
		// Null or unrecognised action names return without advancing the script.
		if (null == action)
		{
			return;
		}
		switch (action)
		{
		    case "param": setparam(); break;
		    case "nothing": nothing(); break;
		    case "pause": pauseGame(); break;
		    case "resume": resumeGame(); break;
		    case "load scene": loadScene(); break;
		    case "show skip": showSkip(); break;
		    case "restart": restart(); break;
		    case "background": background(); break;
		    case "guide": guide(); break;
		    case "loading": loading(); break;
		    case "reward": reward(); break;
		    case "show window": showWindow(); break;
		    case "play sitcom": playSitcom(); break;
		    case "play movie": playMovie(); break;
		    case "enter battle": enterBattle(); break;
		    case "BiographyChoose": BiographyChoose(); break;
		    case "BiographySitEnd": BiographySitEnd(); break;
		    case "BiographySitDone": BiographySitDone(); break;
		}
	}

	void setparam()
	{
	    JObject parseObj = JsonConvert.DeserializeObject(param) as JObject;
        string key = parseObj["key"].ToString();
        string val = parseObj["val"].ToString();

        // Both key and val are required and are stored as strings.
        SitcomSystem.Instance.setParam(key, val);
		runNextAction ();
	}

	private void pauseGame()
	{
        GRoot.Instance.pause();
        runNextAction();
	}

	private void resumeGame()
	{
        GRoot.Instance.play();
        runNextAction();
	}

	private void restart()
	{
        // Hands control to SitcomSystem.restart without advancing the script.
        SitcomSystem.Instance.restart();
	}

	private void guide()
	{
        JObject parseObj = JsonConvert.DeserializeObject(param) as JObject;
        bool enable = parseObj["enable"].ToObject<bool>();
        GConfig.EnableGuide = enable;
		runNextAction ();
	}

	private void nothing()
	{
		runNextAction ();
	}

	private void loadScene()
	{
        JObject parseObj = JsonConvert.DeserializeObject(param) as JObject;
        string scene = parseObj["name"].ToString();

	    if (null != parseObj.Property("sitcom"))
	    {
            SceneManager.Instance.sitcomName = parseObj["sitcom"].ToString();
	    }
        // The optional sitcom name is stored first, and runNextAction is called before the scene
        // load is requested.
        runNextAction();
        SceneManager.Instance.loadScene(scene);
    }

	private void background()
	{
	    JObject parseObj = JsonConvert.DeserializeObject(param) as JObject;
	    bool show = parseObj["show"].ToObject<bool>();
	    string path = parseObj["target"].ToString();
	    // Hiding finds the object by path and keeps it in the "i.background" param, because
	    // GameObject.Find cannot find it once it is inactive. Showing reactivates that stored
	    // object, so a hide step must come first.
	    if (!show)
	    {
	        GameObject gm = GameObject.Find(path);
			gm.SetActive(false);
	        SitcomSystem.Instance.setParam("i.background", gm);
	    }
	    else
	    {
            GameObject gm = SitcomSystem.Instance.getParam("i.background") as GameObject;
			gm.SetActive(true);
	    }
        runNextAction();
	}

	private void showSkip()
	{
            JObject parseObj = JsonConvert.DeserializeObject(param) as JObject;
            bool show = parseObj["show"].ToObject<bool>();
            SitcomMainWindow win = WindowManager.Instance.findWindow("SitcomMainWindow") as SitcomMainWindow;
            // If the window is not open, it is requested and then looked up again before
            // enableSkip is called.
            if (null == win) 
            {
                WindowManager.Instance.showWindow("SitcomMainWindow", true, "CT", null);
                win = WindowManager.Instance.findWindow("SitcomMainWindow") as SitcomMainWindow;
            }
            win.enableSkip(show);
            runNextAction();
	}

	private void loading()
	{
		WindowManager.Instance.showWindow(
			"LoadingWindow",
			true,
			"CT2");
		runNextAction();
	}

	private void reward()
	{
        JObject parseObj = JsonConvert.DeserializeObject(param) as JObject;
        int id = parseObj["id"].ToObject<int>();
        // Only records the reward id on GuideInfo.
        DataManager.Instance.GuideInfo.rewardid = id;
	    runNextAction();
	}

	private void BiographyChoose()
	{  
		JObject parseObj = JsonConvert.DeserializeObject(param) as JObject;
		int sectionid = parseObj["id"].ToObject<int>();
		
        BiographyManager.GetInstance().option = sectionid;
        // An id of -1 logs an error and stops here without runNextAction.
        if (BiographyManager.GetInstance().option == -1)
        {  //在触发相关时间后但未按要求操作
			LogManager.GetInstance().LogError("人物传记item："+ BiographyManager.GetInstance().item.sectionid +"没有做出选择");
            return;
        } 
        
        BiographyDetails tbl = TableManager.GetInstance().GetData<BiographyDetails>(BiographyManager.GetInstance().item.sectionid);
        
		// The option must index tbl.chocies: with 3 choices, options 0 to 2 pass and 3 is
		// rejected.
		if (tbl == null || BiographyManager.GetInstance().option > tbl.chocies.Length - 1)
        {  //选项数据错误
			LogManager.GetInstance().LogError("人物传记item："+ BiographyManager.GetInstance().item.sectionid +"选择错误");
            return;
        }
		
        CSOperateBiography body = PacketDistributed.CreatePacket(MessageID.CSOperateBiography) as CSOperateBiography;
        body.id = BiographyManager.GetInstance().item.id;
        body.type = (int)BiographyManager.OperatType.OP_Do;
        body.result = tbl.chocies[ BiographyManager.GetInstance().option];  //选择的结果
        // The chosen value goes both into the request and onto BiographyManager.result.
        BiographyManager.GetInstance().result = tbl.chocies[ BiographyManager.GetInstance().option];  //选择的结果
        // The script advances only from BiogNextAction.
        MainToolkit.Instance.Request( body, MessageID.SCOperateBiographyRet, new MainToolkit.RecieveNetMsgBrodcast[1] {BiogNextAction}
                                   );
	}

    private void BiogNextAction(int cmd, object param)
    {
        // Any code other than NME_Succeed leaves the script waiting.
        if(cmd == (int)NetMsgError.NME_Succeed) 
        { 
		    runNextAction();
		}
    }
	
	private void BiographySitEnd()
	{
        BiographyWindow Win = WindowManager.Instance.findWindow("BiographyWindow") as BiographyWindow;
		// With the biography window open, the hero is moved; otherwise only BiographyManager state
		// is reset.
		if(Win)
		{  //移动英雄位置
		    BiographyManager.GetInstance().MovieIsEnd = true;
			Win.SetBiographyItem(BiographyManager.GetInstance().currskill, true, BiographyManager.State.None);
			Win.MoveProtagonist();
		}
        else 
		{  //移动终点
		    BiographyManager.GetInstance().MovieIsEnd = false;
			BiographyManager.GetInstance().IsIntoScene = BiographyManager.State.None;
		}
	    runNextAction();
	}

	private void BiographySitDone()
	{
        CSOperateBiography body = PacketDistributed.CreatePacket(MessageID.CSOperateBiography) as CSOperateBiography;
        body.id = BiographyManager.GetInstance().item.id;
		body.type = (int)BiographyManager.OperatType.OP_Back;
		// No reply handlers are registered, so the script continues without waiting for the
		// server.
		MainToolkit.Instance.Request(body, MessageID.SCOperateBiographyRet,new MainToolkit.RecieveNetMsgBrodcast[]{});
        runNextAction();
	}

	private void showWindow()
	{
        JObject parseObj = JsonConvert.DeserializeObject(param) as JObject;
        string winname = parseObj["name"].ToString();
        
        WindowActor.Instance.JumpToWindow(winname);
        runNextAction();
    }

	private void playSitcom()
	{
        JObject parseObj = JsonConvert.DeserializeObject(param) as JObject;
        int sitcomid = parseObj["id"].ToObject<int>();
	    // The running sitcom is ended before the new one starts, and this step does not call
	    // runNextAction.
	    SitcomSystem.Instance.EndSitcom();
        SitcomSystem.Instance.play(sitcomid);
	}

	private void playMovie()
	{
        JObject parseObj = JsonConvert.DeserializeObject(param) as JObject;
        string path = parseObj["path"].ToString();

        GHelper.playVedio(new[] { path }, onVedioFinish, true, true);
	}

    private void onVedioFinish(UIMovie.State state)
    {
        // Only the Play state advances the script; any other state is ignored.
        if (state != UIMovie.State.Play)
        {
            return;
        }
        runNextAction();
    }

    private void enterBattle()
    {
        JObject parseObj = JsonConvert.DeserializeObject(param) as JObject;
        int fightareaid = parseObj["id"].ToObject<int>();

        // 清空临时数据
        HeroManager.GetInstance().bag.Clear();
        //上阵英雄id
		string strFightHeroIDs = TableManager.GetInstance().GetData<ConstDefinition>((int)ConstDefineType.Xinshouzhankuangshangzhenyingxiong).Value;
        
        // The hero bag is replaced with ids parsed from the constant-table entry by
        // GHelper.toIntArray.
        int[] HeroIDs = GHelper.toIntArray(strFightHeroIDs); 
		HeroManager.GetInstance().bag.AddRange(HeroIDs);

        GGameLogic.ResMapID = (int)BattleGroundType.sPlot; 
        DataManager.Instance.BattleInfo.curAreaID = fightareaid;
        // The map type, area id and hero bag are all set before the enter request is made.
        GGameLogic.reqEnterBattle();  //go 
	    runNextAction();	
	}
}
