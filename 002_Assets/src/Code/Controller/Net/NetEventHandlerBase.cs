/*
 * Dispatches raw server packets to per-protocol decoders while the component is enabled. Each
 * data-reply event's first two bytes are read as a protocol id, and the decoder registered for
 * that id is called. A PacketBase result is optionally logged and then re-sent as an event
 * numbered by that id. Subclasses register decoders with SubscribeEventNotify.
 */
using System;
using System.Collections.Generic;
using static GameEvent;
using zenvodor.protocol;

public class NetEventHandlerBase : Controller
{
	public delegate object EventHandleDelegate(byte[] data);

	public bool IsEnableDebugReceiveLog = true;

	protected Dictionary<ushort, EventHandleDelegate> mEventHandlers = new Dictionary<ushort, EventHandleDelegate>();

	protected virtual void OnEnable()
	{
		base.RegistEvent(WebEvent.EVENT_WEB_DATAREPLAY, OnHandleDataReplay);
	}

	protected virtual void OnDisable()
	{
		base.UnRegistEvent(WebEvent.EVENT_WEB_DATAREPLAY, OnHandleDataReplay);
	}

	private object OnHandleDataReplay(object arg)
	{
		byte[] array = arg as byte[];
		if (array == null)
		{
			UnityEngine.Debug.LogError("byteArray == null");
			return null;
		}
		ushort num = BitConverter.ToUInt16(array, 0);
		if (handleSrvMsg(array) != 1)
		{
			UnityEngine.Debug.LogError("The packet  " + num + " not handle.");
		}
		return null;
	}

	/// <summary>
	/// Returns 1 whenever a decoder exists for the id, even if its result is not a packet, and 0
	/// otherwise.
	/// </summary>
	public virtual int handleSrvMsg(byte[] data)
	{
		ushort key = BitConverter.ToUInt16(data, 0);
		if (mEventHandlers.TryGetValue(key, out var value))
		{
			object obj = value(data);
			if (obj is PacketBase packet)
			{
				if (IsEnableDebugReceiveLog)
				{
					GenericsSingleton<Net.NetLog>.Singleton().PrintPacketMember(packet, false);
				}
				SendEvent((uint)key, packet);
			}
			else
			{
				LogManager.Log(obj + " :header = " + key + " is not inherited from zenvodor.protocol.PacketBase");
			}
			return 1;
		}
		return 0;
	}

	public void SubscribeEventNotify(ushort protocol, EventHandleDelegate func)
	{
		// Only one decoder per id is kept: a second registration is logged and ignored.
		if (!mEventHandlers.TryGetValue(protocol, out var _))
		{
			mEventHandlers.Add(protocol, func);
		}
		else
		{
			LogManager.Log("Register Event Handler already exist!");
		}
	}

	public void UnsubscribeEventNotify(ushort protocol, EventHandleDelegate func)
	{
		// Removes by id alone, whichever func is passed.
		if (mEventHandlers.TryGetValue(protocol, out var _))
		{
			mEventHandlers.Remove(protocol);
		}
	}
}
