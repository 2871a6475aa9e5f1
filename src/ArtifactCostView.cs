/*
 * Shows the money and two items needed for the artifact in ArtifactManager.CrtArtifact against
 * what the player holds, and wires both buttons to submit message 209. With no current artifact it
 * submits 209 straight away instead.
 */
using UnityEngine;

public class ArtifactCostView : AutoBindMono
{
    public ButtonAgent m_BtnBayBaby;

    public ButtonAgent m_BtnGP1;

    public UILabel m_TxtMoney;
    public UILabel m_TxtFullSoul;
    public UILabel m_ImpSoul;
    // Use this for initialization
    void Start()
    {
        var artifactCost = ArtifactManager.CrtArtifact;

        if (artifactCost != null)
        {
            if (m_TxtMoney)
            {
                // Each present label gets the needed amount against the owned amount, with the
                // "[f3586e]" color tag passed to the formatter; a missing label is skipped.
                m_TxtMoney.text = Formatter.FormatFractionNum(artifactCost.CostMoney.Money, (int)PlayerManager.GetInstance().Money, null, null, "[f3586e]");
            }

            int itemCount1 = BagData.instance.CountItem(artifactCost.CostItems.CompleteItemID);
            int itemCount2 = BagData.instance.CountItem(artifactCost.CostItems.DurableItemID);

            if (m_TxtFullSoul)
            {
                m_TxtFullSoul.text = Formatter.FormatFractionNum(artifactCost.CostItems.CompleteItemCount, itemCount1, null, null, "[f3586e]");
            }

            if (m_ImpSoul)
            {
                m_ImpSoul.text = Formatter.FormatFractionNum(artifactCost.CostItems.DurableItemCount, itemCount2, null, null, "[f3586e]");
            }

            if (m_BtnBayBaby)
            {
                m_BtnBayBaby.onClickDelegate = OnSubmit;
            }

            if (m_BtnGP1)
            {
                m_BtnGP1.onClickDelegate = OnSubmit;
            }
        }
        else
        {
            MsgCenter.Submit(209, 0);
        }
    }

    void OnSubmit(GameObject go)
    {
        MsgCenter.Submit(209, 0);
    }
}
