/*
 * Plays one of three tween animations on a machine-beast model, chosen by the static showMode. The
 * static curLv and curProg set the model's starting material. In upgrade mode, each forward finish
 * of the tween refreshes the material. Closing after any mode other than 0 asks MachineBeastWindow
 * to show its result again.
 */
using UnityEngine;

public class MachineBeastShow : WindowActor
{

	public const string Name = "MachineBeastShow";

	public TweenCtrl attackTween;
    public TweenCtrl levelDownTween;
    public TweenCtrl upgradeTween;
    public MachineBeastDummy dummy;

	/// <summary>
	/// These statics are read in Start, so they must be set before the window opens. The m_
	/// properties are aliases for the same fields.
	/// </summary>
	public static int showMode = 0;
	public static int curLv = 0;
    public static int curProg = 0;
	public static int m_type { get { return showMode; } set { showMode = value; } }
	public static int m_last_index { get { return curLv; } set { curLv = value; } }
	public static int m_last_body { get { return curProg; } set { curProg = value; } }

	public override string outLinkAddress
	{

		get
		{
			return Name;
		}
	}

	protected override void Start()
	{
		dummy.InitMaterial(curLv,curProg);
		base.Start();
		if(showMode == 2)
        {
            // The callback is attached before Play so that the finish of this run is caught.
            upgradeTween.onFinished = onUpgrade;
        }
        // Mode 0 is level-down, 1 is attack and 2 is upgrade. Any other value plays nothing.
        switch (showMode)
        {
            case 0:
                levelDownTween.Play(default(TweenCtrl.PlayMode));
                break;
            case 1:
                attackTween.Play(default(TweenCtrl.PlayMode));
                break;
            case 2:
                upgradeTween.Play(default(TweenCtrl.PlayMode));
                break;
        }
	}

	protected override void Update()
	{
		
	}

	void onUpgrade(TweenCtrl.PlayMode playMode,bool forward)
	{
		if(forward)
		{
			dummy.UpdateMaterial();
		} 
	}

    protected override bool OnCloseThisClick()
    {
        if (showMode != 0)
        {
            MachineBeastWindow.NeedShowResultAgain = true;
        }
        // Returning true lets the close continue.
        return true;
    }

}
