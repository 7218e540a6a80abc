/*
 * Drives one row of a result bar. Each frame it shows one of three display roots according to the
 * condition type. It also colours the slider by the row's sibling index, animates the slider fill
 * and a count-up label, and plays a sound. Every instance increments one shared static counter
 * when its label finishes. When that counter equals the parent's child count, the row sends
 * OnHandle0stFinishAnimation upward. Call SetType before SetValue, because SetValue reads m_Type
 * to choose the sound and the label but uses its vType argument to choose the fill formula.
 */
using UnityEngine;
using System;

public class UIResultRight0stItem : MonoBehaviour
{
    public UISlider m_Slider;
    public UILabel m_DesLabel;
    public UILabel m_ValueLabel;
    public UILabel m_ValueLabel_Reward;
    public UILabel m_ValueLabel_Integral;

    public GameObject m_NoramlRoot;
    public GameObject m_RewardRoot;
    public GameObject m_IntegralRoot;

    public delegate void OnHandleFinishAnimationDelegate(GameObject vObj);// 动画结束回调

    /// <summary>
    /// Selects which root Update shows and which label SetValue animates; set it through SetType so
    /// the value label's postfix stays in step.
    /// </summary>
    public zenvodor.app.scene.InsConditionType m_Type;
    int m_ValueMax;
    bool m_IsDirectRatio;
    public OnHandleFinishAnimationDelegate m_OnHandleFinishAnimation;

    /// <summary>
    /// Holds the looping scroll sound started by SetValue so OnHandleLabelSlideFinish can stop it;
    /// stays null for the coin-reward type.
    /// </summary>
    AudioSource LabelScrollSouce = null;

    /// <summary>
    /// Static, so all rows add to it; each finished label slide adds one.
    /// </summary>
    public static int m_LabelFinishSlideCount = 0;
    void Update()
    {
        // m_IntegralRoot is toggled inside this check as well, so it must be assigned whenever the
        // other two roots are.
        if(m_NoramlRoot != null && m_RewardRoot != null)
        {
            switch(m_Type)
            {
                    // 车手币使用奖励根节点
                case zenvodor.app.scene.InsConditionType.CTP_SeLeBrity:
                    m_RewardRoot.SetActive(true);
                    m_NoramlRoot.SetActive(false);
                    m_IntegralRoot.SetActive(false);
                    break;
                case zenvodor.app.scene.InsConditionType.CTP_Score:
                    m_RewardRoot.SetActive(false);
                    m_NoramlRoot.SetActive(false);
                    m_IntegralRoot.SetActive(true);
                    break;
                default:
                    m_NoramlRoot.SetActive(true);
                    m_RewardRoot.SetActive(false);
                    m_IntegralRoot.SetActive(false);
                    break;
            }
        }
    }

    public static String ValuePostfixByType(zenvodor.app.scene.InsConditionType vType)
    {
        switch (vType)
        {
            case zenvodor.app.scene.InsConditionType.CTP_SeLeBrity:
            case zenvodor.app.scene.InsConditionType.CTP_Score:
            {
                return Localization.Get("次");
            }
            case zenvodor.app.scene.InsConditionType.CTP_MaxDrift:
            case zenvodor.app.scene.InsConditionType.CTP_DriftStreak:
            {
                return Localization.Get("次");
            }
            case zenvodor.app.scene.InsConditionType.CTP_Second:
            {
                return Localization.Get("秒");
            }
            case zenvodor.app.scene.InsConditionType.CTP_MaxSpeed:
            {
                return Localization.Get("km/h");
            }
            // An unhandled type logs an error and gives an empty postfix.
            default:
            {
                Debug.LogError("unhandle type:" + vType);
                return string.Empty;
            }
        }
    }

    public void SpriteNameByIndex(int vIndex)
    {
        string tempStr = "UIRaceResult_FontFg1";
        // The row index cycles through three sprites: 0 gives Fg3, 1 gives Fg2, 2 gives Fg1, and 4
        // wraps to Fg2. A negative index gives a negative remainder, matches no case and keeps the
        // initial Fg1.
        switch (vIndex%3)
        {
            case 0:
                tempStr = "UIRaceResult_FontFg3";break;
            case 1:
                tempStr = "UIRaceResult_FontFg2";break;
            case 2:
                tempStr = "UIRaceResult_FontFg1";break;
        }
        UISprite sprite = m_Slider.foregroundWidget as UISprite;
        if(sprite == null)
        {
            Debug.LogError("sprite == null:" + gameObject.name);
        }
        sprite.spriteName = tempStr;
    }

    public void SetType(zenvodor.app.scene.InsConditionType vType)
    {
        m_Type = vType;
        m_ValueLabel.m_PostfixStr = ValuePostfixByType(vType);
    }

    public void SetDes(String vDesStr)
    {
        m_DesLabel.text = vDesStr;
    }

	void Start()
	{
        // Clears the label so no stale number shows before SetValue starts its slide.
        m_ValueLabel.text = string.Empty;
        Transform tempParentTran = transform.parent;
        // Finds this row's position among its siblings so the bar colour follows the row order.
        for (int i = 0; i < tempParentTran.childCount; ++i)
        {
            if (tempParentTran.GetChild(i).transform == transform)
            {
                SpriteNameByIndex(i);break;
            }
        }
	}

    /// <summary>
    /// 经典赛使用
    /// </summary>
    /// <param name="vIsDirectRatio">vValue/vMaxValue得到比例,而反之,vMaxValue == 0得满</param>
    public void SetValue(int vValue, int vMaxValue, bool vIsDirectRatio, zenvodor.app.scene.InsConditionType vType, OnHandleFinishAnimationDelegate vAnimationCallBack,float vDuration = 0.4f)
    {
        m_ValueMax = vMaxValue;
        m_IsDirectRatio = vIsDirectRatio;
        m_OnHandleFinishAnimation = vAnimationCallBack;

        // The callback is attached to all three labels, although only the label chosen by m_Type
        // is slid below.
        m_ValueLabel.OnFinishLabelSlide = OnHandleLabelSlideFinish;
        m_ValueLabel_Reward.OnFinishLabelSlide = OnHandleLabelSlideFinish;
        m_ValueLabel_Integral.OnFinishLabelSlide = OnHandleLabelSlideFinish;

        // 若是车手币的绑定条文字计数动画播放声音方式有所变化
        if (m_Type == zenvodor.app.scene.InsConditionType.CTP_SeLeBrity)
        {
            if (vValue > 0)
            {
                SoundManager.Singleton().m_SoundEffect.Play("Buy_Coin");
            }
        }
        else
        {
            // The looping sound is kept so it can be stopped when the label finishes sliding.
            LabelScrollSouce = SoundManager.Singleton().m_SoundEffect.Play("UIResult_Num_Scroll", true);
        }
        
        if (m_IsDirectRatio)
        {
            // The fill is value over max, e.g. 30 of 40 gives 0.75.
            m_Slider.SlideToByDuration(0, (float)vValue/vMaxValue, vDuration);
            // 标签动画处理
            if (m_Type == zenvodor.app.scene.InsConditionType.CTP_SeLeBrity)
            {
                m_ValueLabel_Reward.SlideToByDuration(0, vValue, vDuration);
            }
            else if(m_Type == zenvodor.app.scene.InsConditionType.CTP_Score)
            {
                m_ValueLabel_Integral.SlideToByDuration(0, vValue, vDuration);
            }
            else
            {
                m_ValueLabel.SlideToByDuration(0, vValue, vDuration);
            }
        }
        else
        {
            float ratio = 0;
            // 计算比例
            switch (vType)
            {
                case zenvodor.app.scene.InsConditionType.CTP_MaxDrift:
                {
                    // A count at or under the max gives a full bar, and each unit over the max
                    // removes 1/max. For example, max 4 and value 6 give 1 - 2/4 = 0.5. Any value
                    // at 2*max or above clamps to 0.
                    ratio = Mathf.Max(1 - (Mathf.Max(0, (vValue - vMaxValue)) / (float)vMaxValue), 0);
                    LogManager.Log("max:" + ratio);
                    m_Slider.SlideToByDuration(0, ratio, vDuration);
                    break;
                }
                case zenvodor.app.scene.InsConditionType.CTP_Second:
                {
                    // Fourth power of max over value. For example, max 60 and value 120 give 1/16
                    // = 0.0625. A value below the max gives a result above 1.
                    ratio = Mathf.Pow(vMaxValue, 4) / Mathf.Pow(vValue, 4);
                    m_Slider.SlideToByDuration(0, ratio, vDuration);
                    break;
                }
                default:
                {
                    // Smaller values fill more. With max 8, value 1 gives 8/8 = 1 and value 8
                    // gives 1/8 = 0.125.
                    ratio = vMaxValue + 1 - vValue;
                    m_Slider.SlideToByDuration(0, ratio / vMaxValue, vDuration);
                    break;
                }
            }
            // 标签动画处理
            if (m_Type == zenvodor.app.scene.InsConditionType.CTP_SeLeBrity)
            {
                m_ValueLabel_Reward.SlideToByDuration(0, vValue, vDuration);
            }
            else if (m_Type == zenvodor.app.scene.InsConditionType.CTP_Score)
            {
                m_ValueLabel_Integral.SlideToByDuration(0, vValue, vDuration);
            }
            else
            {
                m_ValueLabel.SlideToByDuration(0, vValue, vDuration);
            }
        }
    }

    void OnHandleLabelSlideFinish(UILabel vLabel)
    {
        if (LabelScrollSouce != null)
        {
            SoundManager.Singleton().m_SoundEffect.Stop(LabelScrollSouce);
        }
        // Counts finishes across all rows, so the upward message fires once the number of finishes
        // reaches the sibling count.
        ++m_LabelFinishSlideCount;
        if (m_LabelFinishSlideCount == transform.parent.transform.childCount)
        {
            SendMessageUpwards("OnHandle0stFinishAnimation", SendMessageOptions.DontRequireReceiver);
        }

        // The per-row callback runs on every finish, separately from the group message above.
        if (m_OnHandleFinishAnimation != null)
        {
            m_OnHandleFinishAnimation.Invoke(gameObject);
        }
    }
}
