/*
 * Fills a message dialog from a MsgCenter.MsgDialog: title, buttons, and content. Content is
 * either a prefab or text shown as rich text, an icon with two overlay sprites, or a plain label.
 * Init must run before UpdateDialog: it caches the default overlay sprite names and the clip panel
 * position, and clears the buttons. Buttons come from m_BtnModel templates. The first use of a
 * template activates the template itself, and later uses clone it into m_BtnBuffer.
 * CleanBtnBuffer, called from Init and Unload, destroys the clones and hides the templates again.
 */
using UnityEngine;

/// <summary>
/// 对话内容显示
/// </summary>
using System.Collections.Generic;
public class DialogDisplay : AutoBindMono
{
    public UILabel m_LabelTitle;
    public UILabel m_LabelTextContent;
    public Transform m_ImageContentRoot;
    public Transform m_PrefabRoot;

	public UILabel lbIconTxt;
	public UISprite spIconImg;
	public UISprite spAtlasA;
	public UISprite spAtlasB;

    /// <summary>
    /// Default "atlas.sprite" names captured in Init. An overlay falls back to these when the
    /// message icon has no cropped variant.
    /// </summary>
    private string _atlasBName = null;
    private string _atlasCName = null;
    private UIPanel panel;
    /// <summary>
    /// Local position of the content clip panel, cached in Init so each text update can restore its
    /// clipping.
    /// </summary>
    private Vector3 panelSceenPos;

    public Transform m_CommonBtnGroup;
    public TweenCtrl m_BtnTween;
    public MapChildrenTrans m_BtnGrid;
    public ButtonAgent[] m_BtnModel;
    public NGUIRichText _labelRichText;
    private Vector3 _textPosition;

    private List<ButtonAgent> m_BtnBuffer = new List<ButtonAgent>();

    // The tween that shows and hides the dialog, on the dialog itself.
    public TweenCtrl dlgTweener { get { return GetComponent<TweenCtrl>(); } }

    public void UpdateDialog(MsgCenter.MsgDialog msg, UIEventListener.VoidDelegate btn_reciever)
    {
        if (msg == null)
        {
            return;
        }
        if (m_CommonBtnGroup)
        {
            // An empty message hides the buttons and, in SetTitle, the title.
            m_CommonBtnGroup.gameObject.SetActive(!msg.isEmpty);
        }
        SetTitle(msg);
        SetBtn(msg, btn_reciever);
        if (msg.isPrefab)
        {
            SetPrefabContent(msg);
        }
        else
        {
            setTextContent(msg);
        }
    }

    void SetTitle(MsgCenter.MsgDialog msg)
    {
        if (m_LabelTitle)
        {
            m_LabelTitle.text = msg.title;
            m_LabelTitle.gameObject.SetActive(!msg.isEmpty);
        }
    }

    void SetPrefabContent(MsgCenter.MsgDialog msg)
    {
        if (m_ImageContentRoot)
        {
            m_ImageContentRoot.gameObject.SetActive(false);
        }
        if (m_PrefabRoot)
        {
            InstantiatePrefabContent(msg);
        }
    }
    
    void InstantiatePrefabContent(MsgCenter.MsgDialog msg)
    {

        // A MonoBehaviour type builds the content at once on a new GameObject. Otherwise the
        // prefab is loaded by URL and arrives through the same callback.
        if (msg.prefabType != null && msg.prefabType.IsSubclassOf(typeof(MonoBehaviour)))
        {
            GameObject prefab = new GameObject("DLG", msg.prefabType);
            OnPrefabLoadOver(prefab);
        }
        else
        {
            ResManager.Instance.load(msg.prefabURL, OnPrefabLoadOver , null , null , null , ResManager.ResideType.None);
        }
    }

    void OnPrefabLoadOver(GameObject prefab, object param1 = null, object param2 = null, object param3 = null)
    {
        ComponentToolkit.ResetGameObj(prefab, m_PrefabRoot, "DLG");
        PanelLayer prefabPanel = new PanelLayer(prefab.transform);
        // Places the content one depth below the message box panel.
        prefabPanel.SetPanelDepth(MsgCenter.msgBox.panelDepth - 1);
        m_PrefabRoot.gameObject.SetActive(prefab != null);
    }

    void setTextContent(MsgCenter.MsgDialog msg)
    {
        if (m_ImageContentRoot)
        {
            m_ImageContentRoot.gameObject.SetActive(true);
        }
        if (m_LabelTextContent)
        {
            Vector3 pos = m_LabelTextContent.transform.localPosition;
            // A label left of _textPosition.x is reset to _textPosition. Otherwise it is moved 0.1
            // to the left on each update.
            if(pos.x < _textPosition.x){
                m_LabelTextContent.transform.localPosition = _textPosition;
            }
            else{
                pos.x = pos.x - 0.1f;
                m_LabelTextContent.transform.localPosition = pos;
            }
        }
        if (panel)
        {
            MainToolkit.ResetPanelClipPosition(panel, panelSceenPos);
        }
        if (msg.isHtml)
        {
            if (_labelRichText)
            {
                _labelRichText.gameObject.SetActive(true);
                _labelRichText.RequestText(msg.content);
            }
            if (m_LabelTextContent)
            {
                m_LabelTextContent.gameObject.SetActive(false);
            }
            if(spIconImg){
                spIconImg.gameObject.SetActive(false);
            }
            if(lbIconTxt){
                lbIconTxt.gameObject.SetActive(false);
            }
            if(spAtlasB){
                spAtlasB.gameObject.SetActive(false);
            }
        }else if(msg.isImage){//图标对话框
            if (_labelRichText)
            {
                _labelRichText.gameObject.SetActive(false);
            }
            if (m_LabelTextContent)
            {
                m_LabelTextContent.gameObject.SetActive(false);
            }
            if (spIconImg)
            {
                spIconImg.gameObject.SetActive(true);
                string iconA, iconB, iconC;
                bool hasCrop;
                msg.GetContentIcon(out iconA, out iconB, out iconC , out hasCrop);
                GHelper.setSprite(spIconImg, iconA);
                if (spAtlasB)
                {
                    // Shown when there is no crop (so the default sprite appears) or when a real
                    // crop name is given. For example, hasCrop true with iconB "none" hides it.
                    spAtlasB.gameObject.SetActive(hasCrop == false || iconB != "none");
                    if (spAtlasB.gameObject.activeSelf)
                    {
                        GHelper.setSprite(spAtlasB, hasCrop ? iconB : _atlasBName); // 当没有CUT过的图时则使用缺省显示
                    }
                }
                if (spAtlasA)
                {
                    spAtlasA.gameObject.SetActive(hasCrop == false || iconC != "none");
                    if (spAtlasA.gameObject.activeSelf)
                    {
                        GHelper.setSprite(spAtlasA, hasCrop ? iconC : _atlasCName); // 当没有CUT过的图时则使用缺省显示
                    }
                }
            }
            if (lbIconTxt)
            {
                lbIconTxt.gameObject.SetActive(true);
                lbIconTxt.text = msg.content;
            }
        }
        else
        {
            if (_labelRichText)
            {
                _labelRichText.gameObject.SetActive(false);
            }
            if (m_LabelTextContent)
            {
                m_LabelTextContent.gameObject.SetActive(true);
                m_LabelTextContent.text = msg.content;
            }
            if(spIconImg){
                spIconImg.gameObject.SetActive(false);
            }
            if(lbIconTxt){
                lbIconTxt.gameObject.SetActive(false);
            }
            if(spAtlasB){
                spAtlasB.gameObject.SetActive(false);
            }
        }
    }
    
    void SetBtn(MsgCenter.MsgDialog msg, UIEventListener.VoidDelegate btn_reciever)
    {

        if (!msg.isEmpty)
        {
            // Each button id chooses both the template to copy and the caption. Every button
            // shares the same click receiver.
            for (int i = 0; i < msg.btn_count; ++i)
            {
                ButtonAgent btn = GetButton(i, msg.GetBtn(i));
                btn.reciever = btn_reciever;
                btn.TryFindComponents();
                btn.text = MsgCenter.BtnTxt((MsgCenter.BtnID)(msg.GetBtn(i)));
            }
            m_BtnGrid.enabled = true;
        }
    }

    /// <summary>
    /// Maps a button id to a template: id 1 uses template 1, id 3 uses template 2, and any other id
    /// uses template 0.
    /// </summary>
    private int BtnModelIndex(int idx)
    {
        int msgIndex = idx;
        switch (msgIndex)
        {
            case 1:
                {
                    return 1;
                }
            case 3:
                {
                    return 2;
                }
            default:
                {
                    return 0;
                }

        }
    }

    private ButtonAgent GetButton(int index, int msg)
    {
        ButtonAgent model = this.m_BtnModel[BtnModelIndex(msg)];
        // An active template is already in use in this dialog, so a copy is made and tracked for
        // later destruction.
        if (model.gameObject.activeSelf)
        {
            GameObject btn = ComponentToolkit.Instantiate(m_BtnGrid.transform, "btn" + index, model.gameObject);
            model = btn.GetComponent<ButtonAgent>();
            m_BtnBuffer.Add(model);
        }
        else
        {
            model.gameObject.name = "btn" + index;
            model.gameObject.SetActive(true);
        }
        return model;
    }

    private void CleanBtnBuffer()
    {
        // Walks backward so that RemoveAt does not shift entries still to be visited.
        for (int i = m_BtnBuffer.Count - 1; i >= 0; --i)
        {
            GameObject model = m_BtnBuffer[i].gameObject;
            GameObject.Destroy(model);
            m_BtnBuffer.RemoveAt(i);
        }
        // Templates are hidden so the next dialog reuses them before making any copies.
        for (int i = 0; i < m_BtnModel.Length; ++i)
        {
            m_BtnModel[i].gameObject.SetActive(false);
        }
    }

	public void Init()
	{
		if (string.IsNullOrEmpty(_atlasCName) && spAtlasA && spAtlasA.atlas)
		{
			_atlasCName = spAtlasA.atlas.name + "." + spAtlasA.spriteName;
		}
		if (string.IsNullOrEmpty(_atlasBName) && spAtlasB && spAtlasB.atlas)
		{
			_atlasBName = spAtlasB.atlas.name + "." + spAtlasB.spriteName;
		}
        if(!panel){
           // The panel is looked up only once, and m_ImageContentRoot must be assigned by the time
           // Init runs.
           panel = m_ImageContentRoot.GetComponent<UIPanel>();
            if(panel){
                panelSceenPos = panel.transform.localPosition;
            }
        }

        CleanBtnBuffer();
	}

	public void Unload()
	{
		ComponentToolkit.DestoryChildren(m_PrefabRoot , false);

		if (spIconImg)
		{
			spIconImg.atlas = null;
		}

        CleanBtnBuffer();
	}
}
