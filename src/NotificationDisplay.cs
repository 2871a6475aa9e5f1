/*
 * Renders one MsgCenter notification in one of two ways: as text, optionally beside an icon
 * sprite, or as a prefab placed under m_PrefabRoot. UpdateNotification is the entry point; it sets
 * the background and then hands off to SetText or SetPrefab. A prefab is built in one of two ways.
 * When the notification carries a component Type, the object is built at once; otherwise it is
 * loaded by resource name through ResManager. Both paths end in OnLoadOver. m_ShowingPrefab is
 * shared between these steps, so a load that finishes after the display has switched to text is
 * thrown away. Unload clears the prefab children and the icon texture.
 */
using UnityEngine;
using System;
using ElviTix;

public class NotificationDisplay : MonoBehaviour
{
    public UILabel m_Text; /// 提示消息
    public UILabel m_IconText; /// 图标上的文本
    public UISprite m_Icon; /// 图标
    public Transform m_PrefabRoot; /// 预制节点
    public TweenCtrl m_Tweener;       ///轮播挂载节点
    public Transform m_Bg;            // 公告背景(按需开启)
    private bool m_ShowingPrefab;     // 当前是否为预制展示

    /// <summary>
    /// 初始化
    /// </summary>
    public void Init()
    {
        enabled = false;
    }

    /// <summary>
    /// 显示新的内容
    /// </summary>
    /// <param name="und"></param>
    public void UpdateNotification(MsgCenter.Notification und)
    {
        // A null notification leaves whatever is currently shown unchanged.
        if (und == null) return;

        if (m_Bg)
        {
            // The background is shown for every notification whose IsLabel is false, whether it is
            // a prefab or text.
            m_Bg.gameObject.SetActive(!und.IsLabel);
        }

        if (und.IsPrefab)
        {
            // 预制内容
            SetPrefab(und);
        }
        else
        {
            // 文字
            SetText(und);
        }
    }

    /// <summary>
    /// 设置预制展示
    /// </summary>
    /// <param name="content_"></param>
    private void SetPrefab(MsgCenter.Notification content_)
    {
        // Set before anything is loaded, so OnLoadOver, which may run later from ResManager, can
        // tell whether a prefab is still wanted.
        m_ShowingPrefab = true;
        if (m_IconText)
        {
            m_IconText.gameObject.SetActive(false);
        }

        if (m_Text)
        {
            m_Text.gameObject.SetActive(false);
        }

        if (m_Icon)
        {
            m_Icon.gameObject.SetActive(false);
        }

        // Without a prefab root nothing is loaded, and all the text widgets stay hidden.
        if (m_PrefabRoot)
        {
            InstantiatePrefabContent(content_);
        }
    }

    /// <summary>
    /// 加载预制
    /// </summary>
    /// <param name="content_"></param>
    private void InstantiatePrefabContent(MsgCenter.Notification content_)
    {
        if (content_.Type != null)
        {
            // 代码内直接生成类
            var go = new GameObject("NTF", new Type[] {content_.Type});
            // The Type path runs synchronously: the object is created with that component and
            // passed straight to OnLoadOver.
            OnLoadOver(go);

        }
        else
        {
            // 以Resource加载，抛出异步
            ResManager.Instance.load(content_.ResName, OnLoadOver);
        }
        
    }

    /// <summary>
    /// 当加载pre完成时
    /// </summary>
    /// <param name="go_"></param>
    /// <param name="param2"></param>
    /// <param name="param3"></param>
    /// <param name="param4"></param>
    private void OnLoadOver(GameObject go_, object param2 = null, object param3 = null, object param4 = null)
    {
        // If SetText ran while the resource was still loading, the loaded object is destroyed
        // instead of being parented.
        if (!m_ShowingPrefab)
        {
            if (go_) Destroy(go_);
            return;
        }

        // Old children are removed first, so the new object replaces earlier prefab content
        // instead of stacking on it.
        m_PrefabRoot.DestoryChildren();
        if (go_ == null)
        {
            // A failed load, seen as a null object, hides the root.
            m_PrefabRoot.gameObject.SetActive(false);
            return;
        }

        go_.ResetGameObj(m_PrefabRoot.transform, "NTF");
        PanelLayer layer = new PanelLayer(go_.transform);
        layer.SetPanelDepth(4000);

        m_PrefabRoot.gameObject.SetActive(go_ != null);
    }

    /// <summary>
    /// 设置文字
    /// </summary>
    /// <param name="und"></param>
    private void SetText(MsgCenter.Notification und)
    {
        // Clearing the flag here makes any resource load still in flight destroy its result in
        // OnLoadOver.
        m_ShowingPrefab = false;

        // With an icon, the content goes to m_IconText next to the sprite. Without one, it goes to
        // m_Text and both icon widgets are hidden.
        if (und.HasIcon)
        {
            if (m_Text)
            {
                m_Text.gameObject.SetActive(false);
            }

            if (m_Icon)
            {
                GHelper.setSprite(m_Icon, und.IconName);
                m_Icon.gameObject.SetActive(true);
            }

            if (m_IconText)
            {
                m_IconText.text = und.Content;
                m_IconText.gameObject.SetActive(true);
            }
        }
        else
        {
            if (m_Text)
            {
                m_Text.text = und.Content;
                m_Text.gameObject.SetActive(true);
            }

            if (m_Icon)
            {
                m_Icon.gameObject.SetActive(false);
            }

            if (m_IconText)
            {
                m_IconText.gameObject.SetActive(false);
            }
        }

        if (m_PrefabRoot)
        {
            // Text mode empties and hides the prefab root, so leftover prefab content never shows
            // beside the text.
            m_PrefabRoot.DestoryChildren();
            m_PrefabRoot.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// 卸载
    /// </summary>
    public void Unload()
    {
        m_PrefabRoot.DestoryChildren();

        // icon 由ngui卸载
        if (m_Icon)
        {
            m_Icon.mainTexture = null;
        }
    }
}
