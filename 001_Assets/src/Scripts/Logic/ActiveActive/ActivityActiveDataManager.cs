/*
 * Keeps the client's activity progress values per type from server messages and answers reward
 * questions from them. A full list arrives in batches that gather in mCacheList and replace
 * mDataInfo only when the batch flagged is_over == 1 arrives. Change messages update or add one
 * type. Reward checks combine the user's active_sum and active_award_flag bits with thresholds
 * from DataConfigActiveReward. Singleton() returns the instance whose Awake ran last, and null
 * before any Awake.
 */
using UnityEngine;
using System.Collections.Generic;
using zenvodor.app.activity;

public class ActivityActiveDataManager : DataUserBase
{

    /*-----------------------Variable---------------------*/

    private static ActivityActiveDataManager m_Interface;
    private DataConfigActiveReward mRewardConfig;
    private List<BinActiveData2C> mDataInfo = new List<BinActiveData2C>();

    //缓存接受到的Active信息
    private List<BinActiveData2C> mCacheList = new List<BinActiveData2C>();

    /*-----------------------Function-----------------------*/
    public static ActivityActiveDataManager Singleton()
    {
        return m_Interface;
    }

    void Awake()
    {
        m_Interface = this;
    }


    #region  UnityFunction
    void OnEnable()
    {
        RegistEvent(GameEvent.WebEvent.kMSGIDX_REP_SHOW_ACTIVE_LIST_INFO,	        OnHandleNotifyActiveList);
        RegistEvent(GameEvent.WebEvent.kMSGIDX_REP_ACTIVE_CHANGE,	                OnHandleNotifyActiveChange);

    }
    void OnDisable()
    {
        UnRegistEvent(GameEvent.WebEvent.kMSGIDX_REP_SHOW_ACTIVE_LIST_INFO, OnHandleNotifyActiveList);
        UnRegistEvent(GameEvent.WebEvent.kMSGIDX_REP_ACTIVE_CHANGE, OnHandleNotifyActiveChange);
    }
    #endregion

    /*-----------------------Property----------------------*/

    #region Property

    private DataConfigActiveReward m_RewardConfig
    {
        get
        {
            if (mRewardConfig == null)
            {
                mRewardConfig = DataConfigActiveReward.Singleton();
            }
            return mRewardConfig;
        }
    }


    #endregion

    /*-----------------------Event---------------------*/
    private object OnHandleNotifyActiveList(object pSender)
    {
        zenvodor.protocol.ss2c.RepShowActiveList tmpList = pSender as zenvodor.protocol.ss2c.RepShowActiveList;

        //缓存消息
        for(int i = 0; i < tmpList.amount; i ++ )
        {
            mCacheList.Add(tmpList.elems[i]);
        }
            

        //消息最后次发送完成后设置Active信息        
        if(tmpList.is_over == 1)
        {
            // The finished list replaces the old one entirely, so a type missing from the last
            // full list is dropped; clearing the cache readies it for the next sequence.
            mDataInfo.Clear();
            for(int i = 0; i < mCacheList.Count; i ++ )
            {
                mDataInfo.Add(mCacheList[i]);
            }
            mCacheList.Clear();
        }

        return null;
    }

    /// <summary>
    /// 服务器发送的Active数据更改消息
    /// </summary>
    /// <param name="pSender"></param>
    /// <returns></returns>
    private object OnHandleNotifyActiveChange(object pSender)
    {
        zenvodor.protocol.ss2c.RepActiveChange tmpValue = pSender as zenvodor.protocol.ss2c.RepActiveChange;
        SetValueWithType((uint)tmpValue.type, tmpValue.activityProgress.value);
        
        Debug.Log("Change Active Type:" + tmpValue.type + " " + tmpValue.type + " To Value:" + tmpValue.activityProgress.value);

        return null;
    }

    /*-----------------------Function-----------------------*/
    #region  GetFunction

    /// <summary>
    /// 是否存在用户没有领取的Active快速奖励
    /// </summary>
    /// <returns></returns>
    public bool GetIsCountGetReward()
    {
        // Reward IDs run from 1 to the configured count; the result is true as soon as one is
        // unclaimed and the total reaches its first Act_Point entry. For example, with thresholds
        // 30, 60 and 90, reward 1 claimed and a total of 70, reward 2 qualifies and the result is
        // true.
        for (int i = 0; i < m_RewardConfig.GetRewardCount(); i++)
        {
            if (!GetIsPlayerGetActiveItem(i + 1))
            {
                if(GetPlayerTotalActiveValue() >= m_RewardConfig.GetConfigInfoWithID((uint)(i+1)).Act_Point[0])
                {
                    return true;
                }
            }
        }
        return false;
    }

    /// <summary>
    /// 获取用户是否已经获得了指定的Active实物获得道具，Flag 是指道具的位置值 从 1 开始
    /// </summary>
    /// <param name="FlagID"></param>
    /// <returns></returns>
    public bool GetIsPlayerGetActiveItem(int FlagID)
    {
        // Tests bit FlagID of the award flags, so bit 0 is never tested; FlagID 2 checks mask 4.
        return (DataUserManager.Singleton().GetUserInfo().active_award_flag & (1 << FlagID)) > 0;
    }

    /// <summary>
    /// 获取用户当前总Active的数值
    /// </summary>
    /// <returns></returns>
    public uint GetPlayerTotalActiveValue()
    {                                                  
        return DataUserManager.Singleton().GetUserInfo().active_sum;
    }

    public void SendGetActiveItem(int FlagID)
    {
        zenvodor.protocol.c2ss.ReqActiveAward tmpAward = new zenvodor.protocol.c2ss.ReqActiveAward();
        // Only the low byte of FlagID is sent.
        tmpAward.rule = (byte)FlagID;
        SendEvent(GameEvent.WebEvent.kMSGIDX_ACTIVE_AWARD, tmpAward);
    }

    public void SendTestActiveInfo(uint MainType,uint Value)
    {
        zenvodor.protocol.c2ss.ReqActiveTest tmpTest = new zenvodor.protocol.c2ss.ReqActiveTest();
        tmpTest.type = (ActiveType)(byte)MainType;
        tmpTest.value = Value;
        SendEvent(GameEvent.WebEvent.kMSGIDX_REQ_ACTIVE_TEST, tmpTest);
    }

    /// <summary>
    /// 当前记录中，给定的任务ID应该处于哪个阶段
    /// </summary>
    public int GetStepWithTaskID(uint ID)
    {
        ActiveConfigInfo tmpInfo = DataConfigActive.Singleton().GetConfigInfoWithID(ID);
        if(tmpInfo == null)
        {
            Debug.LogError("No Target Active Info With ID:" + ID);
            // An unknown ID gives step 0, the same as having no progress.
            return 0;
        }
        return GetStepWithValue(GetValueWithType(tmpInfo.Type), tmpInfo.Target_Num);
    }

    /// <summary>
    /// 提交特定值，特定Value数组，数组当中的最大组件号就是进度值
    /// </summary>
    private int GetStepWithValue(uint Value, int[] ValueArray)
    {
        // Scans from the last threshold down, so with ascending thresholds the result is how many
        // are met. For example, value 25 with {10, 20, 30} fails 30, meets 20 and returns 2. A
        // value below the first entry, or an empty array, gives 0.
        for (int i = ValueArray.Length - 1; i >= 0; i--)
        {
            if (Value >= ValueArray[i])
            {
                return i + 1;
            }
        }
        return 0;
    }

    //根据类型获取值
    public uint GetValueWithType(uint Type)
    {
        // The first entry of the type wins; a type that is absent reads as 0.
        for (int i = 0; i < mDataInfo.Count; i++)
        {
            if ((uint)mDataInfo[i].type == Type)
            {
                return mDataInfo[i].value;
            }
        }
        return 0;
    }

    #endregion


    #region SetFunction

    //根据类型设置值
    public void SetValueWithType(uint Type, uint Value)
    {
        for (int i = 0; i < mDataInfo.Count; i++)
        {
            if ((uint)mDataInfo[i].type == Type)
            {
                // Entries are changed in place, so they are the same objects that arrived in the
                // list messages.
                mDataInfo[i].value = Value;
                return;
            }
        }
        // An unknown type gets a new entry, and its type is cut to a byte before it is stored.
        mDataInfo.Add(new BinActiveData2C());
        mDataInfo[mDataInfo.Count - 1].type = (ActiveType)(byte)Type;
        mDataInfo[mDataInfo.Count - 1].value = Value;
    }
    #endregion
}
