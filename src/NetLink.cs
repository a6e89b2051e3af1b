using System;
using System.IO;
using System.Net.Sockets;
using System.Threading;
using UnityEngine;

/// <summary>
/// One TCP link. On the wire each packet is the body's length and the opcode (four bytes each,
/// little-endian), then the protobuf body. A reader thread only cuts frames and hands them on;
/// whoever handles a frame decrypts it with Crypt. With CryptKey set, each body is XORed with it.
/// </summary>
public class NetLink
{
    public byte[] CryptKey;
    public volatile bool Closed;
    TcpClient client;
    Stream stream;
    Action<NetLink, PacketOpcode, byte[]> onFrame;

    public NetLink(TcpClient client, Action<NetLink, PacketOpcode, byte[]> onFrame)
    {
        this.client = client;
        this.onFrame = onFrame;
        stream = client.GetStream();
        Thread reader = new Thread(ReadFrames);
        reader.IsBackground = true;
        reader.Start();
    }

    public void Send(PacketOpcode opcode, byte[] body)
    {
        byte[] frame = new byte[8 + body.Length];
        BitConverter.GetBytes(body.Length).CopyTo(frame, 0);
        BitConverter.GetBytes((int)opcode).CopyTo(frame, 4);
        Crypt(body).CopyTo(frame, 8);
        try
        {
            lock (stream)
            {
                stream.Write(frame, 0, frame.Length);
            }
        }
        catch (Exception)
        {
            Close();
        }
    }

    public byte[] Crypt(byte[] body)
    {
        byte[] key = CryptKey;
        if (key == null || key.Length == 0)
        {
            return body;
        }
        byte[] result = new byte[body.Length];
        for (int i = 0; i < body.Length; i++)
        {
            result[i] = (byte)(body[i] ^ key[i % key.Length]);
        }
        return result;
    }

    public void Close()
    {
        Closed = true;
        client.Close();
    }

    void ReadFrames()
    {
        byte[] head = new byte[8];
        try
        {
            while (true)
            {
                stream.ReadExactly(head);
                byte[] body = new byte[BitConverter.ToInt32(head, 0)];
                stream.ReadExactly(body);
                onFrame(this, (PacketOpcode)BitConverter.ToInt32(head, 4), body);
            }
        }
        catch (Exception e)
        {
            if (!Closed)
            {
                Debug.Log("link lost: " + e.Message);
            }
        }
        Close();
    }
}
