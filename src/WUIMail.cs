/*
 * Shows a scrolling mail list under an NGUI panel, loading mails from ChatData in pages of
 * MaxMail. MailMessageItem children are stacked downward from the container origin, oldest at the
 * top. Public calls and drags only set flags. LateUpdate then repositions items, clamps the
 * container's y to the view, scrolls to the bottom when asked and toggles item visibility, in that
 * order. Update loads another page whenever the list's top reaches the view top. mH holds the
 * summed item height and must follow every add and delete.
 */
using UnityEngine;
using System.Collections.Generic;
using ElviTix;

public class WUIMail : MonoBehaviour
{
    const int MaxMail = 5;

    UIDragObject mDrag;
    /// <summary>
    /// mRTLT.y is the view's upper y bound and mLTLT.y its lower, both in the panel's local space.
    /// </summary>
    Vector3 mLTLT;
    Vector3 mRTLT;
    Transform mTR;
    float mW;
    float mH;
    /// <summary>
    /// Cleared when a page comes back empty, which stops further loading until switchMail.
    /// </summary>
    bool st = true;

    public UnityEngine.Object mailItemPrefab;
    ChatData mChatData;

    /// <summary>
    /// Set from the box type in switchMail, then lowered to the smallest createTime added; passed
    /// to getMails as the paging position.
    /// </summary>
    long mMsgStartIndex;

    bool mBRepositionMsg; // indicates if the message items need to be repositioned in this update
    bool mBResetScroll; // indicates if the UITable needs to be scrolled to bottom in this update
    bool m_bShowHideMsg; // indicates if the message item need show or hide
    
    // indicate whether or not to add a BoxCollider and set the drag component to the GameObject
    public bool setCollider = true;

    void addCollider(float height, float width, float deepth)
    {
        if (!setCollider)
            return;
        
        BoxCollider bc = gameObject.GetComponent<BoxCollider>();
        if (null == bc)
        {
            bc = gameObject.AddComponent<BoxCollider>();
        }
        bc.size = new Vector3(height, width, deepth);

        // The drag moves this transform, vertically only, since the scale's x and z are 0.
        mDrag = NGUITools.AddMissingComponent<UIDragObject>(gameObject);
        mDrag.target = transform;
        mDrag.scale = new Vector3(0,1,0);
    }

    void resizeCollider()
    {
        if (null == collider) return;

        BoxCollider bc = collider as BoxCollider;
        bc.size = new Vector3(mW , mH, 1);
        // The x offset cancels the container's x so the box stays over the view; the y offset
        // centers it on the items, which span from 0 down to -mH.
        bc.center = new Vector3( - mTR.localPosition.x, -mH / 2 , 1);
        collider.enabled = false;
        collider.enabled = true;
    }

    void Awake() {
        mTR = transform;
        mChatData = DataManager.Manager.mailInfo;

        if (null == collider)
        {
            addCollider(1, 1, 1);
        }

        UIPanel panel = NGUITools.FindInParents<UIPanel>(gameObject);
        // View width from the z of the panel's clip range.
        mW = panel.clipRange.z;
        mH = 0;
        Vector3[] c = panel.worldCorners;
        // Corners 0 and 2 are opposite; ableScroll treats mRTLT.y - mLTLT.y as the view height.
        mLTLT = panel.transform.InverseTransformPoint(c[0]);
        mRTLT = panel.transform.InverseTransformPoint(c[2]);

        
    }

    bool ableScroll()
    {
        // True only when the content is taller than the view.
        return mH > (mRTLT.y - mLTLT.y);
    }

    void Update()
    {
        // 滚动到一定位置时, 出现下个数据区块
        if (mTR.localPosition.y <= mRTLT.y)
        {
            // LateUpdate pins a short list to the view top, so this also fires each frame for a
            // short list and keeps loading pages until one comes back empty.
            showMoreItem();
        }
    }
    void LateUpdate() {
        if (mBRepositionMsg) {
            repositionItem();
            m_bShowHideMsg = true;
        }

        // e.g. with view top 200, bottom -200 and mH 600, y is kept within 200..400, so the
        // content's top never drops below the view top and its bottom never rises above the view
        // bottom.
        if (ableScroll())
        {
            if (mTR.localPosition.y < mRTLT.y)
            {
                Vector3 v = mTR.localPosition;
                v.y = mRTLT.y;
                mTR.localPosition = v;
            }
            else if (mTR.localPosition.y - mH > mLTLT.y)
            {
                Vector3 v = mTR.localPosition;
                v.y = mLTLT.y + mH;
                mTR.localPosition = v;
            }
        }
        else
        {
            // Content shorter than the view stays pinned to the top.
            Vector3 v = mTR.localPosition;
            v.y = mRTLT.y;
            mTR.localPosition = v;
        }


        if (mBResetScroll)
        {
            scrollToBottom();
        }

        if (m_bShowHideMsg)
        {
            showHideItem();
        }
    }



        
    void scrollToBottom() {
        // The flag stays set while the content is too short, so it is retried each frame.
        if (!ableScroll()) {
            return;
        }

        Vector3 v = mTR.localPosition;
        // Aligns the content's bottom edge with the view's bottom edge.
        v.y = mLTLT.y + mH;
        mTR.localPosition = v;
        mBResetScroll = false;
    }

    void repositionItem() {
        // Includes inactive children, since hidden items still take space.
        MailMessageItem[] items = GetComponentsInChildren<MailMessageItem>(true);
        System.Array.Sort(items, new MailCompare());
        float accumOffset = 0;
        for (int i = 0, len = items.Length; i < len; ++i) {
            MailMessageItem item = items[i];
            Vector3 v = item.transform.localPosition;
            // e.g. heights 80 and 120 give y 0 and -80.
            v.y = -accumOffset;
            item.transform.localPosition = v;
            accumOffset += item.height;
        }
        resizeCollider();
        mBRepositionMsg = false;
    }

    void showHideItem() {
        MailMessageItem[] items = GetComponentsInChildren<MailMessageItem>(true);
        for (int i = 0, len = items.Length; i < len; ++i) {
            MailMessageItem item = items[i];
            float btmEdge;
            // Position in view space: container y plus item y.
            float topEdge = mTR.localPosition.y + item.transform.localPosition.y;
            btmEdge = topEdge - item.height;
            // Active only when the item overlaps the view; e.g. with bounds 200/-200, a top of 250
            // and height 80 give a bottom of 170, so it stays active.
            item.gameObject.SetActive((btmEdge < mRTLT.y && topEdge > mLTLT.y));
        }
    }
    bool showMoreItem()
    {
        if (!st)
        {
            return false;
        }

        List<ChatData.Mail> mailData = mChatData.getMails(mMsgStartIndex, -MaxMail);
        if (mailData.Count < 1)
        {
            st = false;
            return false;
        }

        // The page is added without scrolling, then the container moves up by the added height so
        // the items already visible stay in place.
        float high = mH;
        showMail(mailData, false);

        float dh = mH - high;

        Vector3 vPos = mTR.localPosition;
        vPos.y = mRTLT.y + dh;
        mTR.localPosition = vPos;

        if (null != mDrag)
            mDrag.CancelMovement();
        return true;
    }
    public void switchMail(int index = 0) {
        // Clears the list and all paging state before loading the first page, which then scrolls
        // to the bottom.
        GHelper.destroyChilds(transform);
        mMsgStartIndex = DataManager.Manager.boxWin.curBoxType;
        mBResetScroll = true;
        st = true;
        mH = 0;
        List<ChatData.Mail> mailData = mChatData.getMails(mMsgStartIndex, -MaxMail);
        showMail(mailData);
    }

    void showMail(List<ChatData.Mail> mails, bool bScroll = true)
    {
        List<ChatData.Mail> showMails = new List<ChatData.Mail>();
        Dictionary<string, ChatData.Mail> battleMail = new Dictionary<string, ChatData.Mail>();


        for (int i = 0, len = mails.Count; i < len; i++)
        {
            if (mails[i].mType == 1)//邮件类型1系统邮件 2战报邮件 3邮件类型后台邮件
            {
                // Splitting drops empty fields, so param indexes count only non-empty ones.
                string[] param = mails[i].msg.Split(new string[] { "|" }, System.StringSplitOptions.RemoveEmptyEntries);
                int beginId = int.Parse(param[0]);

                // These reports are grouped by the third field, and only the one with the latest
                // createTime per key is shown; e.g. createTimes 100 and 150 under one key leave
                // 150.
                if (beginId == 240355)
                {
                    if (!battleMail.ContainsKey(param[2]))
                    {
                        battleMail.Add(param[2], mails[i]);
                    }
                    else if (mails[i].createTime > battleMail[param[2]].createTime)
                    {
                        //always use the latest report
                        battleMail[param[2]] = mails[i];
                    }
                    continue;
                }

            }

            showMails.Add(mails[i]);
        }


        // 只显示最新的
        foreach (ChatData.Mail v in battleMail.Values)
        {
            showMails.Add(v);
        }

        // Grouped reports are added after the other mails; repositionItem later re-sorts
        // everything by createTime.
        for(int i = 0, len = showMails.Count; i < len; ++i)
        {
            addMail(showMails[i], bScroll);
        }
     
    }

    public void addMail(ChatData.Mail mail, bool bScroll = true)
    {
        if (null == mail || null == transform) return;

        // Tracks the smallest createTime shown, for the next page request.
        if (mail.createTime < mMsgStartIndex)
        {
            mMsgStartIndex = mail.createTime;
        }

        GameObject item = Instantiate(mailItemPrefab) as GameObject;
        item.name = mail.createTime.ToString();
        item.transform.parent = transform;
        item.transform.localScale = Vector3.one;
        item.transform.localPosition = Vector3.zero;
        
        MailMessageItem itemScript = item.GetComponent<MailMessageItem>();
        itemScript.mail = mail;
        // Height is counted now; placement waits for repositionItem in LateUpdate.
        mH += itemScript.height;
        mBRepositionMsg = true;

        if (bScroll)
        {
            mBResetScroll = true;
        }
    }

    public void delMail(ChatData.Mail mail)
    {
        if (null == mail) return;

        MailMessageItem[] items = GetComponentsInChildren<MailMessageItem>(true);
        for (int i = 0; i < items.Length; i++)
        {
            // Removes at most one item, the first whose tryDel accepts the id, and subtracts its
            // height.
            if (items[i].tryDel(mail.mailId))
            {
                mH -= items[i].height;
                mBRepositionMsg = true;
                return;
            }
        }
    }

	// called when the UIDraggable component is dragged
	void OnDrag() {
        // check messages' visibilities when dragging the message panel
		m_bShowHideMsg = true;
	}

    class MailCompare : IComparer<MailMessageItem> {
        public int Compare(MailMessageItem x, MailMessageItem y) {
            // Orders by createTime ascending, so the oldest mails sit at the top.
            return x.mail.createTime >= y.mail.createTime ? 1 : -1;
        }
    }
}
