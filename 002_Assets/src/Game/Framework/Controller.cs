/*
 * Keeps one static table from event id to handler list, shared by every Controller. SendEvent
 * calls the listed handlers in registration order, the int overloads cast to uint, and the listen
 * methods are plain registrations. Handlers stay until UnRegistEvent or ClearAllEvent removes
 * them, whether or not their owner still exists.
 */
using System.Collections.Generic;
using UnityEngine;

// The game's base behaviour: every Controller shares one event bus. A sent event reaches every
// function that is registered for its id, as an event or as a listen.
public class Controller : MonoBehaviour
{
    private static Dictionary<uint, List<RegistFunction>> m_EventList = new Dictionary<uint, List<RegistFunction>>();

    public void SendEvent(uint vEventID, object pSender = null)
    {
        List<RegistFunction> tList;
        if (!m_EventList.TryGetValue(vEventID, out tList))
            return;
        // Iterates a copy, so handlers may register or unregister during a send; a handler added
        // mid-send runs from the next send.
        foreach (RegistFunction tFunction in tList.ToArray())
            tFunction(pSender);
    }

    public void RegistEvent(uint vEventID, RegistFunction vFunction)
    {
        List<RegistFunction> tList;
        if (!m_EventList.TryGetValue(vEventID, out tList))
            m_EventList[vEventID] = tList = new List<RegistFunction>();
        // A function added twice runs twice per send; each Remove takes out one copy.
        tList.Add(vFunction);
    }

    public void UnRegistEvent(uint vEventID, RegistFunction vFunction)
    {
        List<RegistFunction> tList;
        if (m_EventList.TryGetValue(vEventID, out tList))
            tList.Remove(vFunction);
    }

    public void SendEvent(int vEventID, object pSender = null)
    {
        SendEvent((uint)vEventID, pSender);
    }

    public void RegistEvent(int vEventID, RegistFunction vFunction)
    {
        RegistEvent((uint)vEventID, vFunction);
    }

    public void UnRegistEvent(int vEventID, RegistFunction vFunction)
    {
        UnRegistEvent((uint)vEventID, vFunction);
    }

    public void RegistListen(uint vEventID, RegistFunction vFunction)
    {
        RegistEvent(vEventID, vFunction);
    }

    public void UnRegistListen(uint vEventID, RegistFunction vFunction)
    {
        UnRegistEvent(vEventID, vFunction);
    }

    public static void ClearAllEvent()
    {
        m_EventList.Clear();
    }
}
