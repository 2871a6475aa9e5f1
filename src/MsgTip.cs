/// <summary>
/// Results of a message box's buttons under the names the arena windows test: the negative
/// choices (Normal, Cancel) and the positive ones (Bt2, Ok) carry MsgCenter.BtnID's values.
/// </summary>
public class MsgTip
{
    public enum BtnMsgResult
    {
        Normal = MsgCenter.BtnID.no,
        Bt2 = MsgCenter.BtnID.yes,
        Cancel = MsgCenter.BtnID.cancel,
        Ok = MsgCenter.BtnID.ok,
    }
}
