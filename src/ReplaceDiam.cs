/*
 * A popup for one gem hole of an equipment item, opened after the static openCellData and
 * NeedHoleIndex have been set. Start closes it when the item is missing or the index is out of
 * range, then loads the mounted gem and a replacement from UpGradeWindow.CheckEquipGemCanReplace
 * and shows both. Unload and Replace each send CSGemMount, with requestType 1 or 2, and disable
 * both buttons while waiting. A successful SCGemMount reply returns to the previous window, and a
 * failed one enables the buttons again.
 */
using UnityEngine;

using com.elvitix.mo.message;

using ElviTix;
using ElviTix.TableUtility;

public class ReplaceDiam : WindowActor
{
    public const string msName = "ReplaceDiam";
    public override string Name { get { return msName; } }

    /// <summary>
    /// 卸下 按钮
    /// </summary>
    public ButtonAgent mBtnUnload = null;
    /// <summary>
    /// 替换 按钮
    /// </summary>
    public ButtonAgent mBtnReplace = null;
    /// <summary>
    /// 装备上去的宝石
    /// </summary>
    public ItemView EquipOnGem = null;
    /// <summary>
    /// 镶嵌的宝石
    /// </summary>
    public ItemView ReplaceOnGem = null;

    /// <summary>
    /// 带替换的装备类
    /// </summary>
    public static BagData.Item openCellData = null;
    /// <summary>
    /// 带替换的宝石
    /// </summary>
    private BagData.Item EquipInGem = null;
    /// <summary>
    /// 替换的宝石
    /// </summary>
    private BagData.Item ReplaceGem = null;

    /// <summary>
    /// 进入界面时指定替换或移除操作的孔位索引
    /// </summary>
    public static int NeedHoleIndex = -1;
    /// <summary>
    /// Aliases for the static fields, so setting selectGem or replaceIndex before opening is the
    /// same as setting openCellData or NeedHoleIndex.
    /// </summary>
    public static BagData.Item selectGem { get { return openCellData; } set { openCellData = value; } }
    public static int replaceIndex { get { return NeedHoleIndex; } set { NeedHoleIndex = value; } }

    protected override void Start()
    {
        base.Start();
        // The index must lie between 0 and the last gem hole, e.g. with 3 holes only 0 to 2 pass.
        if (null == openCellData || false == (openCellData.ItemAttribute.gemArray.Length - 1 >= NeedHoleIndex) || NeedHoleIndex < 0)
        {
            ActionWindowFollow.CloseWindowTotally(msName);
            return;
        }

        EquipInGem = openCellData.ItemAttribute.gemArray[NeedHoleIndex];
        if(null == EquipInGem)
        {
            ActionWindowFollow.CloseWindowTotally(msName);
        }
        
        // The returned array is indexed by hole, and its value at NeedHoleIndex is used to build
        // the replacement item.
        int[] gemItems = UpGradeWindow.CheckEquipGemCanReplace(openCellData);     // 获取可替换的宝石
        ReplaceGem = new BagData.Item(gemItems[NeedHoleIndex]);

        // Both buttons are enabled on each open, because the click handlers disable them while a
        // request is pending.
        mBtnUnload.GetComponent<BoxCollider>().enabled = true;
        mBtnReplace.GetComponent<BoxCollider>().enabled = true;

        mBtnUnload.userData = new UIEventListener.VoidDelegate(BtnUload_Click);
        mBtnReplace.userData = new UIEventListener.VoidDelegate(BtnReplace_Click);

        InitView();
    }

    private void InitView()
    {
        // 显示已经镶嵌的宝石
        if (null != EquipInGem)
        {
            EquipOnGem.gameObject.SetActive(true);
            ItemBase sysitem = TableManager.GetInstance().GetData<ItemBase>(EquipInGem.BaseData.id);
            GHelper.setSprite(EquipOnGem.m_ItemIcon, sysitem.icon);
            GHelper.setSprite(EquipOnGem.m_QualityBox, Formatter.ReflectItemBaseBoxSpr(sysitem));

            EquipOnGem.m_ItemName.text = EquipInGem.itemName;

            TableGem gem = TableManager.GetInstance().GetData<TableGem>(EquipInGem.BaseData.id);
            // Attribute kind and growth are read at position index - 1 of the gem table entry, and
            // the equipment's index is also passed to GetGrowAttributeValue, so index must be at
            // least 1.
            EquipOnGem.m_Descript.text = string.Format("{0}\n+{1}",
                Strings.LookUpDictionary(gem.AttributeKind[openCellData.ItemAttribute.index - 1]),
                Formatter.FormatAttValue(
                (com.elvitix.mo.message.HeroAttType)gem.AttributeKind[openCellData.ItemAttribute.index - 1],
                 ActorData.GetGrowAttributeValue((com.elvitix.mo.message.HeroAttType)gem.AttributeKind[openCellData.ItemAttribute.index - 1], 
                 gem.AttributeGrow[openCellData.ItemAttribute.index - 1], openCellData.ItemAttribute.index))); 
        }

        // 显示待镶嵌的宝石
        if (null != ReplaceGem)
        {
            ReplaceOnGem.gameObject.SetActive(true);
            ItemBase sysitem = TableManager.GetInstance().GetData<ItemBase>(ReplaceGem.BaseData.id);
            GHelper.setSprite(ReplaceOnGem.m_ItemIcon, sysitem.icon);
            GHelper.setSprite(ReplaceOnGem.m_QualityBox, Formatter.ReflectItemBaseBoxSpr(sysitem));

            ReplaceOnGem.m_ItemName.text = ReplaceGem.itemName;

            TableGem gem = TableManager.GetInstance().GetData<TableGem>(ReplaceGem.BaseData.id);
            // The replacement gem is described the same way, so both lines refer to the same
            // attribute position.
            ReplaceOnGem.m_Descript.text = string.Format("{0}\n+{1}",
                Strings.LookUpDictionary(gem.AttributeKind[openCellData.ItemAttribute.index - 1]),
                Formatter.FormatAttValue(
                (com.elvitix.mo.message.HeroAttType)gem.AttributeKind[openCellData.ItemAttribute.index - 1],
                ActorData.GetGrowAttributeValue((com.elvitix.mo.message.HeroAttType)gem.AttributeKind[openCellData.ItemAttribute.index - 1],
                gem.AttributeGrow[openCellData.ItemAttribute.index - 1], openCellData.ItemAttribute.index))); 
        }
    }

    // 卸下宝石
    void BtnUload_Click(GameObject go)
    {
        BagData.Item remItem = openCellData;
        if(remItem)
        {
            CSGemMount sendmsg = PacketDistributed.CreatePacket(com.elvitix.mo.message.MessageID.CSGemMount) as CSGemMount;
            sendmsg.equipProtoID = openCellData.ItemAttribute.id;
            // Unload sends the mounted gem's protoID with no hole index, while replace sends the
            // hole and the new gem's id.
            sendmsg.gemProtoID = EquipInGem.BaseData.protoID;
            sendmsg.requestType = 1;
            mBtnUnload.GetComponent<BoxCollider>().enabled = false;
            mBtnReplace.GetComponent<BoxCollider>().enabled = false;

            MainToolkit.Instance.Request(sendmsg, com.elvitix.mo.message.MessageID.SCGemMount, new MainToolkit.RecieveNetMsgBrodcast(OnRemoveGemOver));
        }
    }

    private void OnRemoveGemOver(int rst, object content)
    {
        // rst 0 means success: the window goes back, the gem inlay panel is refreshed if it is
        // showing, and the selected hero item's attack label is recomputed.
        if (rst == 0)
        {
            ActionWindowFollow.JumpToWindow(null, JumpType.forback, this);
            UpGradeWindow upgradeWindow = WindowManager.Instance.findWindow("UpGradeWindow") as UpGradeWindow;
            if (null != upgradeWindow)
            {
                if (upgradeWindow.mGemInlay.gameObject.activeSelf)
                {
                    upgradeWindow.mGemInlay.InitGemInfo();
                }

                HeroShowGridItem nowShowItem = upgradeWindow.mGrid.SelectItem as HeroShowGridItem;
                if (null != nowShowItem)
                {
                    nowShowItem.Att.text = Mathf.CeilToInt(nowShowItem.ActorData.Attack).ToString();
                }
            }
        }
        else
        {
            // On failure both buttons are enabled again so the action can be retried.
            mBtnUnload.GetComponent<BoxCollider>().enabled = true;
            mBtnReplace.GetComponent<BoxCollider>().enabled = true;
        }
    }

    // 替换宝石
    void BtnReplace_Click(GameObject go)
    {
        BagData.Item equip = openCellData;
        if(equip)
        {
            CSGemMount sendmsg = PacketDistributed.CreatePacket(com.elvitix.mo.message.MessageID.CSGemMount) as CSGemMount;
            sendmsg.equipProtoID = openCellData.ItemAttribute.id;
            sendmsg.gemHoleIndex = NeedHoleIndex;
            sendmsg.gemProtoID = ReplaceGem.BaseData.id;
            sendmsg.requestType = 2;

            // The hole index is stored in UIStat under GEMINDEXHOLE before the request is sent.
            UIStat.Instance.SetValue<int>("GEMINDEXHOLE", NeedHoleIndex);
            mBtnUnload.GetComponent<BoxCollider>().enabled = false;
            mBtnReplace.GetComponent<BoxCollider>().enabled = false;

            MainToolkit.Instance.Request(sendmsg, com.elvitix.mo.message.MessageID.SCGemMount, new MainToolkit.RecieveNetMsgBrodcast(OnEquipGemOver));
        }
    }

    private void OnEquipGemOver(int rst, object content)
    {
        if (rst == 0)
        {
            // Success only returns to the previous window; failure enables the buttons again.
            ActionWindowFollow.JumpToWindow(null, JumpType.forback, this);
        }
        else
        {
            mBtnUnload.GetComponent<BoxCollider>().enabled = true;
            mBtnReplace.GetComponent<BoxCollider>().enabled = true;
        }
    }
}
