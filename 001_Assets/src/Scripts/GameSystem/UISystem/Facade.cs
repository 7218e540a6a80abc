using UnityEngine;

// The event bus for code that is not itself a Controller: one Controller on its own object.
public class Facade : Controller
{
    private static Facade m_Interface;

    public static Facade Singleton()
    {
        if (m_Interface == null)
            m_Interface = new GameObject("Facade").AddComponent<Facade>();
        return m_Interface;
    }
}
