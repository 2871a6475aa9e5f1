using ElviTix.Sociaty;
using UModule.Net;

/// <summary>
/// 捐献派系
/// </summary>
public class SCDonationHandler : IPacketHandler
{
    public int GetOpcode() { return (int)com.elvitix.mo.message.MessageID.SCDonation; }

    public void Handle(Packet data)
    {
        com.elvitix.mo.message.SCDonation packet = data.p as com.elvitix.mo.message.SCDonation;
        if (packet != null && ElviTix.Sociaty.SociatyManager.instance != null)
        {
            // The wire type is mapped to a local donation index before the manager sees it.
            SociatyManager.instance.HandleDoantion(packet.err_code, Donation.IndexOfDonation(packet.type), packet.amount);
            // Listeners are notified after the manager has applied the donation.
            MainToolkit.s_instance.OnRecievedNetMsg(com.elvitix.mo.message.MessageID.SCDonation, packet.err_code, packet);
        }
    }
}
