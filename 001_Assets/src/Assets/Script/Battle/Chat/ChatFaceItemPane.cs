/*
 * Shows a single face slot whose sprite is named from its id in braces. A click reports that id
 * through ClickFun. Id 0 deactivates the slot.
 */
using UnityEngine;

public class ChatFaceItemPane : Controller
{
    public UIButton m_btn = null;
    public UISprite m_face = null;
    
    private int m_faceId;

    public RegistFunction ClickFun;


    public void setInfo(int faceId)
    {
        if (faceId == 0)
        {
            this.gameObject.SetActive(false);
        }
        else
        {
            this.gameObject.SetActive(true);
            
        }
        m_faceId = faceId;
        // The sprite name is set even for id 0, while the object is inactive.
        m_face.spriteName = "{" + faceId + "}";
    }

    

    void OnEnable()
    {
        // The click handler is attached only while the slot is enabled and cleared in OnDisable,
        // so a slot hidden by setInfo(0) takes no clicks.
        UIEventListener.Get(m_btn.gameObject).onClick = OnBtnClick;
    }

    void OnDisable()
    {
        UIEventListener.Get(m_btn.gameObject).onClick = null;
    }

    void OnBtnClick(GameObject go = null)
    {
        LogManager.Log("btn clicked!");
        if (ClickFun != null)
        {
           ClickFun(m_faceId);
        }
    }
  
}
