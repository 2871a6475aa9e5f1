/*
 * Lets the player redeem a gift exchange code. The OK button reads the typed code and rejects it
 * unless it is made only of ASCII letters and digits. Otherwise it sends the code to the server as
 * a CSGetGiftReward request. OnExchangeOver handles the reply: on success it reveals the reward
 * button and plays the treasure display with the current contents of rewards, and clicking the
 * reward button stops the display and jumps back.
 */
using System.Collections.Generic;
using System.Text.RegularExpressions;
using ElviTix;
using UnityEngine;
using ElviTix.TableUtility;
using com.elvitix.mo.message;

public class GiftBagWindow : WindowActor
{
    public const string WIN_NAME = "GiftBagWindow";

    private const int MSG_EXCHANGE_CODE_NO_CHAR = 5024;

    public ButtonAgent btnOk;
    public MobileInput giftInput;
    public List<TaskReward> rewards = new List<TaskReward>();
    public List<TaskReward> mRewards { get { return rewards; } set { rewards = value; } }


    //领奖
    public ButtonAgent btnReward;
    public TreasureDisplay teaReward;
    public GameObject m_effectRoot;
    private string exchangeString;

    public override string WinName
    {
        get {return WIN_NAME;}
    }

    protected override void Start ()
    {
        base.Start ();
        // The reward button stays hidden until a successful exchange reveals it.
        btnReward.gameObject.SetActive (false);
        btnOk.onClick = BtnOk_Click;
    }

    private void BtnOk_Click (GameObject btnObj)
    {
        exchangeString = giftInput.mInput;

        // Example: "AB12cd" passes, while "ab-12" or an empty string fails, so the player only
        // sees message 5024 and no request is sent.
        if (!IsDigitOrNumber (exchangeString))
        {
            MsgCenter.ShowMessageIgnoreSame (MSG_EXCHANGE_CODE_NO_CHAR);
            return;
        }

        CSGetGiftReward req = PacketDistributed.CreatePacket(MessageID.CSGetGiftReward) as CSGetGiftReward;
        req.exchange_code = exchangeString;
        MainToolkit.network.Request (req, MessageID.SCGetGiftReward, OnExchangeOver);
    }

    public static bool IsDigitOrNumber (string strin)
    {
        // (?i) makes the match case-insensitive, and the ^…+$ anchors require one or more
        // characters, all from 0-9 or a-z, with nothing else in the string.
        if (Regex.IsMatch (strin, @"(?i)^[0-9a-z]+$"))
        {
            return true;
        }

        return false;
    }

    public void OnExchangeOver (int iErrCode, object obj)
    {
        if (iErrCode == 0)
        {
            btnReward.gameObject.SetActive (true);
            btnReward.touchable = true;
            btnReward.onClick = Award_Click;

            // rewards holds what SCGetGiftRewardHandler put there from the server reply.
            teaReward.SetRewards (rewards.ToArray (), false);
            teaReward.StartShow (OpenRewardBox, BoxStateChanged, m_effectRoot, false, null);
            teaReward.OpenBox ();
        }
        else
        {
            // On a nonzero error code, any running reward display is stopped and the reward button
            // is left as it was.
            teaReward.StopShow ();
        }
    }

    /// <summary>
    /// Both callbacks handed to StartShow simply return true whatever state they are given.
    /// </summary>
    private bool OpenRewardBox (bool opened)
    {
        return true;
    }

    private bool BoxStateChanged (bool state)
    {
        return true;
    }

    private void Award_Click (GameObject btnGO)
    {
        teaReward.StopShow ();
        btnReward.gameObject.SetActive (false);
        // The null target with JumpType.forback leads the jump manager back rather than to a named
        // window.
        jumpManager.JumpToWindow (null, WindowActor.JumpType.forback, null, null);
    }
}
