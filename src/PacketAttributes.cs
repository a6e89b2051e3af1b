using System;

/// <summary>
/// Binds a NetReceiver method to the opcode it handles and the reply type it reads.
/// </summary>
[AttributeUsage(AttributeTargets.Method)]
public class PacketHandlerAttribute : Attribute
{
    public PacketOpcode Opcode;
    public Type PacketType;

    public PacketHandlerAttribute(PacketOpcode opcode, Type packetType)
    {
        Opcode = opcode;
        PacketType = packetType;
    }
}

/// <summary>
/// Marks a NetSender request with its opcode and two sequence flags.
/// </summary>
[AttributeUsage(AttributeTargets.Method)]
public class PacketSequenceAttribute : Attribute
{
    public PacketOpcode Opcode;
    public bool First;
    public bool Second;

    public PacketSequenceAttribute(PacketOpcode opcode, bool first, bool second)
    {
        Opcode = opcode;
        First = first;
        Second = second;
    }
}
