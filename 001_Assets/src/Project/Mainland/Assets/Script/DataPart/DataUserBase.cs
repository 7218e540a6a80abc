/*
 * Base for user-data controllers, holding an init flag subclasses may read or override.
 */
using UnityEngine;
using static GameEvent;

public class DataUserBase : Controller {

    protected bool m_IsInit = false;

    virtual public bool GetIsInit()
    {
        return m_IsInit;
    }

    virtual public void SetIsInit(bool IsInit)
    {
        m_IsInit = IsInit;
    }
}
