/*
 * Left-side result row. Awake starts the value label at "0", and ScrollValueTo sets the postfix
 * before counting from one value to another over vTime. ShowFontAnimation spawns the effect prefab
 * as a child at a fixed offset.
 */
using UnityEngine;

public class UIResulItemInfo : PhaseInfomation
{
    /// <summary>
    /// The race result this phase step carries.
    /// </summary>
    public StructResult_Info m_Info;
}
public class UIResultLeftItem : MonoBehaviour
{
    public UILabel m_DescriptionLabel;
    public UILabel m_ValueLabel;
	
    public GameObject m_CreateFontAniObj;

    void Awake()
    {
        m_ValueLabel.text = "0";
    }

    void Start()
    {

    }

    void Update()
    {

    }
    public void ShowFontAnimation()
    {
        NGUITools.SetLayerWithAttach((UnityEngine.Object.Instantiate(m_CreateFontAniObj)) as GameObject, gameObject, new Vector3(-219, 0, 0));
    }

    public void ScrollValueTo(long vFromValue, long vToValue, string vPostfix, float vTime = 0.2f)
    {
        m_ValueLabel.m_PostfixStr = vPostfix;
        m_ValueLabel.SlideToByDuration(vFromValue, vToValue, vTime);
    }
}
