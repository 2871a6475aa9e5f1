namespace SDKDefines
{
    /// <summary>
    /// A task queued on SDKManager and run in its Update until it is no longer alive.
    /// </summary>
    public interface ISDKTask
    {
        void DoTask();
        bool IsAlive();
    }

    public delegate void SDKCallback<T>(T param);
    public delegate void SDKVoidCallback();
}
