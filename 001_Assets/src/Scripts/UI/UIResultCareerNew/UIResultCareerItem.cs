/*
 * Reveals one star-condition row on the result screen. Start hides the row, and showView waits the
 * given delay and then fades it in. A lit star hides its sprite, shows the burst effect with a
 * sound after 0.2 s, and brings the sprite back 0.2 s later.
 */
using UnityEngine;

public class UIResultCareerItem : MonoBehaviour {

    public UILabel m_tf;
    public UISprite m_star_sp;
    public TweenAlpha_Extern m_tw;
    public GameObject m_starEff;
    private int m_type;



    // Use this for initialization
    void Start () {
        m_tw.enabled = false;
        gameObject.SetActive(false);
        m_starEff.SetActive(false);
    }

    /** 设置星星类型 0：灰色的 其他：亮的*/
    public void SetStarSprite(int type)
    {
        // showItem reads m_type, so this must be called before the showView delay runs out.
        m_type = type;
        if (type == 0)
        {
            m_star_sp.spriteName = "UIUpdateAccessories_Star_Back";
        }
        else
        {
            m_star_sp.spriteName = "UIUpdateAccessories_Star";
        }
    }

    public void showView(float time)
    {
        Invoke("showItem",time);
    }

    void showItem () {
        gameObject.SetActive(true);
        m_tw.PlayForward();
        m_tw.enabled = true;
        if(m_type != 0)
        {
            m_star_sp.gameObject.SetActive(false);
            Invoke("showStarTw", 0.2f);
        }
    }

    private void showStarTw()
    {
        m_starEff.SetActive(true);
        Invoke("showStar", 0.2f);
        SoundManager.Singleton().m_SoundEffect.Play("UIResultStarExplode", -1.0f);
    }

    private void showStar()
    {
        m_star_sp.gameObject.SetActive(true);
    }
}
