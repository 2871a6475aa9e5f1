/*
 * Window that, once started, puts the version string from GameDefines into its rich-text label;
 * apart from that it only follows the base window lifecycle.
 */
using UnityEngine;
using ElviTix.Communications;
using ElviTix.Communications.Tcp;

public class VersionShowWindow : WindowActor
{
	/// <summary>
	/// 版本文本
	/// </summary>
	public NGUIRichText			m_RequestText;

	public const string UIName = "VersionShowWindow";

	public override string uiName
	{
		get
		{
			return UIName;
		}
	}

	protected override void Start()
	{
		base.Start ();

		m_RequestText.RequestText(GameDefines.ref_instance.VERSION);
	}



	protected override void OnDestroy()
	{
		base.OnDestroy();
	}
}
