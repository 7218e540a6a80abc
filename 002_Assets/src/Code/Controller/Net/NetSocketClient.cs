/*
 * Handlers on the shared bus open, write and close the socket, and Update reads it. Receive drains
 * the socket and cuts its bytes into frames in m_Packets; Update then decodes and dispatches them,
 * reports a lost link and reports at most one reply timeout. A send sets m_Sent, m_Answered and
 * m_LastActivity for the next Receive's wait, and m_AwaitReplies holds expected reply ids until a
 * frame with that id is cut.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Net.Sockets;
using UnityEngine;
using zenvodor.protocol;

/**
@brief 与服务器的 TCP 连接
       EVENT_WEB_REQUEST_CONNECT(string[]{ip, port}) 连接, 成功发 EVENT_WEB_CONNECTED, 失败发 EVENT_WEB_CONNECT_TIME_OUT;
       EVENT_WEB_REQUEST_SEND(byte[]) 填写包长 (包头第 2-3 字节), 加密后发送;
       收到的数据按包长拆包, 在 Update (主线程) 中逐包解密并发 EVENT_WEB_DATAREPLAY.
       发出的请求若有同名的返回协议 (kMSGIDX_REQ_X -> kMSGIDX_REP_X), 超过 NetResponseTimer.S_TimeOutMax 秒未返回发 EVENT_WEB_REQUEST_TIME_OUT.
       Update 先等待 (最多 WAIT_MAX_MS 毫秒) 上一帧发出的请求的返回, 使返回总在请求的下一帧到达.
*/
public class NetSocketClient : Controller
{
	private const int CONNECT_TIME_OUT_MS = 5000;
	/// <summary>
	/// Cap on one Receive wait; when it runs out, every pending reply is marked waited, so later
	/// frames no longer wait for it.
	/// </summary>
	private const int WAIT_MAX_MS = 2000;
	/// <summary>
	/// Silence needed after the later of the last traffic and the wait's start before Receive
	/// stops.
	/// </summary>
	private const int WAIT_QUIET_MS = 50;
	/// <summary>
	/// Minimum wait for any data when no tracked reply is pending and nothing has arrived since the
	/// send.
	/// </summary>
	private const int WAIT_FIRST_MS = 300;

	/// <summary>
	/// One expected reply: its id, its request's send time in realtimeSinceStartup, and whether a
	/// full wait was already spent on it.
	/// </summary>
	private class AwaitReply
	{
		public ushort header;
		public float sendTime;
		public bool waited;
	}

	private Socket m_Socket;
	private byte[] m_RecvBuffer = new byte[4096];
	private byte[] m_Stream = new byte[0];
	private Queue<byte[]> m_Packets = new Queue<byte[]>();
	private List<AwaitReply> m_AwaitReplies = new List<AwaitReply>();
	/// <summary>
	/// Set by a send and cleared at the end of the next Receive; only while it is set does Receive
	/// wait.
	/// </summary>
	private bool m_Sent;
	private bool m_Answered;
	/// <summary>
	/// Set by reads, polls or a failed send; Update turns it into Close plus a disconnect event.
	/// </summary>
	private bool m_Closed;
	private Stopwatch m_Clock = Stopwatch.StartNew();
	private long m_LastActivity;

	private void OnEnable()
	{
		base.RegistEvent(GameEvent.WebEvent.EVENT_WEB_REQUEST_CONNECT, OnHandleRequestConnect);
		base.RegistEvent(GameEvent.WebEvent.EVENT_WEB_REQUEST_SEND, OnHandleRequestSend);
		base.RegistEvent(GameEvent.WebEvent.EVENT_WEB_REQUEST_DISCONNECT, OnHandleRequestDisconnect);
	}

	private void OnDisable()
	{
		base.UnRegistEvent(GameEvent.WebEvent.EVENT_WEB_REQUEST_CONNECT, OnHandleRequestConnect);
		base.UnRegistEvent(GameEvent.WebEvent.EVENT_WEB_REQUEST_SEND, OnHandleRequestSend);
		base.UnRegistEvent(GameEvent.WebEvent.EVENT_WEB_REQUEST_DISCONNECT, OnHandleRequestDisconnect);
	}

	private void OnDestroy()
	{
		Close();
	}

	private object OnHandleRequestConnect(object arg)
	{
		string[] address = arg as string[];
		Close();
		GenericsSingleton<yw.YwEncrypt>.Singleton().ClearKey();
		try
		{
			Socket socket = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
			socket.NoDelay = true;
			// Blocks the caller for up to CONNECT_TIME_OUT_MS; a non-numeric port throws into the
			// same catch.
			IAsyncResult result = socket.BeginConnect(address[0], int.Parse(address[1]), null, null);
			if (!result.AsyncWaitHandle.WaitOne(CONNECT_TIME_OUT_MS) || !socket.Connected)
			{
				socket.Close();
				throw new SocketException((int)SocketError.TimedOut);
			}
			socket.EndConnect(result);
			m_Socket = socket;
		}
		catch (Exception e)
		{
			LogManager.Log("connect " + address[0] + ":" + address[1] + " failed: " + e.Message);
			SendEvent(GameEvent.WebEvent.EVENT_WEB_CONNECT_TIME_OUT);
			return null;
		}
		// Cleared only on success, so a link lost earlier does not close this one on the next
		// Update.
		m_Closed = false;
		m_LastActivity = m_Clock.ElapsedMilliseconds;
		SendEvent(GameEvent.WebEvent.EVENT_WEB_CONNECTED);
		return null;
	}

	private object OnHandleRequestSend(object arg)
	{
		byte[] data = arg as byte[];
		if (m_Socket == null || data == null)
		{
			LogManager.LogError("send without connection");
			return null;
		}
		byte[] packet = (byte[])data.Clone();
		ushort header = BitConverter.ToUInt16(packet, 0);
		// Writes the total length low byte first; for example, 300 bytes give 0x2C then 0x01.
		packet[2] = (byte)packet.Length;
		packet[3] = (byte)(packet.Length >> 8);
		if (GlobalConst.IsSocketEncode)
		{
			GenericsSingleton<yw.YwEncrypt>.Singleton().Encode(packet);
		}
		try
		{
			m_Socket.Send(packet);
		}
		catch (SocketException e)
		{
			LogManager.Log("send failed: " + e.Message);
			// Only flags the link; Update closes it and raises the disconnect after dispatching
			// the queued packets.
			m_Closed = true;
			return null;
		}
		EventWebEnum reply;
		// An id with no enum name prints as a number, never contains _REQ_, and so is not timed.
		string name = ((EventWebEnum)header).ToString();
		if (name.Contains("_REQ_") && Enum.TryParse<EventWebEnum>(name.Replace("_REQ_", "_REP_"), out reply))
		{
			AwaitReply tAwait = new AwaitReply();
			tAwait.header = (ushort)reply;
			tAwait.sendTime = Time.realtimeSinceStartup;
			m_AwaitReplies.Add(tAwait);
		}
		m_Sent = true;
		m_Answered = false;
		m_LastActivity = m_Clock.ElapsedMilliseconds;
		return null;
	}

	private object OnHandleRequestDisconnect(object arg)
	{
		if (m_Socket == null)
			return null;
		Close();
		SendEvent(GameEvent.WebEvent.EVENT_WEB_DISCONNECT);
		return null;
	}

	private void Close()
	{
		if (m_Socket != null)
		{
			m_Socket.Close();
			m_Socket = null;
		}
		m_Stream = new byte[0];
		m_Packets.Clear();
		m_AwaitReplies.Clear();
		m_Sent = false;
	}

	private void Update()
	{
		if (m_Socket == null)
			return;

		Receive();

		// m_Socket is checked again because a packet's handler can disconnect through the bus.
		while (m_Packets.Count > 0 && m_Socket != null)
		{
			byte[] packet = m_Packets.Dequeue();
			if (GlobalConst.IsSocketEncode)
			{
				GenericsSingleton<yw.YwEncrypt>.Singleton().Decode(packet);
			}
			SendEvent(GameEvent.WebEvent.EVENT_WEB_DATAREPLAY, packet);
		}

		if (m_Closed && m_Socket != null)
		{
			Close();
			SendEvent(GameEvent.WebEvent.EVENT_WEB_DISCONNECT);
			return;
		}

		for (int i = 0; i < m_AwaitReplies.Count; ++i)
		{
			if (Time.realtimeSinceStartup - m_AwaitReplies[i].sendTime > NetResponseTimer.S_TimeOutMax)
			{
				EventWebEnum reply = (EventWebEnum)m_AwaitReplies[i].header;
				m_AwaitReplies.RemoveAt(i);
				SendEvent(GameEvent.WebEvent.EVENT_WEB_REQUEST_TIME_OUT, reply);
				break;
			}
		}
	}

	/** 读取已到达的数据; 上一帧发过请求时, 等待其返回到达 (没有返回的请求等 WAIT_FIRST_MS 毫秒) 且连接静默 WAIT_QUIET_MS 毫秒 (最多 WAIT_MAX_MS 毫秒) */
	private void Receive()
	{
		long start = m_Clock.ElapsedMilliseconds;
		while (true)
		{
			while (!m_Closed && m_Socket.Available > 0)
			{
				Read();
			}
			if (!m_Closed && m_Socket.Poll(0, SelectMode.SelectRead) && m_Socket.Available == 0)
			{
				m_Closed = true;
			}
			if (!m_Sent || m_Closed)
				break;
			long now = m_Clock.ElapsedMilliseconds;
			bool waiting = m_AwaitReplies.Exists(a => !a.waited);
			if (now - start >= WAIT_MAX_MS)
			{
				m_AwaitReplies.ForEach(a => a.waited = true);
				break;
			}
			// For example, a tracked reply read at 120 ms clears waiting and sets m_Answered, so
			// the loop ends near 170 ms, once 50 ms have passed quietly.
			if (!waiting && (m_Answered || now - start >= WAIT_FIRST_MS) && now - Math.Max(m_LastActivity, start) >= WAIT_QUIET_MS)
				break;
			m_Socket.Poll(1000, SelectMode.SelectRead);
		}
		m_Sent = false;
	}

	private void Read()
	{
		int count;
		try
		{
			count = m_Socket.Receive(m_RecvBuffer);
		}
		catch (SocketException)
		{
			count = 0;
		}
		if (count <= 0)
		{
			m_Closed = true;
			return;
		}
		m_Answered = true;
		m_LastActivity = m_Clock.ElapsedMilliseconds;

		byte[] stream = new byte[m_Stream.Length + count];
		Buffer.BlockCopy(m_Stream, 0, stream, 0, m_Stream.Length);
		Buffer.BlockCopy(m_RecvBuffer, 0, stream, m_Stream.Length, count);

		int offset = 0;
		// Bytes 2-3 give the whole frame's length; a tail shorter than that, for example 10 bytes
		// of a 40-byte frame, stays for the next read.
		while (stream.Length - offset >= PacketBase.HEAD_SIZE)
		{
			int length = BitConverter.ToUInt16(stream, offset + 2);
			// A length under the header size would not advance offset, so framing stops here.
			if (length < PacketBase.HEAD_SIZE || stream.Length - offset < length)
				break;
			byte[] packet = new byte[length];
			Buffer.BlockCopy(stream, offset, packet, 0, length);
			offset += length;
			m_Packets.Enqueue(packet);

			ushort header = BitConverter.ToUInt16(packet, 0);
			// Clears the first request waiting for this id, so duplicate requests are cleared one
			// reply each.
			int index = m_AwaitReplies.FindIndex(a => a.header == header);
			if (index >= 0)
			{
				m_AwaitReplies.RemoveAt(index);
			}
		}
		m_Stream = new byte[stream.Length - offset];
		Buffer.BlockCopy(stream, offset, m_Stream, 0, m_Stream.Length);
	}
}
