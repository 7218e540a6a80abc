/*
 * Sets up the refit activity panel with id 9. Awake sets that id and calls Init; Start does
 * nothing.
 */
using UnityEngine;

public class UIActivityRefit : UIActivityBase
{
    public UIGrid m_grid;

    public UILabel m_txtTime;

    public UIActivityRefitItem m_itemPrefab;

    #region init

    // Use this for initialization
    void Awake()
    {
        act_id = 9;
        Init();
    }

    void Start()
    {

    }

    #endregion

}
