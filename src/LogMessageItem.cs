/*
 * Builds a log entry from a chat message: the optional sender name, then each §-separated segment,
 * whose first digit character gives the element type and the rest its text.
 */
using System;
using UnityEngine;
using static ChatData;

public class LogMessageItem : MessageItem
{
	
	public LogMessageItem ()
	{
	}

	public override void init ()
	{
		string[] sub_list = mMessage.content.Split (new string[]{"§"}, System.StringSplitOptions.RemoveEmptyEntries);
		if(sub_list.Length<1)
			return;
		int type = 0;
		if(!string.IsNullOrEmpty(mMessage.name))
			addItem(ChatData.ElementType.Text,mMessage.name+":");
		foreach(string sub in sub_list)
		{
			type = sub[0]-48;
			addItem((ChatData.ElementType)type,sub.Substring(1));
		}
	}
}
