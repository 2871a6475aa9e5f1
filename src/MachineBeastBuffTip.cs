/*
 * Fills a tooltip for one of the machine beast's buffs. It shows the current buff's name, text,
 * icon and level, and a next-tier panel when one exists. Hiding the tooltip takes one click on it.
 */
using UnityEngine;
using ElviTix.Sociaty;

public class MachineBeastBuffTip : MonoBehaviour
{

#region fields
//public fileds
public UILabel mTxtBuffName;
public UILabel mTxtBuffDetail;
public UILabel mTxtBuffLv;
public UILabel mTxtBuffNextDetail;
public UILabel mTxtNextLv;
public UILabel mTxtOpenDetail;
public UISprite mSprBuffIcon;
public UISprite mSprBuffIconNext;
public Transform mTransNow;
public Transform mTransNext;


#endregion

#region properies

#endregion

#region system functions

	void Start ()
	{
	
	}
	

	void Update ()
	{
	
	}
    /// <summary>
    /// Buff indexes 0 to 3 map to fixed sprite names, not in index order. Any other index gives an
    /// empty name.
    /// </summary>
    private string BuffIdx2Icon(int iIndex)
    {
        switch (iIndex)
        {
            case 0:
                {
                    return "general.buff1";
                }
            case 1:
                {
                    return "general.buff4";
                }
            case 2:
                {
                    return "general.buff2";
                }
            case 3:
                {
                    return "general.buff3";
                }
        }
        return string.Empty;
    }
#endregion
#region public functions
    public void ShowBuffInfo(SociatyMachineBeast machine, int index)
    {
        Vector3 v3 = mTransNow.localPosition;
        
        mTxtBuffName.text = Strings.LookUpDictionary(machine.GetBuffName(index));
        mTxtBuffDetail.text = Strings.LookUpDictionary(machine.worldBossInfo.mBuffIntroduce[index]);
        GHelper.setSprite(mSprBuffIcon, BuffIdx2Icon(index));
        GHelper.setSprite(mSprBuffIconNext, BuffIdx2Icon(index));
        // Reads info[0] into the open-detail format, info[1] as the next tier's level and info[2]
        // as its text id. When next-tier data exists, the current panel moves to x = -111 to sit
        // beside it. Without it, the current panel is centred at x = 0 and its level label shows a
        // fixed text.
        int[] info = machine.GetNextBuffDetail(index);
        if (info != null)
        {
            v3.x = -111;
            mTransNow.localPosition = v3;
            mTransNext.gameObject.SetActive(true);
            mTxtBuffNextDetail.text = Strings.LookUpDictionary(info[2]);
            mTxtBuffNextDetail.gameObject.SetActive(true);
            UIParamsPool.GetInstance().Declare("Player_LV", machine.worldBossInfo.mBuffUnlockLevel[index]);
            mTxtBuffLv.text = Strings.DefaultComplateStr(Strings.LookUpDictionary(240133, new string[0]), new object[0]);
            UIParamsPool.GetInstance().Declare("Player_LV", info[1]);
            mTxtNextLv.text = Strings.DefaultComplateStr(Strings.LookUpDictionary(240133, new string[0]), new object[0]);
            mTxtOpenDetail.text = string.Format(Strings.LookUpDictionary(240525, new string[0]), info[0]);
        }
        else
        {
            mTransNext.gameObject.SetActive(false);
            v3.x = 0;
            mTransNow.localPosition = v3;
            mTxtBuffNextDetail.gameObject.SetActive(false);
            mTxtBuffLv.text = Strings.LookUpDictionary(240526, new string[0]);
        }
    }
#endregion

#region private functions

#endregion

#region callbacks


    /// <summary>
    /// Clicking the tooltip hides it; it stays inactive until something else enables it again.
    /// </summary>
    private void OnClick()
    {
        if (gameObject.activeSelf)
        {
            gameObject.SetActive(false);
        }
    }
#endregion
}
