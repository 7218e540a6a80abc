/*
 * InitDataWithCount must come first, since m_ActiveList is null until then. Triggers are then
 * marked with SetActiveTrigger, GetIsActiveTrigger gates the order, and Reset clears the record
 * for another pass.
 */
using UnityEngine;

/// <summary>
/// 记录一个物体按顺序经过了一组触发器中的哪些。
/// </summary>
public class StructTriggerSaveNode
{
    public GameObject m_Target;
    private bool[] m_ActiveList;

    public void InitDataWithCount(int Count)
    {
        m_ActiveList = new bool[Count];
    }

    //前一个触发器已经经过（第一个总是可以）
    public bool GetIsActiveTrigger(int Index)
    {
        // With three triggers, index 2 is accepted only after index 1 has been set.
        return Index == 0 || m_ActiveList[Index - 1];
    }

    public void SetActiveTrigger(int Index)
    {
        m_ActiveList[Index] = true;
    }

    public bool GetIsFinish()
    {
        // Returns true when every flag is set; a count of zero is finished at once.
        for (int i = 0; i < m_ActiveList.Length; ++i)
        {
            if (!m_ActiveList[i])
            {
                return false;
            }
        }
        return true;
    }

    public void Reset()
    {
        for (int i = 0; i < m_ActiveList.Length; ++i)
        {
            m_ActiveList[i] = false;
        }
    }
}
