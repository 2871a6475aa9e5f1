/*
 * Shows queued messages one at a time, first in first out. pushMessage appends a message and makes
 * the window visible. OnEnable starts the display, and each showMessage call takes the head of the
 * queue or hides the window when the queue is empty. Notify messages advance on a timer after
 * toggleTime seconds. YesNo, Error and Warnning messages wait for a button, whose handler calls
 * the message's callback and then shows the next message.
 */
using System;
using System.Collections.Generic;
using com.alrolia.inf.utility;
using com.alrolia.inf.debug;
using Core;
using UnityEngine;


public class MessageWindow : Window
{
    private class MessageNode
    {
        public string Message;
        public MessageType Type;
        public OnMessageWindowCallback Callback;

        public MessageNode(string msg, MessageType type, OnMessageWindowCallback cb)
        {
            Message = msg;
            Type = type;
            Callback = cb;
        }
    }
    public UIImageButton BtnYes;
    public UIImageButton BtnNo;
    public UIImageButton BtnOk;

    public UILabel NotifyLabel;

    public UILabel ErrorLabel;

    public GameObject notifyNode;
    public GameObject errorNode;

    /// <summary>
    /// Seconds a Notify message stays before the next queued message replaces it.
    /// </summary>
    public float toggleTime = 1.0f;

    /// <summary>
    /// Callback of the message now shown; it is replaced each time a message is shown.
    /// </summary>
    private OnMessageWindowCallback callback;

    private List<MessageNode> lstMessage = new List<MessageNode>();

    public enum MessageType
    {
        Notify = 0,
        Error = 1,
        Warnning = 2,
        YesNo = 3,
    }

    public enum MessageWindowId
    {
        /// <summary>
        /// Starts at 1, so IDNO is 2 and IDOK is 3.
        /// </summary>
        IDYES = 1,
        IDNO,
        IDOK
    }

    public delegate void OnMessageWindowCallback(MessageWindowId id);
    protected override void Awake()
    {
        base.Awake();
        this.LazyLoad = true;

        UIEventListener.Get(BtnYes.gameObject).onClick = onYes;
        UIEventListener.Get(BtnNo.gameObject).onClick = onNo;
        UIEventListener.Get(BtnOk.gameObject).onClick = onOk;

        PanelLayer pl = new PanelLayer(this.transform);
        pl.SetPanelDepth((int)EnumDepth.MessageWindow);
    }
    protected override void OnEnable()
    {
        showMessage();        
    }    

    public  void pushMessage(string message, MessageType type, OnMessageWindowCallback cb=null)
    {
        lstMessage.Add(new MessageNode(message, type, cb));
        // While the window is already visible, the new message waits in the queue behind the
        // current one.
        if (!this.Visible)
        {
            this.Visible = true;
        }
    }

    private void showMessage()
    {
        if (lstMessage.Count == 0)
        {
            this.Visible = false;
            return;
        }

        MessageNode node = lstMessage[0];
        // Removing the head before display means each message is shown once; two queued
        // notifications with toggleTime 1 show for about a second each, then the window hides.
        lstMessage.RemoveAt(0);
        showMessage(node);
        if (node.Type == MessageType.Notify)
        {
            // Only the button handlers call the stored callback; this timer just advances the
            // queue.
            this.Invoke("showMessage", toggleTime);
        }
    }

    private void showMessage(MessageNode node)
    {
        this.callback = node.Callback;
        // Notify uses the notify node only; the other types share the error node and differ only
        // in which buttons are shown.
        switch (node.Type)
        {
            case MessageType.Notify:
                errorNode.SetActive(false);
                notifyNode.SetActive(true);
                NotifyLabel.text = node.Message;
                break;
            case MessageType.YesNo:
                notifyNode.SetActive(false);
                errorNode.SetActive(true);
                BtnYes.gameObject.SetActive(true);
                BtnNo.gameObject.SetActive(true);
                BtnOk.gameObject.SetActive(false);
                ErrorLabel.text = node.Message;
                break;
            case MessageType.Error:
            case MessageType.Warnning:
                notifyNode.SetActive(false);
                errorNode.SetActive(true);
                BtnYes.gameObject.SetActive(false);
                BtnNo.gameObject.SetActive(false);
                BtnOk.gameObject.SetActive(true);
                ErrorLabel.text = node.Message;
                break;
            default:
                break;
        }            
    }
    private void onYes(GameObject caller)
    {
        if (callback != null)
        {
            callback(MessageWindowId.IDYES);
        }

        // Runs after the callback, so a message pushed from inside the callback is already queued
        // and is shown in turn.
        showMessage();      
    }

    private void onNo(GameObject caller)
    {
        if (callback != null)
        {
            callback(MessageWindowId.IDNO);
        }

        showMessage();     
    }

    private void onOk(GameObject caller)
    {
        if (callback != null)
        {
            callback(MessageWindowId.IDOK);
        }

        showMessage();         
    }
}
