/*
 * In-race settings panel. Enabling it pauses the race; disabling it resumes, directly for scene
 * main type 7 and through pre-continue for other types. Icons report clicks to ClickSwitch, which
 * parses the icon's name as a control index, highlights only that icon and broadcasts the index.
 * The arrow switch is read from a slider under m_Switch, saved to GlobalValueManager and redrawn
 * by RefreshSwitch.
 */
using UnityEngine;


/// <summary>
/// 游戏中设置
/// </summary>
public class UIMainGameSetting : UIBase
{
    public UIMainGameSetting_Icon[] mChild;

    private int CurrentControl;
    private uint mCacheSceneType;
    private bool isPlaySound;

    public GameObject m_Switch;

	void Start()
    {
        // Starting from the global choice keeps the highlight in step with what the control picker
        // stored.
        CurrentControl = GlobalValueManager.GetIsEnableOtherControl();

        mChild = gameObject.GetComponentsInChildren<UIMainGameSetting_Icon>();

        if (GameSceneManager.Singleton() != null)
        {
            // Cached so OnDisable can choose the resume event; stays 0 when there is no scene
            // manager.
            mCacheSceneType = GameSceneManager.Singleton().mCurrentLevel.m_MainType;
        }

        for (int i = 0; i < mChild.Length; i++)
        {
            mChild[i].InitWithFather(this);

            if (CurrentControl == i || (i == 0 && CurrentControl < 0))
            {
                mChild[i].SetIsSelect(true);
            }
            else
            {
                mChild[i].SetIsSelect(false);
            }
        }

        RefreshSwitch();
    }

    void OnEnable()
    {
        SendEvent(GameEvent.FightingEvent.EVENT_FIGHT_GAME_STOP_PRE_CONTINUE, null);

        SendEvent(GameEvent.FightingEvent.EVENT_FIGHT_GAME_STOP, null);
    }

    void OnDisable()
    {
        if (mCacheSceneType != 7u)
        {
            SendEvent(GameEvent.FightingEvent.EVENT_FIGHT_GAME_PRE_CONTINUE, null);
        }
        else
        {
            SendEvent(GameEvent.FightingEvent.EVENT_FIGHT_GAME_CONTINUE, null);
        }
    }


    /// <summary>
    /// 点击切换
    /// </summary>
    /// <param name="pSender"></param>
    public void ClickSwitch(UIMainGameSetting_Icon pSender)
    {
        LogManager.Log(pSender);

        // Icon names must parse as integers, as in the control picker.
        int TargetIndex = int.Parse(pSender.name);

        if (TargetIndex != CurrentControl)
        {
            CurrentControl = TargetIndex;
        }

        for (int i = 0; i < mChild.Length; i++)
        {
            if (mChild[i] == pSender)
            {
                mChild[i].SetIsSelect(true);
            }
            else
            {
                mChild[i].SetIsSelect(false);
            }
        }

        SendEvent(GameEvent.FightingEvent.EVENT_FIGHT_SWITCH_CONTROL, CurrentControl);
    }

    /// <summary>
    /// 当方向切换
    /// </summary>
    public void OnVisibleControlChange()
    {
        // Keeps the previous setting so PlayClickedSound plays a click only on a change.
        isPlaySound = GlobalValueManager.GetIsEnableArrow();

        // A knob below half means off, e.g. 0.3 turns arrows off and 0.6 turns them on.
        if (OtherTool.GetChildWithName("Slider", m_Switch.transform).gameObject.GetComponent<UISlider>().value < 0.5f)
        {
            GlobalValueManager.SetIsEnableArrow(false);
        }
        else
        {
            GlobalValueManager.SetIsEnableArrow(true);
        }

        PlayClickedSound(GlobalValueManager.GetIsEnableArrow());

        RefreshSwitch();
    }

    private void RefreshSwitch()
    {
        bool val = GlobalValueManager.GetIsEnableArrow();
        // Snapping to 0.76 or 0.25 keeps the knob clear of the 0.5 split that
        // OnVisibleControlChange reads.
        float SliderValue = val == true ? 0.76f : 0.25f;

        OtherTool.GetChildWithName("Slider", m_Switch.transform).gameObject.GetComponent<UISlider>().value = SliderValue;

        OtherTool.GetChildWithName("OnLabel", m_Switch.transform).gameObject.SetActive(val);

        OtherTool.GetChildWithName("OffLabel", m_Switch.transform).gameObject.SetActive(!val);
    }

    public void PlayClickedSound(bool isPlay)
    {
        SendEvent(GameEvent.FightingEvent.EVENT_FIGHT_ENABLE_ARROW, isPlay);

        // The arrow event is sent every time, the sound only when the value differs from the one
        // saved before the change.
        if (isPlay != isPlaySound)
        {
            SoundManager.Singleton().m_SoundEffect.Play("Button_Normal", -1f);
        }
    }
    /// <summary>
    /// 点击结束
    /// </summary>
    public void ClickExit()
    {

    }

    /// <summary>
    /// 点击返回
    /// </summary>
    public void ClickReturn()
    {
        SendEvent(GameEvent.UIEvent.EVENT_UI_HIDE_UI, name);
    }

}
