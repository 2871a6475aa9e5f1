/*
 * Plays one of two label tweens according to the mBiographytest option, then loads the Main scene
 * two seconds after Start.
 */
using UnityEngine;
public class BiographySummaryWindow : Window {
	public const string WINDOW_NAME = "BiographySummaryWindow";
	public ButtonAgent mSelKnows;
    public TweenCtrl mLabelIn;
    public TweenCtrl mLabelOut;

	protected override void Start(){
		base.Start ();
        if (DataManager.mInstance.SysOptionData.mBiographytest)
        {
           mLabelIn.Play(new TweenCtrl.PlayMode[1]);
        }
        else
        {
            mLabelOut.Play(new TweenCtrl.PlayMode[1]);
        }
        // Invoke finds backToMain by name.
        Invoke("backToMain",2f);
	}
    private void backToMain()
    {
        SceneManager.GetInstance().loadScene("Main");
    }
}
