/*
 * A popup that reports what a car's main-unit upgrade changed. ShowUI takes the car parameters and
 * a unit slot, and showViewByData fills in the tip and up to four rows, each with its bar at zero.
 * Invoke calls fire 0.3 s apart to animate the rows one by one. getAttInfoList builds a second car
 * from the same config with the slot's unit ID one higher, and keeps the stats that differ, in a
 * fixed order. Update counts down from the time Start ran and hides the panel when the count runs
 * out.
 */
using UnityEngine;
using System.Collections.Generic;

public class UIUnitUpdateGrade : UIBase {
	public UILabel m_tip_label;
	public UILabel m_time_Label;
	public UILabel m_btn_label;
	
	public UILabel m_attNameLabel1;
	public UILabel m_attAddLabel1;
	public UIProgressBar m_progressBar1;
	public UILabel m_attNameLabel2;
	public UILabel m_attAddLabel2;
	public UIProgressBar m_progressBar2;
	public UILabel m_attNameLabel3;
	public UILabel m_attAddLabel3;
	public UIProgressBar m_progressBar3;
	public UILabel m_attNameLabel4;
	public UILabel m_attAddLabel4;
	public UIProgressBar m_progressBar4;
	
	public GameObject m_bar1;
	public GameObject m_bar2;
	public GameObject m_bar3;
	public GameObject m_bar4;

	private GameCarParameter carData;
	private uint pos;
	
	/// <summary>
	/// Set only in Start, which Unity runs once per component, so later enables keep counting from
	/// the first start.
	/// </summary>
	private float curTime;
    private float passTime;
    /// <summary>
    /// Start overwrites this with 3, so the countdown actually lasts three seconds.
    /// </summary>
    private int timeCount = 5;

    private List<PartAttInfo> m_list;
	
	// Use this for initialization
	void Start () {
		timeCount = 3;
		curTime = Time.time;
	}
	
	// Update is called once per frame
	void Update () {
		float time = Time.time;
		// Stored in a field because CloseButtonOnClick reads it to block early clicks.
		passTime = time - this.curTime;
        if (passTime > this.timeCount)
        {
            SendEvent(GameEvent.UIEvent.EVENT_UI_HIDE_UI, "UIUnitUpdateGrade");
            return;
        }
        else
        {
            // Truncates the time left, e.g. curTime 10, time 11.4, timeCount 3: 3 - 1.4 = 1.6,
            // shown as "1".
            this.m_time_Label.text = ((int)(this.timeCount - (time - this.curTime))).ToString();
        }
	}
	
	void OnEnable(){
		// Registering on enable and unregistering on disable keeps one handler bound while the
		// panel is visible.
		InitButtonMessage (this.transform);
		RegistFunctionWithButtonID (ButtonID.UIUpdateCar.CloseUnitBtn, CloseButtonOnClick);
	}
	
	void OnDisable(){
		UnRegistFunctionWithButtonID (ButtonID.UIUpdateCar.CloseUnitBtn, CloseButtonOnClick);
	}
	
	private object CloseButtonOnClick(object arg)
	{
		// Ignores clicks during the first second, so a tap carried over from the previous screen
		// does not close the popup at once.
		if(passTime < 1){
			return null;
		}
        LogManager.Log("关闭！");
        SendEvent(GameEvent.UIEvent.EVENT_UI_HIDE_UI, "UIUnitUpdateGrade");
        return null;
    }
	
	void showViewByData(){
		string str = "恭喜您的 XX 性能获得了提升";
		str = str.Replace("XX",ChatDataManager.getMainUnitName((int)pos));
		m_tip_label.text = str;
		
        LogManager.Log("main unit lv:"+carData.mMainUnitList[pos].m_UnitInfo.Level);
		uint curLv = carData.mMainUnitList[pos].m_UnitInfo.Level;
		
		m_attNameLabel1.text = "主件等级";
		m_attAddLabel1.text = "+1";
		// Starts empty so the delayed SlideTo in showBarEff1 animates upward from zero.
		m_progressBar1.value = 0;
		
		m_list = getAttInfoList();
		
		// Only the first three changed stats get rows, and rows with no stat are hidden.
		if(m_list.Count > 0){
			this.m_bar2.SetActive(true);
			PartAttInfo info = m_list[0];
			m_progressBar2.value = 0;
			m_attNameLabel2.text = info.name;
			m_attAddLabel2.text = string.Empty;
		}else{
			this.m_bar2.SetActive(false);
		}
		
		if(m_list.Count > 1){
			this.m_bar3.SetActive(true);
			PartAttInfo info = m_list[1];
			m_progressBar3.value = 0;
			m_attNameLabel3.text = info.name;
			m_attAddLabel3.text = string.Empty;
		}else{
			this.m_bar3.SetActive(false);
		}
		
		if(m_list.Count > 2){
			this.m_bar4.SetActive(true);
			PartAttInfo info = m_list[2];
			m_progressBar4.value = 0;
			m_attNameLabel4.text = info.name;
			m_attAddLabel4.text = string.Empty;
		}else{
			this.m_bar4.SetActive(false);
		}
			
		// Invoke looks the methods up by name string, so renaming a showBarEff method leaves its
		// call failing without a compile error.
		Invoke ("showBarEff1", 0.3f);
		Invoke ("showBarEff2", 0.6f);
		Invoke ("showBarEff3", 0.9f);
		Invoke ("showBarEff4", 1.2f);
	}
	
	void showBarEff1(){
		
		uint curLv = carData.mMainUnitList[pos].m_UnitInfo.Level;
		m_attNameLabel1.text = "主件等级";
		m_attAddLabel1.text = curLv + "+1";
		
		// Bar target is the next level over 10, e.g. level 4 gives (4+1)/10 = 0.5.
		m_progressBar1.SlideTo((curLv+1)/10.0f,4.0f);
	}
	void showBarEff2(){
		if(m_list.Count > 0){
			PartAttInfo info = m_list[0];
			m_attNameLabel2.text = info.name;
			// A nonzero diff comes only from the acceleration entry, where it is the change in
			// 0-100 time. A negative diff prints its own minus sign, e.g. org 6.2 and diff -0.3
			// give "6.2-0.3".
			if(info.diff != 0){
				if(info.diff > 0){
					m_attAddLabel2.text = info.org_val + "+" + info.diff;
				}else{
					m_attAddLabel2.text = info.org_val + string.Empty + info.diff;
				}
			}else{
				// Other stats show the old value plus the rounded gap, e.g. old 200, new 210.456
				// gives "200+10.46".
				if(info.new_val > info.old_val){
					m_attAddLabel2.text = info.org_val + "+" + ((float)decimal.Round((decimal)(info.new_val-info.old_val),2)).ToString();
				}else if(info.new_val < info.old_val){
					m_attAddLabel2.text = info.org_val + "-" + ((float)decimal.Round((decimal)(info.old_val-info.new_val),2)).ToString();
				}else{
					m_attAddLabel2.text = string.Empty;
				}
			}
			
			// The fill is the new value as a share of the car's limit for that stat.
			m_progressBar2.SlideTo(info.new_val/info.max,5.0f);
		}else{
			this.m_bar2.SetActive(false);
		}
	}
	
	void showBarEff3(){
		if(m_list.Count > 1){
			this.m_bar2.SetActive(true);
			PartAttInfo info = m_list[1];
			m_attNameLabel3.text = info.name;
			if(info.diff != 0){
				if(info.diff > 0){
					m_attAddLabel3.text = info.org_val + "+" + info.diff;
				}else{
					m_attAddLabel3.text = info.org_val + string.Empty + info.diff;
				}
			}else{
				if(info.new_val > info.old_val){
					m_attAddLabel3.text = info.org_val + "+" + ((float)decimal.Round((decimal)(info.new_val-info.old_val),2)).ToString();
				}else if(info.new_val < info.old_val){
					m_attAddLabel3.text = info.org_val + "-" + ((float)decimal.Round((decimal)(info.old_val-info.new_val),2)).ToString();
				}else{
					m_attAddLabel3.text = string.Empty;
				}
			}
			
			m_progressBar3.SlideTo(info.new_val/info.max,5.0f);
		}else{
			this.m_bar3.SetActive(false);
		}
	}
	
	void showBarEff4(){
		if(m_list.Count > 2){
			this.m_bar2.SetActive(true);
			PartAttInfo info = m_list[2];
			m_attNameLabel4.text = info.name;
			if(info.diff != 0){
				if(info.diff > 0){
					m_attAddLabel4.text = info.org_val + "+" + info.diff;
				}else{
					m_attAddLabel4.text = info.org_val + string.Empty + info.diff;
				}
			}else{
				if(info.new_val > info.old_val){
					m_attAddLabel4.text = info.org_val + "+" + ((float)decimal.Round((decimal)(info.new_val-info.old_val),2)).ToString();
				}else if(info.new_val < info.old_val){
					m_attAddLabel4.text = info.org_val + "-" + ((float)decimal.Round((decimal)(info.old_val-info.new_val),2)).ToString();
				}else{
					m_attAddLabel4.text = string.Empty;
				}
			}
			
			m_progressBar4.SlideTo(info.new_val/info.max,5.0f);
		}else{
			this.m_bar4.SetActive(false);
		}
	}

    /// <summary>
    /// org_val and diff default to 0, so entries built without them take the new/old branch in the
    /// showBarEff methods.
    /// </summary>
    private PartAttInfo getAttInfo(string name,float att_new,float att_old,float max,float org_val = 0,float diff = 0){
		PartAttInfo info = new PartAttInfo();
		info.name = name;
		info.new_val = att_new;
		info.old_val = att_old;
		info.max = max;
		info.diff = diff;
		info.org_val = org_val;
		return info;

    }

    private List<PartAttInfo> getAttInfoList() {
        float att_old = 0;
        float att_new = 0;
        float att_max = 0;
        List<PartAttInfo> list = new List<PartAttInfo>();
        PartAttInfo info;

        //get new
        GameCarMainUnit mainUnit = carData.mMainUnitList[pos];
        // The second car is built from the same config and ID as the current one, so its stats can
        // be compared with the current car's.
        GameCarParameter newCarData = new GameCarParameter();
        newCarData.InitWithConfig(carData.m_Data.m_CarID, carData.m_Data,1.0f);
        // With an ID of 0 the unit is not bumped.
        if (mainUnit.m_UnitInfo.ID > 0) {
            newCarData.UpdateMainUnitItem(pos, mainUnit.m_UnitInfo.ID + 1);
        }

        //加速
        att_new = (float)decimal.Round((decimal)(newCarData.GetTimeWithSpeed(100)),2);
        att_old = (float)decimal.Round((decimal)(carData.GetTimeWithSpeed(100)),2);
        // For acceleration, the change is detected on the 0-100 time, while the bar uses the UI
        // acceleration values and their limit.
        float diff = (float)decimal.Round((decimal)(att_new - att_old),2);//0-100时间差
		float org_val = att_old;
        att_new = newCarData.GetUIAcceleration();
        att_old = carData.GetUIAcceleration();
        att_max = carData.GetLimitAcceleration();
        // Stats whose values are equal produce no entry, so the list can be empty and the row
        // count varies.
        if (diff != 0) {
            info = getAttInfo("加速", att_new, att_old, att_max, org_val, diff);
            list.Add(info);
        }
		
        //速度
        att_new = (float)decimal.Round((decimal)(newCarData.GetMaxSpeed()),2);
        att_old = (float)decimal.Round((decimal)(carData.GetMaxSpeed()),2);
		org_val = att_old;
        att_max = carData.GetLimitSpeed();
        if (att_new != att_old) {
            info = getAttInfo("速度", att_new, att_old, att_max, org_val);
            list.Add(info);
        }
		
        //氮气
        att_new = (float)decimal.Round((decimal)(newCarData.GetNo2SpeedUp()),2);
        att_old = (float)decimal.Round((decimal)(carData.GetNo2SpeedUp()),2);
		org_val = att_old;
        att_max = carData.GetLimitN2OAcceleration();
        if (att_new != att_old) {
            info = getAttInfo("氮气", att_new, att_old, att_max, org_val);
            list.Add(info);
        }
		
        //HP
        att_new = (float)decimal.Round((decimal)(newCarData.GetMaxHP()),2);
        att_old = (float)decimal.Round((decimal)(carData.GetMaxHP()),2);
		org_val = att_old;
        att_max = carData.GetLimitHP();
        if (att_new != att_old) {
            info = getAttInfo("HP", att_new, att_old, att_max, org_val);
            list.Add(info);
        }

        //极速
        att_new = (float)decimal.Round((decimal)(newCarData.GetNo2MaxSpeed(1)),2);
        att_old = (float)decimal.Round((decimal)(carData.GetNo2MaxSpeed(1)),2);
		org_val = att_old;
        att_max = carData.GetLimitN2OMaxSpeedUp();
        if (att_new != att_old) {
            info = getAttInfo("极速", att_new, att_old, att_max, org_val);
            list.Add(info);
        }

        //重置
        newCarData.UpdateMainUnitItem(pos, mainUnit.m_UnitInfo.ID);
        return list;
    }
	
    /// <summary>
    /// Only a ScreenInfoForUnitUpGrade payload fills the view. Any other sender shows the panel
    /// without filling it in.
    /// </summary>
    public override void ShowUI(object pSender)
    {
        base.ShowUI(pSender);
        if (pSender is ScreenInfoForUnitUpGrade)
        {
            carData = (pSender as ScreenInfoForUnitUpGrade).carData;
            pos = (pSender as ScreenInfoForUnitUpGrade).pos;
			
			showViewByData();
			
        }
    }

    public override void HideUI(string Name)
    {
        base.HideUI(Name);
    }
}
