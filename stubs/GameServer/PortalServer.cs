// Stand-in for the game's platform portal (the web server at PlatformsPortalBase.mURL, "<portal>/pp/..."): it checks the
// channel SDK's session token with the channel (PlatformAccount), answers the login with the game server's address and
// the login token/check that the game server then accepts (LoginHandlers.ReqLogin, portal form), and gives bill numbers.
// Baidu's accounts of a device (/pp/bdsingel_account) are the Baidu user signed in on it. The iPhone package has no
// channel SDK: its accounts (a phone number and a password typed on the game's account page) are the portal's own, an
// unknown one taken at its first login (/getGlobalServers, then /login). A binding (/pp/user_binding) ties the game account
// the player is in (guestId) to the channel user signed in on the SDK, one account to a channel user.
// Plain HTTP/1.0 GET on 127.0.0.1; the answers are the <belravel> documents that PlatformsPortalBase reads.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Security.Cryptography;
using System.Text;
using System.Threading;

public class PortalServer
{
    TcpListener m_Listener;
    int m_GamePort;
    int m_BillCount;
    Dictionary<string, string> m_IOSPasswords = new Dictionary<string, string>();
    Dictionary<string, string> m_Bindings = new Dictionary<string, string>();

    public int Port { get; private set; }

    // The portal's address as the game's portals take it (PlatformsPortalBase.mURL).
    public string URL { get { return "http://127.0.0.1:" + Port + "/portal"; } }

    // Starts listening on a free port; logins are sent on to the game server at gamePort.
    public void Start(int gamePort)
    {
        m_GamePort = gamePort;
        m_Listener = new TcpListener(IPAddress.Loopback, 0);
        m_Listener.Start();
        Port = ((IPEndPoint)m_Listener.LocalEndpoint).Port;
        new Thread(AcceptLoop) { IsBackground = true, Name = "PortalServer accept" }.Start();
    }

    void AcceptLoop()
    {
        while (true)
        {
            TcpClient client;
            try
            {
                client = m_Listener.AcceptTcpClient();
            }
            catch (Exception)
            {
                return;
            }
            new Thread(() => Serve(client)) { IsBackground = true }.Start();
        }
    }

    void Serve(TcpClient client)
    {
        using (client)
        {
            NetworkStream stream = client.GetStream();
            StreamReader reader = new StreamReader(stream, Encoding.ASCII);
            string requestLine = reader.ReadLine();
            string line;
            while (!string.IsNullOrEmpty(line = reader.ReadLine()))
            {
            }
            string body = Answer(requestLine == null ? string.Empty : requestLine.Split(' ')[1]);
            byte[] content = Encoding.UTF8.GetBytes(body);
            byte[] head = Encoding.ASCII.GetBytes("HTTP/1.0 200 OK\r\nContent-Type: text/xml; charset=utf-8\r\nContent-Length: "
                + content.Length + "\r\nConnection: close\r\n\r\n");
            stream.Write(head, 0, head.Length);
            stream.Write(content, 0, content.Length);
        }
    }

    string Answer(string target)
    {
        int q = target.IndexOf('?');
        string path = q < 0 ? target : target.Substring(0, q);
        Dictionary<string, string> query = new Dictionary<string, string>();
        if (q >= 0)
        {
            foreach (string pair in target.Substring(q + 1).Split('&'))
            {
                int eq = pair.IndexOf('=');
                if (eq > 0)
                    query[pair.Substring(0, eq)] = Uri.UnescapeDataString(pair.Substring(eq + 1));
            }
        }
        if (path.EndsWith("/pp/loginGlobal"))
            return Login(query);
        if (path.EndsWith("/pp/user_binding"))
            return Binding(query);
        if (path.EndsWith("/pp/billno"))
            return Bill(query);
        if (path.EndsWith("/pp/bdsingel_account"))
            return BaiduAccounts();
        if (path.EndsWith("/getGlobalServers"))
            return IOSServers(query);
        if (path.EndsWith("/login"))
            return IOSLogin(query);
        return "<belravel><state value=\"-1\"/></belravel>";
    }

    // The channel's session token is one of the query values (its name differs by channel: 360_token, token, sessionid,
    // openkey, ..., or the userName inside the base64 auth, as Baidu's); the channel tells whose it is.
    string Login(Dictionary<string, string> query)
    {
        string name = ChannelUser(query);
        if (name == null)
            return "<belravel><state value=\"-1\"/></belravel>";
        return LoginAnswer(name);
    }

    static string ChannelUser(Dictionary<string, string> query)
    {
        string name = null;
        foreach (string value in query.Values)
        {
            name = PlatformAccount.NameOfToken(value);
            if (name != null)
                break;
        }
        if (name == null && query.ContainsKey("auth"))
            name = PlatformAccount.NameOfToken(AuthUserName(query["auth"]));
        return name;
    }

    // The game account guestId bound to the channel user of the query's session token: -15 when that channel user is
    // bound to another account already; the answer names the channel user, as its login does.
    string Binding(Dictionary<string, string> query)
    {
        string name = ChannelUser(query);
        string guestId;
        if (name == null || !query.TryGetValue("guestId", out guestId) || guestId.Length == 0)
            return "<belravel><state value=\"-1\"/></belravel>";
        lock (m_Bindings)
        {
            string bound;
            if (m_Bindings.TryGetValue(name, out bound) && bound != guestId)
                return "<belravel><state value=\"-15\"/></belravel>";
            m_Bindings[name] = guestId;
        }
        return "<belravel><state value=\"0\" userName=\"" + name + "\" userId=\"" + PlatformAccount.UserIdOf(name) + "\"/></belravel>";
    }

    string LoginAnswer(string name)
    {
        string userId = PlatformAccount.UserIdOf(name);
        return "<belravel><state value=\"0\" gamecheck=\"" + MD5Hex(name + "/check") + "\" userName=\"" + name + "\" userId=\"" + userId
            + "\"/><loginOutside flag=\"1\"/><serverInfo ip=\"127.0.0.1\" port=\"" + m_GamePort + "\" token=\"" + MD5Hex(name + "/token")
            + "\"/></belravel>";
    }

    // The Baidu user signed in on this device: its user id and, as its user name, the session token that the login sends back.
    string BaiduAccounts()
    {
        string account = PlatformAccount.HasTypedAccount()
            ? "<account userId=\"" + PlatformAccount.UserId() + "\" userName=\"" + PlatformAccount.Token() + "\"/>" : string.Empty;
        return "<belravel><state value=\"0\"/><accounts>" + account + "</accounts></belravel>";
    }

    // The iPhone package's server list for an account (userName); with no account there is none to log in with.
    string IOSServers(Dictionary<string, string> query)
    {
        string name;
        if (!query.TryGetValue("userName", out name) || name.Length == 0)
            return "<belravel><state value=\"-1\"/></belravel>";
        return "<belravel><state value=\"0\" logincheck=\"" + MD5Hex(name + "/check") + "\"/><userInfo userName=\"" + name
            + "\"/><servers><rec-server serverRealmID=\"1\" serverName=\"1\"/></servers></belravel>";
    }

    // The iPhone login: auth holds the account, password its password; an unknown account is registered with it.
    string IOSLogin(Dictionary<string, string> query)
    {
        string name = AuthUserName(query.ContainsKey("auth") ? query["auth"] : string.Empty);
        string password = query.ContainsKey("password") ? query["password"] : string.Empty;
        lock (m_IOSPasswords)
        {
            if (string.IsNullOrEmpty(name) || password.Length == 0)
                return "<belravel><state value=\"-1\"/></belravel>";
            if (!m_IOSPasswords.ContainsKey(name))
                m_IOSPasswords[name] = password;
            if (m_IOSPasswords[name] != password)
                return "<belravel><state value=\"-1\"/></belravel>";
        }
        return LoginAnswer(name);
    }

    // "serverRealmID=..&userName=..&hash=.." in base64 (IxvoNoThirdParty.EncodeToBase64): the userName.
    static string AuthUserName(string auth)
    {
        try
        {
            foreach (string pair in Encoding.UTF8.GetString(Convert.FromBase64String(auth)).Split('&'))
            {
                if (pair.StartsWith("userName="))
                    return pair.Substring(9);
            }
        }
        catch (FormatException)
        {
        }
        return null;
    }

    string Bill(Dictionary<string, string> query)
    {
        int bill = Interlocked.Increment(ref m_BillCount);
        return "<belravel><state value=\"0\" billno=\"" + bill + "\" userUID=\"" + (query.ContainsKey("roleID") ? query["roleID"] : "") + "\"/></belravel>";
    }

    static string MD5Hex(string text)
    {
        byte[] hash = MD5.HashData(Encoding.UTF8.GetBytes(text));
        StringBuilder hex = new StringBuilder();
        foreach (byte b in hash)
            hex.Append(b.ToString("x2"));
        return hex.ToString();
    }
}
