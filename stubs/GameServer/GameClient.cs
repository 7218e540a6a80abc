// Stand-in for the game's server: one connected client. Splits the stream by the packet length (bytes 2-3 of the
// 10-byte prefix), decrypts, runs the handler of the packet id, and writes all the handler's answers in one send.
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using Net;
using zenvodor.protocol;

public class GameClient
{
    readonly GameServer m_Server;
    readonly Socket m_Socket;
    readonly Thread m_Thread;
    readonly List<byte[]> m_Replies = new List<byte[]>();
    readonly yw.YwEncrypt m_Encrypt = new yw.YwEncrypt();
    readonly object m_SendLock = new object();
    bool m_Keyed;

    public readonly int ConnectionIndex;
    public ServerAccount Account;
    public ServerCharacter Character;
    // The account name of the first ReqLogin, awaiting the credential of the second.
    public string PendingAccountName;

    public GameServer Server { get { return m_Server; } }
    public ServerWorld World { get { return m_Server.World; } }

    public GameClient(GameServer server, Socket socket, int connectionIndex)
    {
        m_Server = server;
        m_Socket = socket;
        m_Socket.NoDelay = true;
        ConnectionIndex = connectionIndex;
        m_Thread = new Thread(Run) { IsBackground = true, Name = "GameServer client " + connectionIndex };
    }

    public void Start()
    {
        m_Thread.Start();
    }

    public void Close()
    {
        try { m_Socket.Shutdown(SocketShutdown.Both); } catch (SocketException) { } catch (ObjectDisposedException) { }
        m_Socket.Close();
    }

    // The client's address as RepLogin carries it (network byte order).
    public uint RemoteIp
    {
        get { return BitConverter.ToUInt32(((IPEndPoint)m_Socket.RemoteEndPoint).Address.MapToIPv4().GetAddressBytes(), 0); }
    }

    // Encrypts the packets after this one (the reply that carries the key goes out plain).
    public void SetKey(uint key)
    {
        m_Encrypt.SetKey(key);
        m_Keyed = m_Server.Encrypt;
    }

    // Queues an answer; the answers of one request are written together when its handler returns.
    public void Reply(byte[] packet)
    {
        m_Replies.Add(packet);
    }

    // Sends a packet to this client now, outside its own requests (another player's chat line or mail).
    public void Push(byte[] packet)
    {
        if (m_Keyed)
            m_Encrypt.Encode(packet);
        try
        {
            lock (m_SendLock)
                m_Socket.Send(packet);
        }
        catch (SocketException) { }
        catch (ObjectDisposedException) { }
    }

    void Run()
    {
        byte[] buffer = new byte[8192];
        byte[] stream = new byte[0];
        try
        {
            while (true)
            {
                int count = m_Socket.Receive(buffer);
                if (count <= 0)
                    break;
                byte[] joined = new byte[stream.Length + count];
                Buffer.BlockCopy(stream, 0, joined, 0, stream.Length);
                Buffer.BlockCopy(buffer, 0, joined, stream.Length, count);
                int offset = 0;
                while (joined.Length - offset >= PacketBase.HEAD_SIZE)
                {
                    int length = BitConverter.ToUInt16(joined, offset + 2);
                    if (joined.Length - offset < length)
                        break;
                    byte[] packet = new byte[length];
                    Buffer.BlockCopy(joined, offset, packet, 0, length);
                    offset += length;
                    Dispatch(packet);
                }
                stream = new byte[joined.Length - offset];
                Buffer.BlockCopy(joined, offset, stream, 0, stream.Length);
            }
        }
        catch (SocketException) { }
        catch (ObjectDisposedException) { }
        m_Server.Remove(this);
        m_Socket.Close();
    }

    void Dispatch(byte[] packet)
    {
        if (m_Keyed)
            m_Encrypt.Decode(packet);
        ByteArray bin = new ByteArray(packet);
        PacketBase head = new PacketBase();
        head.FromBin(bin);
        RequestHandler handler = m_Server.GetHandler(head.header);
        if (handler == null)
        {
            Console.Error.WriteLine("GameServer: no handler for request " + head.header + " (" + (EventWebEnum)head.header + ")");
            return;
        }
        bool keyed = m_Keyed;
        lock (World)
            handler(this, bin);
        if (m_Replies.Count == 0)
            return;
        int total = 0;
        foreach (byte[] reply in m_Replies)
            total += reply.Length;
        byte[] data = new byte[total];
        int at = 0;
        foreach (byte[] reply in m_Replies)
        {
            // a reply queued before SetKey (RepEncryptInfo) goes out plain
            if (keyed)
                m_Encrypt.Encode(reply);
            Buffer.BlockCopy(reply, 0, data, at, reply.Length);
            at += reply.Length;
        }
        m_Replies.Clear();
        lock (m_SendLock)
            m_Socket.Send(data);
    }
}
