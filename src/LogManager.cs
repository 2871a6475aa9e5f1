/*
 * Unity component serving as a process-wide logger: the first instance to wake becomes the
 * singleton, deletes the previous log file and starts a ten-second flush timer. Message and
 * warning calls are filtered by module flags, while error, assert and exception calls always go
 * through. Each entry becomes one JSON line of frame, time, type, module and content, is queued
 * and appended to the file, and in debug builds is also echoed to the Unity console. The timer
 * thread and logging threads share the queue and file under one static mutex. The component also
 * records the last sent packet so receives can add to delay and size totals reported on destroy.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using UnityEngine;
using com.elvitix.mo;
using com.elvitix.mo.message;
using System.Timers;
using UModule.Net;

public class LogManager : MonoBehaviour
{
    /// <summary>
    /// One bit per module, so log_module_filter can combine several with bitwise or; an entry
    /// passes when its flag overlaps the filter.
    /// </summary>
    public enum ModuleFilter
    {
        Default       = 0x0001,
        UI            = 0x0002,
        Network       = 0x0004,
        AI            = 0x0008,
        Battle        = 0x0010,
        Effect        = 0x0020,
        Buff          = 0x0040,
        RES           = 0x0080,
        Sitcom        = 0x0100,
        Guide         = 0x0200,
        Update        = 0x0400,
        Attribute     = 0x0800,
        Arena         = 0x1000,
        Chat          = 0x2000,
        Platform      = 0x4000,
        Benchmark     = 0x8000,
        SDK           = 0x10000,
    }

	public static string LogType_Assert = "Assert";
	public static string LogType_Warning = "Warning";
	public static string LogType_Error = "Error";

    // 开启日志文件操作的互斥量
    public static Mutex log_file_operation_mutex = new Mutex();
    // The log file name
    private string log_file_name_ = null;

    public bool write_to_screen;

    public void SetLogFileName(string str)
    {
        log_file_name_ = str;
    }

    public string GetLogFileName()
    {
        return log_file_name_;
    }

    private static LogManager instance_ = null;
    private bool is_debug_version_ = false;
    private Queue<string> write_queue_ = new Queue<string>();
    /// <summary>
    /// Interval is 10000 ms; its Elapsed handler runs on a thread-pool thread, not on Unity's main
    /// thread.
    /// </summary>
    private System.Timers.Timer write_timer_ = new System.Timers.Timer(10000);
    /// <summary>
    /// Captured in Awake so WriteLog can tell whether Time.frameCount may be read; away from the
    /// main thread the frame is logged as 0.
    /// </summary>
    private Thread m_mainThread;

    public static LogManager GetInstance()
    {
        return LogManager.instance_;
    }

    public bool IsDebugVersion
    {
        get { return is_debug_version_; }
    }
    // Whether the debug log is written, under the names callers use.
    public bool GamePrint { get { return IsDebugVersion; } }
    public bool mEnable { get { return IsDebugVersion; } }
    public bool isActiveLogger { get { return IsDebugVersion; } }

    [SerializeField]
    public ModuleFilter log_module_filter;    //日志输出模块过滤器

    /// <summary>
    /// Only the first instance claims the singleton, and later instances do nothing here. Both
    /// branches use the same file under persistentDataPath, but only debug builds add the in-game
    /// log view and turn on console echo. The old file is deleted before the timer starts, so each
    /// run begins with an empty log.
    /// </summary>
    public void Awake()
    {
        if (null == LogManager.instance_)
        {
            LogManager.instance_ = this;
            m_mainThread = Thread.CurrentThread;
            if (Debug.isDebugBuild)
            {
                log_file_name_ = Application.persistentDataPath + "/client.log";
                gameObject.AddComponent<InGameLog>();
                is_debug_version_ = true;
            }
            else
            {
                log_file_name_ = Application.persistentDataPath + "/client.log";
            }
            File.Delete(log_file_name_);
            write_timer_.Enabled = true;
            write_timer_.Elapsed += new ElapsedEventHandler(OnWriteToFile);
            // This line still passes the module filter, so it is dropped unless Default is set in
            // log_module_filter.
            LogMessage("日志文件输出到: " + log_file_name_, ModuleFilter.Default);
        }
    }

    /// <summary>
    /// Flushes anything still queued, then clears the file name so later calls skip the file and
    /// only echo to the console in debug builds.
    /// </summary>
    public void Close()
    {
        OnWriteToFile(null, null);
        log_file_name_ = null;
    }

    /// <summary>
    /// Not module filtered. With a file set, it writes the description if given, then the exception
    /// message and stack trace, as separate error lines; ex is read directly and must be non-null.
    /// </summary>
    public void LogException(string desc, Exception ex, LogManager.ModuleFilter filter = ModuleFilter.Default, UnityEngine.Object context = null)
    {
        if (log_file_name_ != null)
        {
            if (desc != null)
            {
                WriteLog(log_file_name_, desc, LogManager.LogType_Error, filter);
            }
            WriteLog(log_file_name_, ex.Message, LogManager.LogType_Error, filter);
            WriteLog(log_file_name_, ex.StackTrace, LogManager.LogType_Error, filter);
        }

        if (is_debug_version_)
        {
            if (desc != null)
            {
                Debug.LogError("【" + filter + "】：  " + desc, context);
            }
            Debug.LogException(ex, context);
        }
    }

    public void LogMessage(string message, LogManager.ModuleFilter filter = ModuleFilter.Default, UnityEngine.Object context = null)
    {
        // Network (0x4) against a filter of UI|Battle (0x12) gives 0, so nothing is written or
        // echoed.
        if ((log_module_filter & filter) == 0)
        {
            return;
        }
        if (log_file_name_ != null)
        {
            // File lines from LogMessage carry the type Assert, the same as LogAssert.
            WriteLog(log_file_name_, message, LogManager.LogType_Assert, filter);
        }

        if (is_debug_version_)
        {
			// A failure inside the console call is swallowed so it does not reach the caller.
			try
			{
				Debug.Log("【" + filter + "】：  " + message, context);
			}
			catch(Exception e) 
			{
                e.ToString();
            }
        }
    }

    public void LogWarning(string s, LogManager.ModuleFilter filter = ModuleFilter.Default, UnityEngine.Object context = null)
    {
        if ((log_module_filter & filter) == 0)
        {
            return;
        }
        if (log_file_name_ != null)
        {
            WriteLog(log_file_name_, s, LogManager.LogType_Warning, filter);
        }

        if (this.is_debug_version_)
        {
			try
			{
				Debug.LogWarning("【" + filter + "】：  " + s, context);
			}
			catch(Exception e) 
			{
                e.ToString();
            }
        }
    }

    /// <summary>
    /// Errors skip the module filter, so they are written whatever log_module_filter holds.
    /// </summary>
    public void LogError(string s, LogManager.ModuleFilter filter = ModuleFilter.Default, UnityEngine.Object context = null)
    {
        if (log_file_name_ != null)
        {
            WriteLog(log_file_name_, s, LogManager.LogType_Error, filter);
        }

        if (is_debug_version_)
        {
			try
			{
				Debug.LogError("【" + filter + "】：  " + s, context);
			}
			catch(Exception e) 
			{
                e.ToString();
            }
		}
    }

    public void LogAssert(string s, LogManager.ModuleFilter filter = ModuleFilter.Default, UnityEngine.Object context = null)
    {
        if (log_file_name_ != null)
        {
            WriteLog(log_file_name_, s, LogManager.LogType_Assert, filter);
        }

		if (is_debug_version_)
		{
			try
			{
				Debug.Log("【" + filter + "】：  " + s, context);
			}
			catch(Exception e)
			{
				e.ToString();
			}
		}
    }

    /// <summary>
    /// Works in two locked phases: the first builds the JSON line and queues it, the second drains
    /// the whole queue into the file, including lines other threads queued. Between the phases the
    /// timer or another writer may already have drained the queue, in which case this call opens
    /// the file and writes nothing.
    /// </summary>
    public void WriteLog(string file_name, string s, string log_type, LogManager.ModuleFilter parent_module)
    {
        //Use mutex to control the write operation
        LogManager.log_file_operation_mutex.WaitOne();   //Open the right to use the mutex
        //将日志写入系统
        string write_time = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
        string s_type = log_type;

        // 日志解析工具需要按当前格式定义，如果要调整需要同时更新工具
        JObject property = new JObject();
        if (m_mainThread == Thread.CurrentThread)
            property["Frame"] = Time.frameCount;
        else
            property["Frame"] = 0;
        property["Time"] = write_time;
        property["Type"] = s_type;
        property["Module"] = parent_module.ToString();

        // Module is the enum name, or its number when the value matches no single named flag.
        JObject json = new JObject();
        json["Property"] = property;
        json["Content"] = s;

        string str = JsonConvert.SerializeObject(json);
        write_queue_.Enqueue(str);

        // write_to_screen also sends the raw JSON line to the NGUI debug display.
        if(write_to_screen)
        {
            NGUIDebug.Log(str);
        }
        log_file_operation_mutex.ReleaseMutex();

        //写操作
        log_file_operation_mutex.WaitOne();
        // File.AppendText creates the file if it does not exist, as after Awake's delete.
        StreamWriter writer = File.AppendText(log_file_name_);
        string log_string;
        while (write_queue_.Count > 0)
        {
            log_string = write_queue_.Dequeue();
            writer.WriteLine(log_string);
        }

        writer.Close();
        log_file_operation_mutex.ReleaseMutex();
    }

    /// <summary>
    /// Takes the same mutex as the writers so a delete cannot interleave with an append; returns
    /// false when the file is absent.
    /// </summary>
    public bool DeleteLog(string file_name)
    {
        var result = false;

        log_file_operation_mutex.WaitOne();   //申请使用互斥量

        FileInfo file = new FileInfo(file_name);
        if (file.Exists)
        {
            file.Delete();
            result = true;
        }
        log_file_operation_mutex.ReleaseMutex();

        return result;
    }

    /// <summary>
    /// Same bit test as the early return in LogMessage and LogWarning; a combined argument passes
    /// if any one of its flags is enabled.
    /// </summary>
    public bool LogModuleEnabled(ModuleFilter filter)
    {
        return (0 != ((int)log_module_filter & (int)filter));
    }

    public bool IsMainThread()
    {
        return m_mainThread == Thread.CurrentThread;
    }

    /// <summary>
    /// Timer handler, also called directly by Close with null arguments. It returns at once on an
    /// empty queue; otherwise it appends every queued line to the singleton's file under the mutex.
    /// </summary>
    private static void OnWriteToFile(object source, ElapsedEventArgs e)
    {
        if (instance_.write_queue_.Count == 0)
        {
            return;
        }
        LogManager.log_file_operation_mutex.WaitOne();

        //写操作
        StreamWriter writer = File.AppendText(instance_.log_file_name_);
        while (instance_.write_queue_.Count > 0)
        {
            string log_string = instance_.write_queue_.Dequeue();
            writer.WriteLine(log_string);
        }

        writer.Close();
        LogManager.log_file_operation_mutex.ReleaseMutex();
    }

    /// <summary>
    /// OnSendPacket stores the last message id, send time and buffer size, and OnReceivePacket adds
    /// elapsed time and sizes to the running totals.
    /// </summary>
    protected MessageID last_send_mid_;
    protected DateTime last_time_;
    protected int send_packet_sum_;
    protected double send_delay_sum_;
    protected int send_size_;
    protected long receive_size_;

    /// <summary>
    /// Logs the id both by enum name and by number, through LogError so no module filter applies.
    /// </summary>
    public void ShowLastSentMessage()
    {
        if(IsDebugVersion)
        {
            LogError("Last Sent Message: " + last_send_mid_ + "(" + (int)last_send_mid_ + ")");
        }
    }

    public void OnDestroy()
    {
        // Totals go through LogMessage under Benchmark, so they appear only when that flag is in
        // the filter. Averages divide by the packet count: 20 packets with 3000 ms total delay
        // print 150 ms.
        if (IsDebugVersion)
        {
            LogMessage("Total Network Packet Count: " + send_packet_sum_, ModuleFilter.Benchmark);
            LogMessage("Total Network Packet Size: " + receive_size_ / 1024.0 + " kb", ModuleFilter.Benchmark);
            LogMessage("Average Packet Size: " + receive_size_ * 1.0 / send_packet_sum_ + " bytes", ModuleFilter.Benchmark);
            LogMessage("Total Delay Time: " + send_delay_sum_ + " ms", ModuleFilter.Benchmark);
            LogMessage("Average Delay Time: " + send_delay_sum_ / send_packet_sum_ + " ms", ModuleFilter.Benchmark);
        }
    }

    /// <summary>
    /// Only the latest send is kept; a second send before a reply overwrites the time and size that
    /// OnReceivePacket uses.
    /// </summary>
    public void OnSendPacket(Packet packet)
    {
        last_send_mid_ = packet.m_message.getMid();
        last_time_ = DateTime.Now;
        send_size_ = packet.mBuffer.Length;
    }

    public void OnReceivePacket(Packet packet)
    {
        TimeSpan span = DateTime.Now - last_time_;
        double delay = span.TotalMilliseconds;

        // Adds the last sent buffer length plus the length of the received packet's Auther field:
        // a 120-byte send and a 30-length Auther add 150. The delay is measured from the most
        // recent send.
        receive_size_ += send_size_ + packet.Auther.Length;
        send_delay_sum_ += delay;
        send_packet_sum_ ++;
    }
}
