/// <summary>
/// Base for data modules. notify calls the single onDataChanged delegate if one is set.
/// </summary>
public class IData
{
    public delegate void OnDataChanged(int eventId, object arg = null);

    /// <summary>
    /// The event id the player data sends when its switch flags change (the player_functionSwitch
    /// attribute); listeners add a TCallbackEvent to it.
    /// </summary>
    public const int FLAG_INDEX = (int)com.elvitix.mo.message.PlayerAttType.player_functionSwitch;
    
    public OnDataChanged onDataChanged;
    
	public virtual void notify(int eventId, object arg = null)
	{
		if(onDataChanged != null){
			onDataChanged(eventId, arg);
		}
	}

    public virtual void init() { }

    public virtual void deinit() { }

    public virtual void onLogin() { }

    public virtual void onLogout() { }

    public virtual void update() { }
}
