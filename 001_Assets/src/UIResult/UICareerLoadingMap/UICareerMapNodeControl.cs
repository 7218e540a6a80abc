/*
 * Drives a single level node on the career map: its title, an optional reward icon, the star or
 * unlock animation, a friend portrait and the click sound. ShowStar is the entry point. It stores
 * the owning page manager and the level ID, and works out m_CanEnter from the node type.
 * ClickLevelButton then reports both values back to that manager. SetAudioClip reads m_CanEnter,
 * so it runs last in ShowStar. ShowIsRotation starts or halts the node's rotation tweens.
 */
using UnityEngine;

public class UICareerMapNodeControl : MonoBehaviour
{
    public AudioClip audioClip_1;
    public AudioClip audioClip_2;
    public UILabel raceNameLabel;
    public UILabel unlockIntroLabel;
    public UICareerMapNode_Star m_StarControl;
    public UICareerMapNode_UnLock m_UnlockControl;
    public UICareerMapNode_Portrait m_portraitControl;
    public uint LevelIndexID;

    UICareerMapPageManager m_Father;
    /// <summary>
    /// Starts true, so a node type that the switch in ShowStar does not handle stays enterable.
    /// </summary>
    bool m_CanEnter = true;

    public TweenRotation[] mRotationList;
    public UITexture mCarIcon;
    public UILabel[] mDisableObjectWithCar;

    // Use this for initialization
    void Start()
    {

    }

    /// <summary>
    /// The reward icon and the labels it would cover are shown as alternatives: enabling the icon
    /// disables every label in mDisableObjectWithCar, and the reverse.
    /// </summary>
    void SetIsEnableCarIcon(bool IsEnable)
    {
        for (int LoopCont = 0; LoopCont < mDisableObjectWithCar.Length; LoopCont++)
        {
            mDisableObjectWithCar[LoopCont].enabled = !IsEnable;
        }

        mCarIcon.gameObject.SetActive(IsEnable);
    }

    /// <summary>
    /// The icon is shown only for reward type 6 (icon from the car config) or type 7 (icon from the
    /// model config), only with a nonzero reward value, and only while the node has fewer than 5
    /// stars. With 5 or more stars the labels come back instead. Any other reward type leaves the
    /// icon and labels as they were.
    /// </summary>
    void InitCarIcon(LevelDataInfo CurrentLevelData, int StarCount)
    {
        //如果需要添加车辆图标，青告诉把关卡数据中的参数类型改成车辆;
        if (CurrentLevelData.RewardParam_Type == 6 && CurrentLevelData.RewardParam_Value != 0)
        {
            if (StarCount < 5)
            {
                mCarIcon.mainTexture = ResourcesManager.Singleton().LoadCarTextureIconInResources(DataConfigCar.Singleton().getCarConfigInfo(CurrentLevelData.RewardParam_Value).Icon);

                mCarIcon.width = 300;
                mCarIcon.height = 300;
                mCarIcon.MakePixelPerfect();
                SetIsEnableCarIcon(true);
                mCarIcon.transform.localPosition = new Vector3(mCarIcon.transform.localRotation.x, 14, 0);                
            }
            else
            {
                SetIsEnableCarIcon(false);
            }            
        }
        else if (CurrentLevelData.RewardParam_Type == 7 && CurrentLevelData.RewardParam_Value != 0)
        {
            if (StarCount < 5)
            {
                mCarIcon.mainTexture = ResourcesManager.Singleton().LoadIconGirlTexture(DataConfigModel.Singleton().GetModelConfigInfo(CurrentLevelData.RewardParam_Value).Icon, true);

                mCarIcon.width = 200;
                mCarIcon.height = 200;
                mCarIcon.transform.localPosition = new Vector3(mCarIcon.transform.localRotation.x, 49, 0);
                mCarIcon.MakePixelPerfect();
                SetIsEnableCarIcon(true);
            }
            else
            {
                SetIsEnableCarIcon(false);
            }
        }
    }

    public void ShowStar(UICareerMapPageManager Father, LevelDataInfo CurrentLevelData, ECareerMapNodeType NodeType, int StarCount, int PlayCount, RegistFunction Callbcak = null)
    {
        raceNameLabel.text = CurrentLevelData.Name;
        LevelIndexID = CurrentLevelData.ID;
        m_Father = Father;
        
        // Searches the unlock table for this level. On a match, the stored value is prefixed to a
        // localized suffix chosen by reward type 6 or 7. Other types leave the intro label
        // unchanged.
        foreach (uint unlockKey in DataConfigGame.unlockStar_Cars.Keys)
        {
            if (unlockKey == LevelIndexID)
            {
                if (CurrentLevelData.RewardParam_Type == 6)
                {
                    unlockIntroLabel.text = DataConfigGame.unlockStar_Cars[unlockKey].ToString() + Localization.Get("LEVEL_UNLOCK_CAR", true);
                }
                else if (CurrentLevelData.RewardParam_Type == 7)
                {
                    unlockIntroLabel.text = DataConfigGame.unlockStar_Cars[unlockKey].ToString() + Localization.Get("LEVEL_UNLOCK_GRIL", true);
                }
                break;
            }
        }

        InitCarIcon(CurrentLevelData, StarCount);

        switch (NodeType)
        {
            // None and LastLevel share one branch. A level played at least once shows its stars
            // out of 5, with the last-level flag and the callback passed on. An unplayed level
            // shows the unlock animation instead.
            case ECareerMapNodeType.None:
            case ECareerMapNodeType.LastLevel:
                if (PlayCount > 0)
                {
                    m_StarControl.gameObject.SetActive(true);
                    m_StarControl.ShowStarAni((int)CurrentLevelData.ExType, StarCount, 5, NodeType == ECareerMapNodeType.LastLevel, Callbcak);
                }
                else
                {
                    m_UnlockControl.gameObject.SetActive(true);
                    m_UnlockControl.SetShowAni((int)CurrentLevelData.ExType, 5, NodeType, CurrentLevelData.ID);
                }
                m_CanEnter = true;
                break;
            case ECareerMapNodeType.Lock:
                m_UnlockControl.gameObject.SetActive(true);
                m_UnlockControl.SetShowAni((int)CurrentLevelData.ExType, 5, NodeType, CurrentLevelData.ID);
                m_CanEnter = false;
                break;
            case ECareerMapNodeType.UnLock:
                m_UnlockControl.gameObject.SetActive(true);
                m_UnlockControl.SetShowAni((int)CurrentLevelData.ExType, 5, NodeType, CurrentLevelData.ID);
                m_CanEnter = true;
                break;
        }

        // The friend portrait is requested only for levels whose SubType is above 1. Its list
        // callback is routed to the page manager.
        m_portraitControl.SetShowPortiait(CurrentLevelData.SubType > 1, LevelIndexID);
        m_portraitControl.showAllPlayers = Father.InitPlayersInfo;
        SetAudioClip();
    }

    /// <summary>
    /// Needs ShowStar to have run first, since m_Father is set only there.
    /// </summary>
    public void ClickLevelButton()
    {
        m_Father.ClickNodeItem(LevelIndexID, m_CanEnter);
    }

    void SetAudioClip()
    {
        UIPlaySound audio = gameObject.GetComponent<UIPlaySound>();
        if (m_CanEnter)
        {
            audio.audioClip = audioClip_1;
        }
        else
        {
            audio.audioClip = audioClip_2;
        }
    }

    /// <summary>
    /// Passing false disables each rotation tween rather than reversing it, so the parts stay at
    /// whatever angle they had reached.
    /// </summary>
    public void ShowIsRotation(bool IsRotate)
    {
        for (int LoopCont = 0; LoopCont < mRotationList.Length; LoopCont++)
        {
            if (IsRotate)
            {
                mRotationList[LoopCont].PlayForward();
            }
            else
            {
                mRotationList[LoopCont].enabled = false;
            }
        }
    }
}
