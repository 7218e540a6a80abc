// One shared instance of T, made on first use.
public class GenericsSingleton<T> where T : new()
{
    private static T m_Instance;

    public static T Singleton()
    {
        if (m_Instance == null)
            m_Instance = new T();
        return m_Instance;
    }
}
