/// <summary>
/// A request or reply: the protocol message and its opcode.
/// </summary>
public class Packet
{
    public object m_object;
    public PacketOpcode m_packetType;
}
