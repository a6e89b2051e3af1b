using System.Collections.Generic;
using System.IO;
using System.Reflection;

/// <summary>
/// Hands each received frame to the NetReceiver method bound to its opcode, and keeps the
/// requests sent while the link is down until they can go out.
/// </summary>
public class PacketManager : Singleton<PacketManager>
{
    public Queue<Packet> CacheRequestQueue = new Queue<Packet>();
    Dictionary<PacketOpcode, MethodInfo> handlers = new Dictionary<PacketOpcode, MethodInfo>();

    public PacketManager()
    {
        foreach (MethodInfo method in typeof(NetReceiver).GetMethods())
        {
            PacketHandlerAttribute handler = method.GetCustomAttribute<PacketHandlerAttribute>();
            if (handler != null)
            {
                handlers[handler.Opcode] = method;
            }
        }
    }

    public void Dispatch(PacketOpcode opcode, byte[] body)
    {
        MethodInfo method;
        if (!handlers.TryGetValue(opcode, out method))
        {
            return;
        }
        object obj = NetReceiver.GetReceiverData(new MemoryStream(body), opcode);
        if (obj == null)
        {
            return;
        }
        Packet pak = new Packet();
        pak.m_object = obj;
        pak.m_packetType = opcode;
        method.Invoke(Singleton<NetReceiver>.Instance, new object[] { pak });
    }

    public void SendCacheRequestQueue()
    {
        Packet[] cached = CacheRequestQueue.ToArray();
        CacheRequestQueue.Clear();
        foreach (Packet pak in cached)
        {
            Singleton<Globals>.Instance.MGSNetManager.Send(pak);
        }
    }
}
