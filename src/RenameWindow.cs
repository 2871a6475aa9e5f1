/*
 * Renames either the player or the player's guild after a confirmation dialog that shows the
 * diamond cost. The static renameType must be set before the window is used, because the confirm
 * handler branches on it. A player rename goes as a CSChangePlayerInfo request whose reply is
 * handled by OnChangeOver. A guild rename goes as a gang command through SociatyManager, with no
 * reply handled here.
 */
using com.elvitix.mo.message;
using Newtonsoft.Json.Linq;
using ElviTix.Common;
using ElviTix.Sociaty;
using ElviTix.TableUtility;
using ElviTix.Localization;
using UnityEngine;

public class RenameWindow : WindowActor
{
    public enum RenameType
    {
        PlayerName = 0,
        SocityName = 1
    }

    public const string NAME = "RenameWindow";
    public ButtonAgent _confirm = null;
    public MobileInput namePicker = null;
    private int lowerChangeNameCost = 0;
    private int organizeNameCost = 0;
    
    /// <summary>
    /// Static, so every instance of the window shares one rename type; both properties below read
    /// and write this same field.
    /// </summary>
    private static RenameType renameType;
    public static RenameType renameTypeStatic { get { return renameType; } set { renameType = value; } }
    public static RenameType type { get { return renameType; } set { renameType = value; } }

    public override string name { get { return NAME; } }

    protected override void Start()
    {
        base.Start();

        namePicker.onPass = new CreateNameMsg.NamePass();
        _confirm.onClick = onConfirmClick;

        // Both costs come from the constant table, entries 357 and 358, and are read once when the
        // window starts.
        lowerChangeNameCost = TableManager.GetInstance().GetData<ConstDefinition>(357).ConstIntValue;
        organizeNameCost = TableManager.GetInstance().GetData<ConstDefinition>(358).ConstIntValue;
    }

    void onConfirmClick(GameObject go)
    {
        string name = namePicker.inputValue;

        // An illegal name stops the flow before any dialog is shown.
        if (!CreateNameMsg.IsLegalName(name, null))
            return;
        switch (renameTypeStatic)
        {
            case RenameType.PlayerName:
                // The dialog gets its cost and name as "key=value" arguments and later calls
                // RenamePlayerName with the player's choice.
                MsgCenter.ShowMessage(362, RenamePlayerName, "cost=" + lowerChangeNameCost, "userName=" + name);
                break;
            case RenameType.SocityName:
                MsgCenter.ShowMessage(363, RenameSocityName, "cost=" + organizeNameCost, "userName=" + name);
                break;
            default:
                break;
        }

    }

    bool RenamePlayerName(int result)
    {
        // Results 1 and 3 are treated as confirmation. Every path returns true.
        if (result == 3 || result == 1)
        {
            if (PlayerManager.GetInstance().userdiamond < lowerChangeNameCost )
            {
                MsgCenter.ShowMessage(242);
                return true;
            }
            PlayerManager pm = PlayerManager.GetInstance();
            var packet = PacketDistributed.CreatePacket(MessageID.CSChangePlayerInfo) as CSChangePlayerInfo;
            // The name is read again from the input field when the request is sent, not taken from
            // the value checked at confirm time.
            packet.nick_name = namePicker.inputValue;
            MainToolkit.manager.Request(packet, MessageID.SCChangePlayerInfoRet, OnChangeOver);
        }
        return true;
    }

    bool RenameSocityName(int result)
    {
        if (result == 3 || result == 1)
        {
            // Without the guild network service the rename is dropped with no message.
            if (!SociatyManager.netServiceOk) { return true; }
            if (PlayerManager.GetInstance().userdiamond < organizeNameCost)//钻石不足
            {
                MsgCenter.ShowMessage(242);
                return true;
            }

            JObject sub = new JObject();
            sub.Add("name", namePicker.inputValue);

            GangCMD cmd = new GangCMD();
            // Gang command 19 carries the new name as a JSON object {"name": ...} in strValue.
            cmd.command = 19;
            cmd.strValue = sub.ToString();

            SociatyManager.instance.SendCmd(cmd);
        }

        return true;
    }

    void OnChangeOver(int statusCode, object msgValue)
    {
        if (statusCode == 0)
        {
            // On success the name and the diamond balance are updated locally from the input field
            // and the stored cost, and the window is closed. Any other status code is shown as a
            // message ID.
            PlayerManager.GetInstance().playerName = namePicker.inputValue;
            PlayerManager pm = PlayerManager.GetInstance();
            pm.userdiamond -= lowerChangeNameCost;
            navigator.JumpToWindow(null, JumpType.forback);
        }
        else
            MsgCenter.ShowMessage(statusCode);
    }
}
