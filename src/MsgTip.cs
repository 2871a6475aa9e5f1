/// <summary>
/// Results of a message box's buttons under the names the arena windows test: the negative
/// choices (Normal, Cancel) and the positive ones (Bt2, Ok) carry MsgCenter.BtnID's values.
/// </summary>
public class MsgTip
{
    public enum BtnMsgResult
    {
        Normal = 0,
        Bt2 = 1,
        Cancel = 2,
        Ok = 3,
    }
}
