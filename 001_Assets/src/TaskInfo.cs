/*
 * Holds one task's client-side state, filled from a server message by setData or updated piecemeal
 * by UpdateProgress and UpdateState. Setting id also loads the task's config from the
 * DataConfigTask singleton, and progressRate depends on that config, so id must be set before
 * progress is rated. TaskSort orders tasks by MainType, then puts claimable tasks first, then
 * sorts by id.
 */
using static zenvodor.protocol.ss2c;
using zenvodor.app.task;
using System.Collections.Generic;
using UnityEngine;

public class TaskInfo
{
    private uint m_id;
    public TaskState state;                     //状态
    public uint pos;                            //位置
    public TaskConfigInfo config;              //任务配置信息
    private float m_progressRate;
    public  uint[] progress = new uint[2];      //目标值

    public TaskInfo()
    {

    }

    public void setData(TaskInfo2c info)
    {
        if (info == null)
        {
            return;
        }
        // Goes through the id setter so config is loaded before SetFinishRate reads it below.
        this.id = info.id;
        this.state = info.state;
        this.progress = info.progress_count;
        this.pos = info.pos;
        SetFinishRate();
    }
    /// <summary>
    /// 更新进度
    /// </summary>
    /// <param name="progress"></param>
    public void UpdateProgress(uint[] progress)
    {
        this.progress = progress;
        SetFinishRate();

    }

    /// <summary>
    /// 计算进度
    /// </summary>
    private void SetFinishRate()
    {
        if (config == null)
        {
            this.m_progressRate = 0;
            return;
        }
        int length = config.targetValue.Length;
        float total = 0;
        // Progress entries beyond the target count are skipped.
        for (int i = 0; i < progress.Length; i++)
        {
            if (i < length)
            {
                if (progress[i] > config.targetValue[i])
                {
                    LogManager.LogError("id => " + id + "\tname => " + config.Name + "\nserver -> 第" + (i + 1) + "个目标值 =>"
                                        + progress[i] + " 超过client的目标值 =>" + config.targetValue[i]);
                }
                // Ratios are not clamped, so an over-target value can push the average above 1;
                // progressRate caps it.
                total += (float)progress[i] / (float)config.targetValue[i];
            }
        }
        this.m_progressRate = total / length;
    }

    public float progressRate
    {
        get
        {
            return Mathf.Min(1, m_progressRate);//去尾，
        }
    }

    /// <summary>
    /// 修改状态
    /// </summary>
    /// <param name="state"></param>
    public void UpdateState(zenvodor.app.task.TaskState state)
    {
        this.state = state;
    }

    public uint id
    {
        set
        {
            m_id = value;
            config = DataConfigTask.Singleton().GetConfigInfo(id);
            if (config == null)
            {
                Debug.LogError("找不到配置信息 id = " + id);
            }
        }
        get
        {
            return m_id;
        }
    }

    public uint MainType
    {
        get
        {
            return config != null ? config.MainType : 0;
        }
    }

    public bool isDrawState
    {
        get
        {
            return state == TaskState.kTaskStateCanGet;
        }
    }
    public bool isDoing
    {
        get
        {
            return state == TaskState.kTaskStateDoing;
        }
    }

    /// <summary>
    /// Maps MainType 0 and 1 to localized labels; any other type shows "无".
    /// </summary>
    public string typeName
    {
        get
        {
            switch (config.MainType)
            {
                case 0://主线
                    return Localization.Get("TASK_2");
                case 1://支线
                    return Localization.Get("TASK_3");
                default://子任务
                    return "无";
            }
        }
    }
}
/// <summary>
/// 已展示
/// 未领取
/// 可领取
/// 已完成
/// </summary>
public class TaskSort : IComparer<TaskInfo>
{
    /// <summary>
    /// Within the same MainType, claimable (isDrawState) tasks come first.
    /// </summary>
    public int Compare(TaskInfo x, TaskInfo y)
    {
        if (x.MainType == y.MainType)
        {
            if (x.isDrawState && !y.isDrawState)
            {
                return -1;
            }

            if (!x.isDrawState && y.isDrawState)
            {
                return 1;
            }
            // Unsigned subtraction wraps, and the int cast turns it back into the sign; e.g. ids 3
            // and 5 give -2.
            return (int)(x.id - y.id);
        }
        return (int)(x.MainType - y.MainType);
    }
}
