/*
 * Offers three quality levels. Each button handler saves its level in GlobalValueManager, then
 * RefreshSwitch redraws from the saved value. It turns on the matching toggle and hides the
 * background at that same index while showing the other two.
 */
using UnityEngine;


public class UISetting_Image : MonoBehaviour 
{
	/*品质*/
	public UIToggle[] 			m_QualitySwitch = new UIToggle[3];
	public GameObject[]         m_Bg = new GameObject[3];
	// Use this for initialization
	void Start () 
	{
        RefreshSwitch();
	}

    public void OnQualityControlChange0()
    {
        GlobalValueManager.SetGlobalQuality((int)GlobalConst.EQuality.LOW);
        // Redrawing from the saved value, not from the clicked button, keeps the view in line with
        // what was stored.
        RefreshSwitch();
    }
    public void OnQualityControlChange1()
    {
        GlobalValueManager.SetGlobalQuality((int)GlobalConst.EQuality.MIDDLE);
        RefreshSwitch();
    }
    public void OnQualityControlChange2()
    {
        GlobalValueManager.SetGlobalQuality((int)GlobalConst.EQuality.HIGH);
        RefreshSwitch();
    }
	private void RefreshSwitch()
	{
        int quality = GlobalValueManager.GetGlobalQuality();
        // A stored value other than LOW, MIDDLE or HIGH matches no case and leaves toggles and
        // backgrounds as they were.
        switch ((GlobalConst.EQuality)quality)
        {
            case GlobalConst.EQuality.LOW:
                m_QualitySwitch[0].value = true;
			    m_QualitySwitch[1].value = false;
			    m_QualitySwitch[2].value = false;
		     	m_Bg[0].SetActive (false);
		     	m_Bg[1].SetActive (true);
		     	m_Bg[2].SetActive (true);
                break;
            case GlobalConst.EQuality.MIDDLE:
                m_QualitySwitch[0].value = false;
			    m_QualitySwitch[1].value = true;
			    m_QualitySwitch[2].value = false;
		     	m_Bg[0].SetActive (true);
		     	m_Bg[1].SetActive (false);
		     	m_Bg[2].SetActive (true);
                break;
            case GlobalConst.EQuality.HIGH:
				m_QualitySwitch[0].value = false;
				m_QualitySwitch[1].value = false;
				m_QualitySwitch[2].value = true;
				m_Bg[0].SetActive (true);
				m_Bg[1].SetActive (true);
				m_Bg[2].SetActive (false);
                break;
        }
	}
}
