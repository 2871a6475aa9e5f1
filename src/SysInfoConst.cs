/// <summary>
/// The system values asked for when entering the game; the reply's handler reads them as the
/// server time and the server's opening time (com.elvitix.mo.message.SysInfoID).
/// </summary>
public enum SysInfoConst
{
	note = com.elvitix.mo.message.SysInfoID.sysinfo_time,
	announcement = com.elvitix.mo.message.SysInfoID.sysinfo_server_opentime,
}
