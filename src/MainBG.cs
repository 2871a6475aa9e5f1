/*
 * Shows the child MovStructure's object only while the last window reported through the shared
 * static flag is the main window or none.
 */
using System;
using UnityEngine;

//效果由MOV生成草图后，使用一个个Shader合成，要求该物件的渲染序列必须大于模型层
public class MainBG : MonoBehaviour
{
    static private bool g_FullScreenState;
    private MovStructure m_MovStructure;
    public bool m_AutoHide = true;

    /// <summary>
    /// BG全局状态机，用于控制不会在所有界面显示
    /// </summary>
    public static void NotifyFullScreenChanged(String curWinName)
    {
        g_FullScreenState = String.IsNullOrEmpty(curWinName) || curWinName == "MainWindow";
    }
    // Use this for initialization
    void Start()
    {
        m_MovStructure = this.GetComponentInChildren<MovStructure>();
    }

    // Update is called once per frame
    void LateUpdate()
    {
        // The XOR is true only when the flag and the object's active state differ, so SetActive
        // runs just on a change; with m_AutoHide off the object is left alone.
        if (g_FullScreenState ^ m_MovStructure.gameObject.activeSelf && m_AutoHide)
        {
            m_MovStructure.gameObject.SetActive(g_FullScreenState);
        }
    }

    private void OnDestroy()
    {
    }
}
