/*
 * Holds the rank label, bonus label and selection sprite of one award row.
 */
using UnityEngine;

public class UIFleet2AwardItem : MonoBehaviour {

    public UILabel m_txtRank;
    public UILabel m_txtBonus;
    public UISprite m_select;

    void Start()
    { 
    }
    void Update()
    { 
    }

    public void ShowInfo()
    { 
    }
}
