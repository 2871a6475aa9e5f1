/// <summary>
/// Guide progress steps (PlayerManager.guideStep) and guide ids that the slash ball checks.
/// </summary>
public class GuideData
{
	public enum GuideEnum
	{
		GUIDE_STEP_23 = 23,
	}

	public enum GuideShowEnum
	{
		GUIDE_9 = 9,
		GUIDE_10 = 10,
	}
}
