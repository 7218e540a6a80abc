// Stand-in for the game's server: listens on 127.0.0.1, one thread per client, keeps its players in memory for the run
// and answers each request (by its packet id) from that state, in the layouts that the game's packet classes read.
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using Net;

public delegate void RequestHandler(GameClient client, ByteArray bin);

public class GameServer
{
    readonly Dictionary<ushort, RequestHandler> m_Handlers = new Dictionary<ushort, RequestHandler>();
    readonly List<GameClient> m_Clients = new List<GameClient>();
    TcpListener m_Listener;
    Thread m_AcceptThread;
    int m_ConnectionCount;

    public readonly ServerWorld World = new ServerWorld();

    // The packets after RepEncryptInfo are encrypted both ways, as the client does when GlobalConst.IsSocketEncode is set
    // (MainUI's m_IsSocketEncode, true by default).
    public bool Encrypt = true;

    public int Port { get; private set; }

    public GameServer()
    {
        LoginHandlers.Register(this);
        ItemHandlers.Register(this);
        ResultHandlers.Register(this);
        ShopHandlers.Register(this);
        LotteryHandlers.Register(this);
        SocialHandlers.Register(this);
        GarageHandlers.Register(this);
        ActivityHandlers.Register(this);
        FleetHandlers.Register(this);
        ItemGirlHandlers.Register(this);
        SceneHandlers.Register(this);
        TutorialHandlers.Register(this);
        RaceHandlers.Register(this);
        PvpHandlers.Register(this);
        CompetitionHandlers.Register(this);
        ChallengeHandlers.Register(this);
        DebugHandlers.Register(this);
        ProfileHandlers.Register(this);
        RewardHandlers.Register(this);
    }

    public void Handle(ushort header, RequestHandler handler)
    {
        m_Handlers[header] = handler;
    }

    internal RequestHandler GetHandler(ushort header)
    {
        RequestHandler handler;
        m_Handlers.TryGetValue(header, out handler);
        return handler;
    }

    // Starts listening; port 0 picks a free port (see Port).
    public void Start(int port)
    {
        m_Listener = new TcpListener(IPAddress.Loopback, port);
        m_Listener.Start();
        Port = ((IPEndPoint)m_Listener.LocalEndpoint).Port;
        m_AcceptThread = new Thread(AcceptLoop) { IsBackground = true, Name = "GameServer accept" };
        m_AcceptThread.Start();
    }

    public void Stop()
    {
        if (m_Listener == null)
            return;
        m_Listener.Stop();
        m_Listener = null;
        lock (m_Clients)
        {
            foreach (GameClient client in m_Clients)
                client.Close();
            m_Clients.Clear();
        }
        m_AcceptThread.Join();
    }

    void AcceptLoop()
    {
        TcpListener listener = m_Listener;
        while (true)
        {
            Socket socket;
            try
            {
                socket = listener.AcceptSocket();
            }
            catch (SocketException)
            {
                return;
            }
            catch (ObjectDisposedException)
            {
                return;
            }
            GameClient client = new GameClient(this, socket, ++m_ConnectionCount);
            lock (m_Clients)
                m_Clients.Add(client);
            client.Start();
        }
    }

    // The clients connected now.
    public GameClient[] Clients
    {
        get { lock (m_Clients) return m_Clients.ToArray(); }
    }

    internal void Remove(GameClient client)
    {
        lock (m_Clients)
            m_Clients.Remove(client);
    }
}
