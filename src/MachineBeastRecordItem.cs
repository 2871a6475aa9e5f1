/*
 * Fills one grid row for a raise record: the start time as local HH:mm, the member's name looked
 * up in the guild roster, and a localized type text. The name stays empty when the guid is not a
 * current member.
 */
using UnityEngine;
using System;
using ElviTix.Sociaty;
using com.elvitix.mo.message;

public class MachineBeastRecordItem : GridItem
{
    public UILabel mTxtType;
    public UILabel mTxtTime;
    public UILabel mTxtPlayerName;

    public RaiseRecordInfo recordInfo;
    public RaiseRecordInfo m_record_info { get { return recordInfo; } }

    public MachineBeastRecordItem()
	{

	}

    public void InitInfo(RaiseRecordInfo info)
    {
        recordInfo = info;
        DateTime time = JDateTime.MillisecondsToLocalTime(info.startTime);
        string strTime = string.Format("{0:00}:{1:00}", time.Hour, time.Minute);

        string name = string.Empty;
        GangMember member = SociatyManager.sInstance.mSociatyInfo.FindMember(info.guid);
        if (null != member)
        {
            name = member.name;
        }
        // If bit 4 is clear, the value is displayType - 1; otherwise it is 2. For example, 3 gives
        // 2, 1 gives 0, and 5 (bit 4 set) gives 2.
        UIParamsPool.sInstance.Declare("type", ((info.displayType & 4) == 0) ? info.displayType - 1 : 2);
        mTxtPlayerName.mText = name;
        mTxtTime.mText = strTime;
        mTxtType.mText = Strings.DefaultComplateStr(Strings.LookUpDictionary(240431), new object[0]);
    }

}
