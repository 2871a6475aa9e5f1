/*
 * Runs one step of a scripted scene by opening a dialogue or question window and filling it from
 * the step's JSON data. runAction picks the window from actionType, and the window manager calls
 * the matching load-finish method once the window exists. That method parses actionData, copies
 * each field that is present onto the window, registers up to three choices and calls updateUI
 * last. Skipping a dialogue moves on to the next action, while a choice hands its action id back
 * to SitcomSystem.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class SitcomDialog : SitcomSystem.Action
{
    /// <summary>
    /// Maps actionType strings to switch cases; it is built lazily on first use and shared by all
    /// instances.
    /// </summary>
    private static Dictionary<string, int> actionTypes;

    public override void runAction()
    {
        String tag = actionType;
        if (tag != null)
        {
            if (actionTypes == null)
            {
                actionTypes = new Dictionary<string, int>(2) { { "question", 0 }, { "show", 1 } };
            }
            int num;
            if (actionTypes.TryGetValue(tag, out num))
            {
                // Only "question" gets its own window. "show", a null type or any unknown type
                // falls through to the dialogue window below.
                switch (num)
                {
                    case 0:
                        WindowManager.instance.showWindow("SitcomQuestionWindow", true, "CT1", onQuestionWindowLoadFinish, null, false);
                        return;
                }
            }
        }
        WindowManager.instance.showWindow("SitcomDilalogWindow", true, "CT1", onDialogWindowLoadFinish, null, false);
    }

    private void onDialogWindowLoadFinish(Window window)
    {
        SitcomDilalogWindow sitcomDilalogWindow = window as SitcomDilalogWindow;
        sitcomDilalogWindow.onSkip = onSkip;
        sitcomDilalogWindow.onChooseAction = onChooseAction;
        // actionData is parsed again on each load. text is read without a presence check, so every
        // dialogue payload is expected to carry it.
        var jObject = Newtonsoft.Json.JsonConvert.DeserializeObject(actionData) as Newtonsoft.Json.Linq.JObject;
        sitcomDilalogWindow.textId = jObject["text"].ToObject<int>();
        // soundId is only assigned when voice is enabled, so with voiceLevel 0 the window keeps
        // its current soundId.
        if (GConfig.voiceLevel > 0)
        {
            if (jObject.Property("sound") != null)
            {
                sitcomDilalogWindow.soundId = jObject["sound"].ToObject<int>();
            }
            else
            {
                sitcomDilalogWindow.soundId = 0;
            }
        }
        // A role id takes priority: its table row supplies icon, face and offset, and the icon,
        // face and offset keys are then ignored. If no row matches, those three stay unset.
        if (jObject.Property("role") != null)
        {
            var num = jObject["role"].ToObject<int>();
            var tableSitcomRole = ElviTix.TableUtility.TableManager.GetInstance()
                .GetData<ElviTix.TableUtility.TableSitcomRole>(num);
            if (tableSitcomRole != null)
            {
                sitcomDilalogWindow.iconName = tableSitcomRole.icon;
                sitcomDilalogWindow.faceName = tableSitcomRole.face;
                // Only the first two table offsets are used, with z fixed at 0.
                sitcomDilalogWindow.iconOffset = new Vector3(tableSitcomRole.offset[0], tableSitcomRole.offset[1], 0f);
            }
        }
        else
        {
            if (jObject.Property("icon") != null)
            {
                sitcomDilalogWindow.iconName = jObject["icon"].ToObject<string>();
            }
            if (jObject.Property("face") != null)
            {
                sitcomDilalogWindow.faceName = jObject["face"].ToObject<string>();
            }
            if (jObject.Property("offset") != null)
            {
                // The offset token is turned back into text and parsed as floats. Only elements 0
                // and 1 are used, so it needs at least two values.
                var array = GHelper.toFloatArray(jObject["offset"].ToString());
                sitcomDilalogWindow.iconOffset = new Vector3(array[0], array[1], 0f);
            }
        }
        if (jObject.Property("name") != null)
        {
            sitcomDilalogWindow.nameId = jObject["name"].ToObject<int>();
        }
        if (jObject.Property("sit") != null)
        {
            sitcomDilalogWindow.sitPosition = jObject["sit"].ToObject<int>();
        }
        if (jObject.Property("background") != null)
        {
            sitcomDilalogWindow.backgroundName = jObject["background"].ToString();
        }
        if (jObject.Property("duration") != null)
        {
            sitcomDilalogWindow.duration = jObject["duration"].ToObject<float>();
        }
        if (jObject.Property("mask") != null)
        {
            sitcomDilalogWindow.showMask = jObject["mask"].ToObject<bool>();
        }
        // choose1 to choose3 fill slots 0 to 2, and setChoose takes the action before the info.
        // For example, choose2 with info 12 and action 40 calls setChoose(1, 40, 12). A missing
        // key leaves that slot as it was.
        if (jObject.Property("choose1") != null)
        {
            var jObject2 = jObject["choose1"].ToObject<Newtonsoft.Json.Linq.JObject>();
            var newInfo = jObject2["info"].ToObject<int>();
            var newAction = jObject2["action"].ToObject<int>();
            sitcomDilalogWindow.setChoose(0, newAction, newInfo);
        }
        if (jObject.Property("choose2") != null)
        {
            var jObject3 = jObject["choose2"].ToObject<Newtonsoft.Json.Linq.JObject>();
            var newInfo2 = jObject3["info"].ToObject<int>();
            var newAction2 = jObject3["action"].ToObject<int>();
            sitcomDilalogWindow.setChoose(1, newAction2, newInfo2);
        }
        if (jObject.Property("choose3") != null)
        {
            var jObject4 = jObject["choose3"].ToObject<Newtonsoft.Json.Linq.JObject>();
            var newInfo3 = jObject4["info"].ToObject<int>();
            var newAction3 = jObject4["action"].ToObject<int>();
            sitcomDilalogWindow.setChoose(2, newAction3, newInfo3);
        }
        // updateUI runs last so that it sees every field set above.
        sitcomDilalogWindow.updateUI();
    }

    private void onQuestionWindowLoadFinish(Window window)
    {
        SitcomQuestionWindow sitcomQuestionWindow = window as SitcomQuestionWindow;
        sitcomQuestionWindow.onChooseAction = onChooseAction;
        var jObject = Newtonsoft.Json.JsonConvert.DeserializeObject(actionData) as Newtonsoft.Json.Linq.JObject;
        // Unlike the dialogue path, both text and texture are read without a presence check, so a
        // question payload needs both.
        sitcomQuestionWindow.textId = jObject["text"].ToObject<int>();
        sitcomQuestionWindow.textureName = jObject["texture"].ToString();
        if (jObject.Property("choose1") != null)
        {
            var jObject2 = jObject["choose1"].ToObject<Newtonsoft.Json.Linq.JObject>();
            var newInfo = jObject2["info"].ToObject<int>();
            var newAction = jObject2["action"].ToObject<int>();
            sitcomQuestionWindow.setChoose(0, newAction, newInfo);
        }
        if (jObject.Property("choose2") != null)
        {
            var jObject3 = jObject["choose2"].ToObject<Newtonsoft.Json.Linq.JObject>();
            var newInfo2 = jObject3["info"].ToObject<int>();
            var newAction2 = jObject3["action"].ToObject<int>();
            sitcomQuestionWindow.setChoose(1, newAction2, newInfo2);
        }
        if (jObject.Property("choose3") != null)
        {
            var jObject4 = jObject["choose3"].ToObject<Newtonsoft.Json.Linq.JObject>();
            var newInfo3 = jObject4["info"].ToObject<int>();
            var newAction3 = jObject4["action"].ToObject<int>();
            sitcomQuestionWindow.setChoose(2, newAction3, newInfo3);
        }
        sitcomQuestionWindow.updateUI();
    }

    /// <summary>
    /// Wired as the dialogue window's skip callback; it continues with the next action in the
    /// sequence.
    /// </summary>
    private void onSkip()
    {
        runNextAction();
    }

    /// <summary>
    /// Receives an action id from either window and hands it to SitcomSystem.instance.activeAction.
    /// </summary>
    private void onChooseAction(int actionId)
    {
        SitcomSystem.instance.activeAction(actionId);
    }
}
