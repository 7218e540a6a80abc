/*
 * Plain holder for a game hint: a state number, a hint type and two untyped payloads, the second
 * defaulting to null.
 */
using UnityEngine;
using System.Xml.Serialization;

public class StructShowGameHint
{
    public int m_HintState;
    public EGameHintType m_HintType;
    public object m_Value;
    public object m_SubValue;
    public StructShowGameHint()
    { }
    public StructShowGameHint(int HintState,EGameHintType HintType,object Value,object SubValue=null)
    {
        m_HintState = HintState;
        m_HintType = HintType;
        m_Value = Value;
        m_SubValue = SubValue;
    }
}
