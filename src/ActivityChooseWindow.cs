/*
 * Fills a window's child MainActivityNode entries from a JSON message that lists activity ids.
 * CreateMsg and ParseMsg define that message format. OnRecievedMsg parses the message and saves it
 * in UIStat when this window is the redirect target, then shows one node per id in name order.
 * When the window starts without being the target, Start replays the saved message so the nodes
 * show the last list.
 */
using System;
using com.alrolia.inf.debug;
using com.alrolia.inf.utility;
using com.alrolia.inf.window;
using Core;
using Core.Table;
using Newtonsoft.Json.Linq;
using UnityEngine;

public class ActivityChooseWindow : WindowActor
{
    [SerializeField]
    private String winName;
    public override String winLable
    {
        get
        {
            return winName;
        }
    }
    private MainActivityNode[] mNodes;

    private bool HasNodes { get { return null != mNodes && mNodes.Length > 0; } }

    /// <summary>
    /// Sorts the nodes by GameObject name, with each pass moving the smallest remaining name to
    /// slot i; names B, A, C become A, B, C.
    /// </summary>
    private bool InitNodes()
    {
        mNodes = GetComponentsInChildren<MainActivityNode>();

        if (null != mNodes)
            for (int i = 0; i < mNodes.Length - 1; i++)
            {
                MainActivityNode x = mNodes[i];
                for (int j = i + 1; j < mNodes.Length; j++)
                {
                    MainActivityNode y = mNodes[j];
                    if (x.gameObject.name.CompareTo(y.gameObject.name) > 0)
                    {
                        mNodes[i] = y;
                        mNodes[j] = x;
                        // x follows the element now in slot i, so later comparisons use the new
                        // minimum.
                        x = y;
                    }
                }
            }

        return HasNodes;
    }

    /// <summary>
    /// Builds the keys default, type, count and act0 to actN-1; ids {5, 7} with skip 1 give count
    /// 2, act0 5, act1 7 and default 1.
    /// </summary>
    public static string CreateMsg(MainActivityNode.IDType type, int[] array, int skip)
    {
        JObject json = new JObject();
        json.Add("default", skip);
        json.Add("type", (int)type);
        json.Add("count", array.Length);

        for (int i = 0; i < array.Length; i++)
        {
            json.Add(string.Format("act{0}", i), array[i]);
        }

        return Newtonsoft.Json.JsonConvert.SerializeObject(json);
    }

    public static bool ParseMsg(string str, out MainActivityNode.IDType type, out int[] array, out int skip)
    {
        try
        {
            JObject json = (JObject)Newtonsoft.Json.JsonConvert.DeserializeObject(str);
            type = (MainActivityNode.IDType)json.Value<int>("type");
            skip = json.Value<int>("default");
            int count = json.Value<int>("count");
            array = new int[count];
            for (int i = 0; i < count; i++)
            {
                array[i] = json.Value<int>(string.Format("act{0}", i));
            }
            return true;
        }
        catch (Exception ex)
        {
            type = MainActivityNode.IDType.act;
            array = null;
            skip = 0;
            LogManager.GetInstance().LogException("<ActivityChooseWindow>Parse " + str, ex);
            return false;
        }
    }

    protected override void OnRecievedMsg(string data)
    {
        MainActivityNode.IDType type;
        int[] array;
        int skip;

        if (!ParseMsg(data, out type, out array, out skip))
            return;


        if (window.IsTargetWindow(winLable))
            UIStat.Instance.SetValue("ActivityChoose.lastMsg", data);

        // Nodes are looked up and sorted on the first message only; with no child nodes the
        // message is ignored.
        if (!HasNodes && !InitNodes())
            return;

        for (int i = 0; i < mNodes.Length; i++)
        {
            // Example: four nodes and two ids show nodes 0 and 1 and hide nodes 2 and 3.
            mNodes[i].gameObject.SetActive(i < array.Length);

            if (i < array.Length)
            {
                mNodes[i].SetDefault(type, array[i]);
                mNodes[i].UpdateView();
            }
        }
    }

    protected override void Start()
    {
        base.Start();
        if (!window.IsTargetWindow(winLable))
        {
            // If the saved value cannot be parsed, ParseMsg logs it and the nodes stay as they
            // are.
            string str=UIStat.Instance.GetValue<string>("ActivityChoose.lastMsg");
            OnRecievedMsg(str);
        }
    }
}
