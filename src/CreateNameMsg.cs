/*
 * Runs the create-character-name window. NamePass cleans text as it is typed, the random button
 * fills in a name built from the RandomName table, and OK checks the name with IsLegalName. On
 * success OK stores the name in UIStat and sends CSEnterGame with the region and the player token.
 * OnConfirmName then enters the game when SCEnterGameRet returns code 0. The region is read from
 * UIStat in Start, so Start must run before OK is pressed.
 */
using com.elvitix.mo.message;
using UnityEngine;

public class CreateNameMsg : WindowActor
{
    public class NamePass : IPass<string>
    {
        public string PassTarget(string target)
        {
            if (string.IsNullOrEmpty(target) == false)
            {
                // Each '|', '\' or '/' is replaced by '_' and also collected in fSigns for a
                // warning later. For example, "a/b" becomes "a_b" with fSigns "/".
                string noChars = "|\\/";
                string fSigns = string.Empty;
                for (int i = 0; i < target.Length; ++i)
                {
                    char charactor = target[i];
                    if (noChars.IndexOf(charactor) >= 0)
                    {
                        fSigns += charactor;
                        // Replace swaps one char for another of the same length, so indexing
                        // target by i stays valid after target is rewritten.
                        target = target.Replace(charactor, '_');

                    }


                }
                // A half-width space shows message 309 and is stripped. The method then returns at
                // once, skipping the filter and legality checks for this pass.
                if (target.IndexOf(" ") >= 0)
                {
                    MsgCenter.ShowMessageIgnoreSame(309);
                    target = target.Replace(" ", string.Empty);
                    return target;
                }
                // The same handling applies to the full-width (ideographic) space.
                if (target.IndexOf("　") >= 0)
                {
                    MsgCenter.ShowMessageIgnoreSame(309);
                    target = target.Replace("　", string.Empty);
                    return target;
                }
                // Any filter hit rejects the whole input and clears the field, rather than
                // cleaning it.
                if (Formatter.GetStrFilter ( target , 1 ) != null)
                {
                    MsgCenter.ShowMessage ( 5024 ) ;
                    return string.Empty ;
                }
                // The replaced-character warning is shown only once the text has passed the
                // filter.
                if (string.IsNullOrEmpty(fSigns) == false)
                {
                    MsgCenter.ShowMessageIgnoreSame(310);
                }
                if (!Formatter.CheckNameLegal(target))
                {
                    MsgCenter.ShowMessage(5024);
                    return string.Empty;
                }

            }
            return target;
        }
    }

    public override string winUrl
    {
        get
        {
            return "CreateNameWindow";
        }
    }
    public MobileInput nameInput;
    public ButtonAgent randomBtn;
    public ButtonAgent okBtn;
    private int _region;
    protected override void Start()
    {
        base.Start();
        nameInput.IPass = new NamePass();
        randomBtn.reciever = BtnRandom_Click;
        okBtn.reciever = BtnOK_Click;
        _region = UIStat.Instance.GetValue<int>("regionID");

        nameInput.value = randomName;

    }
    public static string randomName
    {
        get
        {
            // Row counts come from configured constants. Ids are 1-based, so Range(0, max) + 1
            // yields 1..max; with max 100 that gives 1 to 100.
            int maxFirstName = MainToolkit.ConstInteger(37);
            int maxSecondNameMan = MainToolkit.ConstInteger(38);
            int maxSecondNameFeman =MainToolkit.ConstInteger(39);
            int idFirst = UnityEngine.Random.Range(0, maxFirstName) + 1;
            // The integer Range excludes its upper bound, so this returns 0 or 1 with equal odds.
            bool isMale = UnityEngine.Random.Range(0,2) == 0;
            int idSecond = UnityEngine.Random.Range(0, isMale ? maxSecondNameMan : maxSecondNameFeman) + 1;
            ElviTix.TableUtility.RandomName nameFirst = ElviTix.TableUtility.TableManager.GetInstance().GetDataByKey(typeof(ElviTix.TableUtility.RandomName),idFirst) as ElviTix.TableUtility.RandomName;
            ElviTix.TableUtility.RandomName nameSecond = ElviTix.TableUtility.TableManager.GetInstance().GetDataByKey(typeof(ElviTix.TableUtility.RandomName), idSecond) as ElviTix.TableUtility.RandomName;
            // If a drawn id has no row, the missing part is taken from the pool in iteration
            // order. A missing first part takes the first row. A missing second part takes the
            // next row, or the first row when the first part was found.
            if (nameFirst == null || nameSecond == null)
            {
                var maps = ElviTix.TableUtility.TableManager.GetInstance().GetDataPool(typeof(ElviTix.TableUtility.RandomName));
                foreach (var iter in maps.Values)
                {
                    if (nameFirst == null)
                    {
                        nameFirst = iter as ElviTix.TableUtility.RandomName;
                    }
                    else
                    {
                        if (nameSecond == null)
                        {
                             nameSecond = iter as ElviTix.TableUtility.RandomName;
                        }
                        break;
                    }
                }
            }
            if (isMale)
            {
                // The surname comes from the first row, and the given name from the second row's
                // column for the chosen gender.
                return nameFirst.lastName + nameSecond.manName;
            }
            else
            {
                return nameFirst.lastName + nameSecond.femanName;
            }
        }
    }

    void BtnRandom_Click(GameObject btn)
    {
        nameInput.value = randomName;
    }

    void BtnOK_Click(GameObject btn)
    {
        // IsLegalName shows its own message on failure, so a rejected name just stops here.
        if (!IsLegalName(nameInput.value))
        {
            return;
        }

        // PlayerName is read back by OnConfirmName when the server answers.
        UIStat.Instance.SetValue("PlayerName", nameInput.value);

        CSEnterGame msg = PacketDistributed.CreatePacket(MessageID.CSEnterGame) as CSEnterGame;
        msg.name = nameInput.value;
        msg.regionId = _region;
        msg.SetToken(PlayerManager.GetInstance().Token);
        UIStat.Instance.SetValue("newplayer", nameInput.value);
        // The reply to CSEnterGame arrives as SCEnterGameRet and is handed to OnConfirmName.
        MainToolkit.networkInstance.Request(msg, MessageID.SCEnterGameRet, OnConfirmName);
    }
    /// <summary>
    /// Unlike NamePass, this rejects forbidden characters instead of replacing them, and it does
    /// not check spaces. It declares key (or an empty string) in UIParamsPool before the empty-name
    /// and forbidden-character messages, but not before the filter and legality messages.
    /// </summary>
    public static bool IsLegalName(string playerName, string key = null)
    {
        if (string.IsNullOrEmpty(playerName))
        {
            UIParamsPool.Instance.Declare("key", key != null ? key : string.Empty);
            MsgCenter.ShowMessageIgnoreSame(299);
            return false;
        }
        string noChars = "|\\/";
        for (int i = 0; i < playerName.Length; ++i)
        {
            char charactor = playerName[i];
            if (noChars.IndexOf(charactor) >= 0)
            {
                UIParamsPool.Instance.Declare("key", key != null ? key : string.Empty);
                MsgCenter.ShowMessageIgnoreSame(300);
                return false;
            }

        }
        if (Formatter.GetStrFilter ( playerName , 1 ) != null)
        {
            MsgCenter.ShowMessage(5024);
            return false;
        }
        if (!Formatter.CheckNameLegal(playerName))
        {
            MsgCenter.ShowMessage(5024);
            return false;
        }

        return true;
    }

    void OnConfirmName(int code, object msg)
    {
        // Any nonzero code is ignored here and the window stays open.
        if (code == 0)
        {
            GGameGateWay.EnterGame(_region, UIStat.Instance.GetValue<string>("PlayerName"));
        }
    }
}
