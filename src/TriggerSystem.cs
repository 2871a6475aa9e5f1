/// <summary>
/// The scene triggers' system, started with the other managers in GRoot.Awake. No trigger is
/// registered before a scene asks for one, so starting it sets nothing up.
/// </summary>
public class TriggerSystem
{
	static TriggerSystem s_Instance;

	public static TriggerSystem instance
	{
		get
		{
			if (s_Instance == null)
			{
				s_Instance = new TriggerSystem();
			}
			return s_Instance;
		}
	}

	public void init()
	{
	}
}
