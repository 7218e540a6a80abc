// State of a level node on the career map.
public enum ECareerMapNodeType
{
    /// <summary>
    /// None is 0, so a node that was never set reads as None.
    /// </summary>
    None,
    Lock,
    UnLock,
    LastUnlock,
    LastLevel,
    Current,
}
