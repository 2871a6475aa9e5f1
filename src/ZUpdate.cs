/*
 * Each job runs on a background thread: it downloads each zip into the persistent Res folder,
 * optionally checks its MD5, extracts it over the existing files and deletes it. Progress goes out
 * as UpdateEventValue objects posted to EventManager under one event name. init must run first so
 * onEvent is registered, and onEvent passes events to the callback given with the latest job.
 */
using System;
using System.IO;
using System.Net.Http;
using System.Security.Cryptography;
using System.Threading;
using UnityEngine;

/// <summary>
/// Downloads resource packages (zip files) from the resource server into
/// Application.persistentDataPath/Res/ and unpacks them there, on a worker thread; progress is
/// handed to the caller's callback on the main thread (through EventManager).
/// </summary>
public class ZUpdate
{
    /// <summary>
    /// Order a job reports: DownConfig once, then per file CalcSize, DownFile for each chunk,
    /// CheckFile, UnzipFile at 0 and at 1; Success or Failure ends the job.
    /// </summary>
    public enum Event
    {
        DownConfig,
        CheckFile,
        CalcSize,
        DownFile,
        UnzipFile,
        Success,
        Failure,
    }

    public class UpdateEventValue
    {
        public Event updateEvent;
        public float process;
        public string text;
        public int wndSize;

        public Event mEvt { get { return updateEvent; } }
        public float percent { get { return process; } }
        public string info { get { return text; } }
        public int args { get { return wndSize; } }
    }

    public delegate void OnUpdate(UpdateEventValue val);

    const string EventName = "ZUpdateEvent";

    string mPlatform;
    string mVersionName;
    int mCurVersion;
    OnUpdate mCallback;
    CancellationTokenSource mCancel;

    public int CurVersion { get { return mCurVersion; } }

    public void init(string platform, string versionName, int curVersion)
    {
        mPlatform = platform;
        mVersionName = versionName;
        mCurVersion = curVersion;
        EventManager.Instance.registEventListener(EventName, onEvent);
    }

    public void deinit()
    {
        EventManager.Instance.unregistEventListener(EventName, onEvent);
        mCallback = null;
    }

    public void cancel()
    {
        // No effect before the first job; a cancelled job stops at its next chunk read and reports
        // Failure with null text.
        if (mCancel != null)
            mCancel.Cancel();
    }

    // Resource bundles from the current version up to targetVersion, one zip a version.
    public void updateAssetBundle(string urlFmt, OnUpdate callback, int targetVersion)
    {
        start(callback, delegate (CancellationToken token)
        {
            // Example: current 3 and target 5 download name.4.zip then name.5.zip; mCurVersion
            // advances after each unpacked file, so a failure leaves it at the last finished
            // version, while PlayerPrefs is saved only after all succeed.
            for (int v = mCurVersion + 1; v <= targetVersion; v++)
            {
                string file = string.Format("{0}.{1}.zip", mVersionName, v);
                download(url(urlFmt, file), file, 0, null, token);
                mCurVersion = v;
            }
            PlayerPrefs.SetInt("Res.Ver", mCurVersion);
        });
    }

    // The base resource package.
    public void downResBaseZip(string urlFmt, OnUpdate callback, string versionName, int size, string md5)
    {
        start(callback, delegate (CancellationToken token)
        {
            string file = "res" + versionName + ".zip";
            download(url(urlFmt, file), file, size, md5, token);
            // The marker file is written only if download returned without throwing.
            File.WriteAllText(ResManager.Path + "res.base", "ok");
        });
    }

    // The rest of the resources of an app version (partial package).
    public void downAssetBundleZip(string urlFmt, OnUpdate callback, string exeVer, int size, string md5)
    {
        start(callback, delegate (CancellationToken token)
        {
            download(url(urlFmt, "android" + exeVer + ".part.zip"), "android" + exeVer + ".part.zip", size, md5, token);
        });
    }

    static string url(string fmt, string file)
    {
        // A fmt holding {0} has the file name put in its place; otherwise one slash joins them, so
        // "base/" and "a.zip" give "base/a.zip".
        return fmt.Contains("{0}") ? string.Format(fmt, file) : fmt.TrimEnd('/') + "/" + file;
    }

    void start(OnUpdate callback, Action<CancellationToken> work)
    {
        mCallback = callback;
        mCancel = new CancellationTokenSource();
        CancellationToken token = mCancel.Token;
        new Thread(delegate ()
        {
            try
            {
                push(Event.DownConfig, 0, null, 0);
                // Any exception from work, including a failed MD5 check or an HTTP error status,
                // lands in the catch below; Success follows only when work returns.
                work(token);
                push(Event.Success, 1, null, 0);
            }
            catch (Exception ex)
            {
                // A cancelled job reports null text instead of the exception's message.
                push(Event.Failure, 0, token.IsCancellationRequested ? null : ex.Message, 0);
            }
        }) { IsBackground = true }.Start();
    }

    void download(string address, string file, int size, string md5, CancellationToken token)
    {
        string dir = Application.persistentDataPath + "/Res/";
        Directory.CreateDirectory(dir);
        string path = dir + file;
        using (HttpClient client = new HttpClient())
        using (HttpResponseMessage resp = client.GetAsync(address, HttpCompletionOption.ResponseHeadersRead, token).Result)
        {
            resp.EnsureSuccessStatusCode();
            // A size above 0 wins; otherwise Content-Length, or 0 when the server sends none,
            // which makes DownFile report progress 0.
            int total = size > 0 ? size : (int)(resp.Content.Headers.ContentLength ?? 0);
            push(Event.CalcSize, 0, null, total);
            using (Stream input = resp.Content.ReadAsStreamAsync().Result)
            using (FileStream output = File.Create(path))
            {
                byte[] buf = new byte[65536];
                int n, done = 0;
                while ((n = input.Read(buf, 0, buf.Length)) > 0)
                {
                    // Checked after each read and before writing, so a cancel stops within one 64
                    // KiB chunk.
                    token.ThrowIfCancellationRequested();
                    output.Write(buf, 0, n);
                    done += n;
                    push(Event.DownFile, total > 0 ? (float)done / total : 0, null, total);
                }
            }
        }
        push(Event.CheckFile, 0, null, 0);
        // Without an md5 the file is unpacked unchecked; CheckFile is still reported.
        if (!string.IsNullOrEmpty(md5))
        {
            using (MD5 hash = MD5.Create())
            using (FileStream fs = File.OpenRead(path))
            {
                if (!BitConverter.ToString(hash.ComputeHash(fs)).Replace("-", "").Equals(md5, StringComparison.OrdinalIgnoreCase))
                    throw new InvalidDataException("md5 mismatch: " + file);
            }
        }
        push(Event.UnzipFile, 0, null, 0);
        // Existing files in Res are overwritten, then the zip is deleted.
        System.IO.Compression.ZipFile.ExtractToDirectory(path, dir, true);
        File.Delete(path);
        push(Event.UnzipFile, 1, null, 0);
    }

    void push(Event evt, float process, string text, int size)
    {
        UpdateEventValue val = new UpdateEventValue();
        val.updateEvent = evt;
        val.process = process;
        val.text = text;
        val.wndSize = size;
        EventManager.Instance.pushEvent(EventName, new object[] { this, val });
    }

    void onEvent(EventManager.EventBase evt)
    {
        object[] v = (object[])evt.value;
        // Every instance posts under the same event name, so events posted by other instances are
        // skipped.
        if (v[0] == this && mCallback != null)
            mCallback((UpdateEventValue)v[1]);
    }
}
