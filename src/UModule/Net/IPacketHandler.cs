namespace UModule.Net
{
    /// <summary>
    /// One handler a reply id: NetworkManager keys each handler by GetOpcode and calls Handle with
    /// the decoded packet.
    /// </summary>
    public interface IPacketHandler
    {
        int GetOpcode();
        void Handle(Packet packet);
    }
}
