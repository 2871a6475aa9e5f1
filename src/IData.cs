/// <summary>
/// Base for data modules. notify calls the single onDataChanged delegate if one is set.
/// </summary>
public class IData
{
    public delegate void OnDataChanged(int eventId, object arg = null);
    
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
