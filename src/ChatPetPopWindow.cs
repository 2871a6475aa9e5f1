using UnityEngine;

/// <summary>
/// The pop-up that shows one artifact: its name, icon, level and force. It opens from the
/// artifact choice (a second tap on the chosen artifact) with the args "type,quality,level", the
/// three values an Artifact is built from.
/// </summary>
public class ChatPetPopWindow : WindowActor
{
	public const string name = "ChatPetPopWindow";
	const string ARGS_KEY = "CHATPETPOP.ARGS";

	public override string WindowName
	{
		get { return name; }
	}

	public UILabel m_Name;
	public UISprite m_Icon;
	public UILabel m_Level;
	public UILabel m_Force;

	public static void ShowPopInfo(string args, WindowActor.JumpType type, WindowActor from)
	{
		UIStat.Instance.SetValue(ARGS_KEY, args);
		WindowJumper.Instance.JumpToWindow(name, type, from);
		ChatPetPopWindow win = WindowJumper.Instance.GetWindow(name) as ChatPetPopWindow;
		if (win) {
			// The window may already exist, in which case Start does not run again.
			win.LoadPetInfo();
		}
	}

	protected override void Start()
	{
		base.Start();
		LoadPetInfo();
	}

	void LoadPetInfo()
	{
		string args = UIStat.Instance.GetValue<string>(ARGS_KEY);
		int[] values = string.IsNullOrEmpty(args) ? new int[0] : MainToolkit.StringToIntArray(args, ',', false);
		if (values.Length < 3)
			return;
		Artifact artifact = new Artifact(values[0], values[1], values[2]);
		if (m_Name)
			m_Name.text = artifact.Name;
		GHelper.setSprite(m_Icon, artifact.SpriteName);
		if (m_Level)
			m_Level.text = artifact.artifactLevel.ToString();
		if (m_Force)
			m_Force.text = Mathf.CeilToInt(artifact.artifactAttr.force).ToString();
	}
}
