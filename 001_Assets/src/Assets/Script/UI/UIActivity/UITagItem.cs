using UnityEngine;


public class UITagItem : MonoBehaviour
{
    public UILabel m_txt;

    public RegistFunction m_activation_fun;
    public RegistFunction m_change_fun;

    public UIToggle m_uiTog;

    public int tagID;

    void Start()
    {
        m_uiTog.GetComponentInChildren<UILabel>().color = ColorID.TAG_SELECTED;
        m_uiTog.optionCanBeNone = true;
        m_uiTog.canCancelSelect = false;
    }

    public void ShowTag(UITagInfo info)
    {
        tagLabel = info.txt;
        tagID = info.id;
        base.GetComponentInChildren<UIToggledObjects>().activate[0] = info.content;
    }

    #region
    public string tagLabel
    {
        get
        {
            return m_txt.text;
        }
        set
        {
            m_txt.text = value;
        }
    }

    public int group
    {
        get
        {
            return m_uiTog.group;
        }
        set
        {
            m_uiTog.group = value;
        }
    }

    public bool select
    {
        get
        {
            return m_uiTog.value;
        }
        set
        {
            m_uiTog.value = value;
        }
    }
    #endregion


    public void OnChange()
    {
        if (m_change_fun != null)
        {
            m_change_fun(this);
        }
        UILabel lable = UIToggle.current.GetComponentInChildren<UILabel>();
        if (lable != null)
        {
            lable.color = ColorID.TAG_SELECTED;
        }
        if (m_uiTog.value)
        {
            UILabel own_lable = m_uiTog.GetComponentInChildren<UILabel>();
            if (own_lable != null)
            {
                own_lable.color = ColorID.TAG_SELECTED;
            }
            if (m_activation_fun != null)
            {
                m_activation_fun(this);
            }
        }
    }
}
