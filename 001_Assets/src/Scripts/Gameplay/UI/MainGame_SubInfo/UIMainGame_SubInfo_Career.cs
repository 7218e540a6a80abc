/*
 * Shows the level's star goals during a race and lights each one as the target player meets it.
 * Init looks up the current level's config and fills each item with its rule text. On every other
 * frame, Update asks GetIsOwnStar whether each goal holds and passes the answer to the matching
 * item. GetIsOwnStar reads the item's animation flag before the item is updated, so a hint popup
 * is raised only on the pass where a star turns on. Once every item reports an active star, a
 * single all-star event is sent.
 */
using UnityEngine;

public class UIMainGame_SubInfo_Career : Controller
{
    /// <summary>
    /// Stays null until Init runs, which keeps Update idle before then.
    /// </summary>
    private LevelDataInfo m_CareerInfo;
    private GameCarPlayer m_TargetPlayer;

    /// <summary>
    /// Items are matched to star goals by index, so goals beyond the array length are neither shown
    /// nor checked.
    /// </summary>
    public UIMainGame_SubInfo_Career_Item[] mCareerInfoList;

    public void Init(GameCarPlayer TargetPlayer)
    {
        m_TargetPlayer = TargetPlayer;

        // Casts the current level to GameSceneMainGame to read its ID, so this only works while
        // that scene type is the current level.
        m_CareerInfo = DataConfigLevel.Singleton().GetLevelInfoByID(((GameSceneMainGame)GameSceneManager.Singleton().mCurrentLevel).m_ID);
        for (int LoopIndex = 0; LoopIndex < m_CareerInfo.StarsContent.Length; ++LoopIndex)
        {
            // Stops at the last item when the config has more goals than there are items.
            if (LoopIndex >= mCareerInfoList.Length)
            {
                return;
            }

            mCareerInfoList[LoopIndex].Init(m_CareerInfo.StarsRule[LoopIndex]);
        }
    }

    /// <summary>
    /// Recomputed on each checked frame: it starts true and is cleared by any item whose star
    /// animation is not active.
    /// </summary>
    private bool IsSuccess;
    private bool IsCheckSuccess = true; // 确保只发送一次消息。
    private void Update()
    {
        if (m_CareerInfo == null)
        {
            return;
        }

        // Even frame counts are skipped, so stars and hints can appear up to one frame late.
        if (Time.frameCount % 2 == 0) // 这里降低了调用频率。
        {
            return;
        }

        IsSuccess = true;

        for (int LoopIndex = 0; LoopIndex < m_CareerInfo.StarsContent.Length; ++LoopIndex)
        {
            if (LoopIndex >= mCareerInfoList.Length)
            {
                return;
            }

            // The arguments are evaluated before SetIsEnableStar runs, so GetIsActiveStarAni still
            // reports the previous state. For example, on the first pass where the goal is met it
            // is false and the hint fires. On later passes it is true and no hint is sent.
            mCareerInfoList[LoopIndex].SetIsEnableStar(GetIsOwnStar(m_CareerInfo.StarsContent[LoopIndex], m_CareerInfo.StarsContent_Value[LoopIndex], mCareerInfoList[LoopIndex].GetIsActiveStarAni(), mCareerInfoList[LoopIndex].mIconSprite.transform.position));

            if (IsCheckSuccess &&
                !mCareerInfoList[LoopIndex].GetIsActiveStarAni())
            {
                IsSuccess = false;
            }
        }

        // IsCheckSuccess is cleared before sending, and nothing in this class sets it back, so the
        // event goes out once even if stars are later lost and regained.
        if (IsCheckSuccess && IsSuccess)
        {
            IsCheckSuccess = false;
            SendEvent(GameEvent.FightingEvent.EVENT_FIGHT_FINISH_ALL_STAR, null);
        }
    }

    /// <summary>
    /// Most types need the player's counter to reach StarValue, while types 1, 6 and 16 need it to
    /// stay at or below StarValue. Types 1, 13, 18 and 19 also raise a hint at TargetStarPos when
    /// IsSendAniEvent is false. Unknown types return false.
    /// </summary>
    private bool GetIsOwnStar(uint StarType, uint StarValue, bool IsSendAniEvent,Vector3 TargetStarPos)
    {
        switch (StarType)
        {
            case 1:
                // Rank counts downwards: with StarValue 3, ranks 1 to 3 earn the star.
                if (m_TargetPlayer.mCurrentRankNumber <= StarValue)
                {
                    if (!IsSendAniEvent)
                    {
                        this.SendEvent(GameEvent.FightingEvent.EVENT_FIGHT_SHOW_HINT, GetShowStruct(EGameHintType.Special_13, null, 1, TargetStarPos));
                    }
                    return true;
                }
                return false;
            case 2:
                if (m_TargetPlayer.mCurrentPrefectDrive >= StarValue)
                {
                    return true;
                }
                return false;
            case 3:
                if (m_TargetPlayer.mCurrentPerfectDriftTimes >= StarValue)
                {
                    return true;
                }
                return false;
            case 4:
                // Either the perfect drift distance or the total from GetDriftDistance can satisfy
                // this goal.
                if (m_TargetPlayer.mCurrentDriftPrefectDistance >= StarValue||m_TargetPlayer.GetDriftDistance()>=StarValue)
                {
                    return true;
                }
                return false;
            case 5:
                if (m_TargetPlayer.mCurrentPrefectCollide >= StarValue)
                {
                    return true;
                }
                return false;
            case 6:
                if (m_TargetPlayer.mCurrentMoveTime <= StarValue)
                {
                    return true;
                }
                return false;
            case 7:
                if (m_TargetPlayer.mCurrentGold >= StarValue)
                {
                    return true;
                }
                return false;
            case 8:
                // StarValue is a percentage: 75 becomes 0.75, so the lowest HP seen must stay at
                // or above that fraction.
                if (m_TargetPlayer.mCurrentMinHP >= (float)StarValue / 100f)
                {
                    return true;
                }
                return false;
            case 9:    // 撞击敌人次数
                if (m_TargetPlayer.mCurrentDestroyCar >= StarValue)
                {
                    return true;
                }
                return false;
            case 10:  // 破坏道具次数。
                if (m_TargetPlayer.mCurrentDestroyItem >= StarValue)
                {
                    return true;
                }
                return false;
            case 11: // 同一时间内撞击敌人损坏度大于25%次数。
                if (m_TargetPlayer.mDestroyCarInTimes >= StarValue)
                {
                    return true;
                }
                return false;
            case 12:    // 连续漂移小喷次数
                if (m_TargetPlayer.mCurrentNo2Times_3 >= StarValue)    // 这里取高喷的次数，相当于连续喷射。
                {
                    return true;
                }
                return false;
            case 13:  // 单次漂移时间大于
                if (m_TargetPlayer.mCurrentDriftDistance >= StarValue)  // 这个是单次的剩余漂移距离。
                {
                    if (!IsSendAniEvent)
                    {
                        this.SendEvent(GameEvent.FightingEvent.EVENT_FIGHT_SHOW_HINT, GetShowStruct(EGameHintType.Special_11, null, 1, TargetStarPos));
                    }
                    return true;
                }
                return false;
            // Type 14 never lights and type 15 always does, whatever StarValue is.
            case 14:    // 本场没有保持回复的方法不处理。
                return false;
            case 15:   // 这个是本场游戏的内容。
                return true;
            case 16:   // 受到撞击次数
                if (m_TargetPlayer.mCollideTimes <= StarValue)
                {
                    return true;
                }
                return false;
            case 17:
                if (m_TargetPlayer.mNo2Time >= StarValue)
                {
                    return true;
                }
                return false;
            case 18:   // 单次持续三个小喷气结果。
                if (m_TargetPlayer.mCurrentNo2Times >= StarValue)
                {
                    if (!IsSendAniEvent)
                    {
                        this.SendEvent(GameEvent.FightingEvent.EVENT_FIGHT_SHOW_HINT, GetShowStruct(EGameHintType.Special_10, null, 1, TargetStarPos));
                    }
                    return true;
                }
                return false;
            case 19:
                if (m_TargetPlayer.mCurrentMaxSpeed >= (float)StarValue)
                {
                    if (!IsSendAniEvent)
                    {
                        this.SendEvent(GameEvent.FightingEvent.EVENT_FIGHT_SHOW_HINT, GetShowStruct(EGameHintType.Special_12, null, 1, TargetStarPos));
                    }
                    return true;
                }
                return false;
        }
        return false;
    }

    StructShowGameHint TmpSaveHintStruct;
    /// <summary>
    /// Fills and returns one shared instance, so each call overwrites the values that earlier
    /// callers received, and a listener that keeps the reference will see it change on the next
    /// hint.
    /// </summary>
    protected StructShowGameHint GetShowStruct(EGameHintType TargetType, object Values, int HintState = 0, object SubValue = null)
    {
        if (TmpSaveHintStruct == null)
        {
            TmpSaveHintStruct = new StructShowGameHint();
        }

        TmpSaveHintStruct.m_HintState = HintState;
        TmpSaveHintStruct.m_HintType = TargetType;
        TmpSaveHintStruct.m_Value = Values;
        TmpSaveHintStruct.m_SubValue = SubValue;

        return TmpSaveHintStruct;
    }
}
