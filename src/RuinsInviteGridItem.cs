/*
 * One member row in the ruins team invite list. InitInfo stores the GangMember and fills the name,
 * level and power labels, each only when assigned. The name is memberName plus text 240338,
 * resolved after "online" is declared as 1 or 0. MemberOnlineStatus swaps in the updated member
 * and rebuilds the name. Select toggles the portrait.
 */
using UnityEngine;
using ElviTix.Sociaty;
//废墟组队列表格UI

public class RuinsInviteGridItem : GridItem 
{
	private GangMember _member;
    /// <summary>
    /// Returns the same _member as member.
    /// </summary>
    public GangMember mGangMember { get { return member; } }

    public GangMember member
	{
		get{return _member;}
	}
    public UISprite iconHead;
    public UILabel label_Power;
    public UILabel label_Name;
    public UILabel label_Level;
    public UISprite iconPortrait; 
    public UISprite Kuang;
    public UISprite Left;

	
	public void InitInfo(GangMember tMember)
	{	    
        _member = tMember;
        if (label_Name)
        {
          
            if (tMember.isOnLine)
            {
                UIParamsPool.instance.Declare("online", 1);
            }
            else
            {
                UIParamsPool.instance.Declare("online", 0);
            }
            label_Name.text = _member.memberName + Strings.DefaultComplateStr(Strings.LookUpDictionary(240338));
        }
        if (label_Level)
        {
            label_Level.text = _member.memberLevel.ToString();
        }
        if (label_Power)
        {
            label_Power.text = _member.memberPower.ToString();
        }
	}

    public void Select(bool value,bool iInit = false)
    {
        if (value)
        {
            // Only an initial selection sets Kuang to "Tab_Dis". Deselecting hides the portrait
            // but leaves Kuang unchanged.
            if (iInit)
            {
                GHelper.setSprite(Kuang, "Tab_Dis");
            }
            iconPortrait.gameObject.SetActive(true);
        }
        else
        { 
            iconPortrait.gameObject.SetActive(false);
        }
    }
    /// <summary>
    /// OnMemberOnlineStatus Changed
    /// </summary>

	public void MemberOnlineStatus(GangMember mbr)
    {
        // Unlike InitInfo, label_Name is used without a check here, so it must be assigned.
        _member = mbr;
        if (mbr.isOnLine)
        {
            UIParamsPool.instance.Declare("online", 1);
        }
        else
        {
            UIParamsPool.instance.Declare("online", 0);
        }
        label_Name.text = _member.memberName + Strings.DefaultComplateStr(Strings.LookUpDictionary(240338));
    }
    


}
