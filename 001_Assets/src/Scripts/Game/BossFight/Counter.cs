// Counts things that are under way: Add one when it starts, Remove one when it ends;
// Remove says whether that was the last.
public class Counter
{
    private int m_Count;

    public void Add()
    {
        m_Count++;
    }

    public bool Remove()
    {
        if (m_Count > 0)
            m_Count--;
        return m_Count == 0;
    }
}
