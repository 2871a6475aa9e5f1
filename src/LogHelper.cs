/*
 * Static entry points that pass error messages with a module filter to the LogManager singleton
 * when one exists; the UI variants supply the UI filter.
 */
using UnityEngine;

public class LogHelper
{
    public static void Log(string msg, LogManager.ModuleFilter filter = LogManager.ModuleFilter.Default)
    {
        LogManager inst = LogManager.GetInstance();
        if (null != inst) {
        }
    }

    public static void LogError(string msg, LogManager.ModuleFilter filter = LogManager.ModuleFilter.Default)
    {
        LogManager inst = LogManager.GetInstance();
        if (inst) {
            inst.LogError(msg, filter);
        }
    }

    public static void UILog(string msg)
    {
        Log(msg, LogManager.ModuleFilter.UI);
    }

    public static void UILogError(string msg)
    {
        LogError(msg, LogManager.ModuleFilter.UI);
    }
}
