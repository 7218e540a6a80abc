/*
 * Holds the rank-range label, bonus label and selection sprite that UIFleetAward fills and toggles
 * for each reward tier.
 */
using zenvodor.app.rank;
using zenvodor.app.scene;
using UnityEngine;

public class UIFleetAwardItem : MonoBehaviour
{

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
