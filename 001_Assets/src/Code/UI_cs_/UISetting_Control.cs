/*
 * Lets the player pick one control scheme and toggle an arrow option. Each UISetting_ControlCell
 * reports clicks back here, and the chosen index is saved in GlobalValueManager. The arrow switch
 * is a slider, read against a 0.5 threshold and then snapped to a fixed position.
 */
using UnityEngine;

public class UISetting_Control : Controller 
{
	public GameObject 	      		 m_Switch;
    public UISetting_ControlCell[]   m_Child = new UISetting_ControlCell[4];
    private int                      CurrentControl;
    private bool                     isPlaySound;
	// Use this for initialization
	void Start () 
	{
        CurrentControl = GlobalValueManager.GetIsEnableOtherControl();
        for(int i=0; i<m_Child.Length; i++)
        {
            m_Child[i].InitWithFather(this);
            // A stored negative value selects the first cell. A stored index that matches a cell
            // marks only that cell.
            if(CurrentControl == i || (i==0 && CurrentControl < 0))
            {
                m_Child[i].SetIsSelect(true);
            }
            else
            {
                m_Child[i].SetIsSelect(false);
            }
        }
	    RefreshSwitch();
	}
    /// <summary>
    /// 选择触发器
    /// </summary>
    public void ClickSwitch(UISetting_ControlCell pSender)
    {
        // The cell's GameObject name holds its scheme index, so cells must be named with their
        // index digits. int.Parse throws on any other name.
        int i = int.Parse(pSender.name);
        if(i != CurrentControl)
        {
             CurrentControl = i;
        }
        
        for(int ii=0; ii<m_Child.Length; ii++)
        {
            if(m_Child[ii] == pSender)
            {
                m_Child[ii].SetIsSelect(true);
            }
            else
            {
                m_Child[ii].SetIsSelect(false);
            }
        }
        GlobalValueManager.SetIsEnableOtherControl(CurrentControl);
    }
	public void OnVisibleControlChange() 
	{
		// The old setting is read before writing, so PlayClickedSound plays the click only when
		// the value changed.
		isPlaySound  = GlobalValueManager.GetIsEnableArrow();
		if (OtherTool.GetChildWithName ("Slider",m_Switch.transform).gameObject.GetComponent<UISlider> ().value < 0.5f) 
		{
			GlobalValueManager.SetIsEnableArrow (false);
		} 
		else 
		{
			GlobalValueManager.SetIsEnableArrow (true);
		}
		PlayClickedSound (GlobalValueManager.GetIsEnableArrow());
		RefreshSwitch();
	}
	
	private void RefreshSwitch()
	{
		bool enable = GlobalValueManager.GetIsEnableArrow();
        // Both rest positions lie on the matching side of the 0.5 threshold used when reading the
        // slider.
        float VectorLocation = enable ? 0.76f : 0.24f;
		OtherTool.GetChildWithName ("Slider",m_Switch.transform).gameObject.GetComponent<UISlider> ().value = VectorLocation;
        
		OtherTool.GetChildWithName ("OnLabel",m_Switch.transform).gameObject.SetActive (enable);
		OtherTool.GetChildWithName ("OffLabel",m_Switch.transform).gameObject.SetActive (!enable);
        
	}
    public void PlayClickedSound(bool isPlay)
    {
        if (isPlaySound != isPlay)
        {
            SoundManager.Singleton().m_SoundEffect.Play("Button_Normal", -1);
        }
    }
}
