/*
 * Passes login, character, payment, item, event and task data to a static Java class on Android.
 * Most public hooks first check that the app runs on the platform stored by OnInit, else write a
 * red debug line, then call a private wrapper that hands its arguments, in order, to the Java
 * method of the same name through SDKdataMethod. OnInit must run first: it records Android as the
 * target platform and marks the agent initialised.
 */
using UnityEngine;
using SDKDefines;
using System;

public class WeltevelAgent : SDKDefines.IStatistics
{
    public WeltevelAgent()
    {
    }

    /// <summary>
    /// Fetches the Java class from SDKManager on every call and calls the named static method with
    /// the boxed arguments; Unity derives the Java signature from their C# types, so an Int32
    /// matches a Java int and an Int64 a Java long. A null class skips the call, and any exception
    /// is logged under the SDK filter instead of reaching the caller.
    /// </summary>
    private static void SDKdataMethod(string methodName, params object[] args)
    {
        try
        {
            AndroidJavaClass http = SDKManager.getDataAgent();
            if (http != null)
            {
                http.CallStatic(methodName, args);
            }
            else
                return;
        }
        catch (Exception u)
        {
            LogHelper.LogError(u.ToString(), LogManager.ModuleFilter.SDK);
            return;
        }
    }

    private static void _weltevelLogin(String openId, String openKey)
    {
        SDKdataMethod("_weltevelLogin", openId, openKey);
    }

    private static void _regist(String accountName, String openId, String channel)
    {
        SDKdataMethod("_regist", accountName, openId, channel);
    }

    private static void _login(String openId, String accountName, String plat, Int32 channel)
    {
        SDKdataMethod("_login", openId, accountName, plat, channel);
    }

    private static void _roleCreate(String roleName, String accountName, String plat)
    {
        SDKdataMethod("_roleCreate", roleName, accountName, plat);
    }

    private static void _logout(String openId)
    {
        SDKdataMethod("_logout", openId);
    }

    private static void _setLevel(Int32 lv, String openId)
    {
        SDKdataMethod("_setLevel", lv, openId);
    }

    private static void _onRecharge(String roleName, String price, String gameOrderId, String product, String openId, String tradeNo, Int32 coinNum)
    {
        SDKdataMethod("_onRecharge", roleName, price, gameOrderId, product, openId, tradeNo, coinNum);
    }

    private static void _setEvent(String eventCode, String openId, Int32 timingEventState, String label, String detailInfo)
    {
        SDKdataMethod("_setEvent", eventCode, openId, timingEventState, label, detailInfo);
    }
    
    private static void _lost(String openId, String paramName, Int64 osNum, Int64 fromSysNum)
    {
        SDKdataMethod("_lost", openId, paramName, osNum, fromSysNum);
    }

    private static void _gain(String roleName, String openId, Int64 osNum, Int64 fromSysNum)
    {
        SDKdataMethod("_gain", roleName, openId, osNum, fromSysNum);
    }

    private static void _purchaseItem(String roleName, String itemName, Int32 num, Int64 numTotal, String openId, String tradeNo, Int32 coinNum)
    {
        SDKdataMethod("_purchaseItem", roleName, itemName, num, numTotal, openId, tradeNo, coinNum);
    }

    private static void _consumeItem(String openId, String itemName, Int32 num, String useFrom, Int32 remain)
    {
        SDKdataMethod("_consumeItem", openId, itemName, num, useFrom, remain);
    }

    private static void _getItem(String openId, String itemName, Int32 num, String getFrom, Int32 totalNum)
    {
        SDKdataMethod("_getItem", openId, itemName, num, getFrom, totalNum);
    }

    private static void _taskComplete(String openId, String taskName, Int32 taskState)
    {
        SDKdataMethod("_taskComplete", openId, taskName, taskState);
    }

    /// <summary>
    /// Set only by OnInit.
    /// </summary>
    private bool isInited = false;
    public bool IsInited()
    {
        return isInited;
    }

    /// <summary>
    /// Holds the enum's default value until OnInit sets Android; each platform check in this class
    /// compares against it.
    /// </summary>
    private RuntimePlatform prePlatForm;
    public void OnInit()
    {
        prePlatForm = RuntimePlatform.Android;
        isInited = true;
    }

    /// <summary>
    /// Runs the Java call only when the platform matches prePlatForm; in the editor or on other
    /// platforms it just writes a red debug line, as the hooks below do.
    /// </summary>
    public void OnRegist(SDKUserInfo userInfo)
    {
        if(Application.platform == prePlatForm)
        {
            _regist(userInfo.accountName, userInfo.openId, userInfo.channel);
        }
        else
        {
            SDKManager.DebugLog("_regist(...) 只可能在真机上发挥作用.", "red");
        }
    }

    public void OnPlatformLogin(SDKUserInfo userInfo)
    {
        if (Application.platform == prePlatForm)
        {
            // Arguments go by position: accountName fills the Java method's first slot and account
            // its second.
            _weltevelLogin(userInfo.accountName, userInfo.account);
        }
        else
        {
            SDKManager.DebugLog("_weltevelLogin(...) 只可能在真机上发挥作用.", "red");
        }
    }

    public void OnPlayerLogin(SDKUserInfo userInfo)
    {
        if (Application.platform == prePlatForm)
        {
            // Also positional: playerId goes first, then openId, channel, and serverId in the
            // Int32 last slot.
            _login(userInfo.playerId, userInfo.openId, userInfo.channel, userInfo.serverId);
        }
        else
        {
            SDKManager.DebugLog("_login(...) 只可能在真机上发挥作用.", "red");
        }
    }

    public void OnPlayerCreate(SDKUserInfo userInfo)
    {
        if (Application.platform == prePlatForm)
        {
            _roleCreate(userInfo.playerId, userInfo.openId, userInfo.channel);
        }
        else
        {
            SDKManager.DebugLog("_roleCreate(...) 只可能在真机上发挥作用.", "red");
        }
    }

    public void OnPlayerLogout(SDKUserInfo userInfo)
    {
        if (Application.platform == prePlatForm)
        {
            _logout(userInfo.playerId);
        }
        else
        {
            SDKManager.DebugLog("_logout(...) 只可能在真机上发挥作用.", "red");
        }
    }

    /// <summary>
    /// Reports only level changes, as the new level with the player id: a change from 0, such as 0
    /// to 1, is skipped, while 4 to 5 sends 5. There is no platform comparison here, so off device
    /// the call still reaches SDKdataMethod, where a null class is skipped and exceptions are
    /// logged.
    /// </summary>
    public void OnUpdateAttribute(SDKAttributeInfo attributeInfo)
    {
        com.elvitix.mo.message.PlayerAttType att= attributeInfo.attribute.att;
        switch(att)
        {
            case com.elvitix.mo.message.PlayerAttType.player_lv:
                if(attributeInfo.attribute.oldValue != 0)
                {
                    _setLevel(attributeInfo.attribute.newValue, attributeInfo.userInfo.playerId);
                }
                break;
        }
    }

    public void OnInitAttribute(SDKAttributeInfo attributeInfo)
    {
        
    }

    public void OnRecharge(SDKOrderForm form)
    {
        if (Application.platform == prePlatForm)
        {
            // money and orderNo fill the price and trade-number slots, and coinNum the Int32 coin
            // count.
            _onRecharge(form.roleName, form.money, form.orderId, form.function, form.openId, form.orderNo, form.coinNum);
        }
        else
        {
            SDKManager.DebugLog("_onRecharge(...) 只可能在真机上发挥作用.", "red");
        }
    }

    public void OnPurchaseItem(SDKItemInfo itemInfo)
    {
        if (Application.platform == prePlatForm)
        {
            // pastum fills the Int64 total and money the Int32 coin count, in that order on the
            // Java side.
            _purchaseItem(itemInfo.roleName, itemInfo.itemName, itemInfo.num, itemInfo.pastum, itemInfo.openId, itemInfo.tradNo, itemInfo.money);
        }
        else
        {
            SDKManager.DebugLog("_purchaseItem(...) 只可能在真机上发挥作用.", "red");
        }
    }

    public void OnUseItem(SDKItemInfo itemInfo)
    {
        if (Application.platform == prePlatForm)
        {
            // roleName goes into the first slot and money into the Int32 remaining count.
            _consumeItem(itemInfo.roleName, itemInfo.itemName, itemInfo.num, itemInfo.tipsFrom, itemInfo.money);
        }
        else
        {
            SDKManager.DebugLog("_consumeItem(...) 只可能在真机上发挥作用.", "red");
        }
    }

    public void OnGetItem(SDKItemInfo itemInfo)
    {
        if (Application.platform == prePlatForm)
        {
            // Same fields in the same order as OnUseItem; only the Java method differs.
            _getItem(itemInfo.roleName, itemInfo.itemName, itemInfo.num, itemInfo.tipsFrom, itemInfo.money);
        }
        else
        {
            SDKManager.DebugLog("_getItem(...) 只可能在真机上发挥作用.", "red");
        }
    }

    public void OnEvent(SDKEventInfo eventInfo)
    {
        if (Application.platform == prePlatForm)
        {
            // timeFlag fills the Int32 timing-state slot.
            _setEvent(eventInfo.eventCode, eventInfo.openId, eventInfo.timeFlag, eventInfo.label, eventInfo.detailInfo);
        }
        else
        {
            SDKManager.DebugLog("_setEvent(...) 只可能在真机上发挥作用.", "red");
        }
    }

    public void OnTaskComplete(SDKTaskInfo taskInfo)
    {
        if (Application.platform == prePlatForm)
        {
            _taskComplete(taskInfo.openId, taskInfo.taskName, taskInfo.state);
        }
        else
        {
            SDKManager.DebugLog("_taskComplete(...) 只可能在真机上发挥作用.", "red");
        }
    }

    public override string ToString()
    {
        return "示例工作室数据平台";
    }
}
