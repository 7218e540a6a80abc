/*
 * Holds the client's task lists and keeps them in step with server messages. A full task-list
 * message rebuilds three collections: open tasks by id, the same open tasks as a list, and
 * finished tasks by id; cancelled tasks are dropped. A change message either moves a task whose
 * award was drawn into the finished set and adds the task it carries, or updates the state and
 * progress of an open task. Each of these raises task events that other code and this class's own
 * check handler listen for. The query methods read only the open tasks.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using static zenvodor.protocol.ss2c;

public class TaskDataManager : DataUserBase
{
    #region 副本任务
    public static bool TaskTest = false;
    /// <summary>
    /// Set to true by AddTask when a MainType 1 task matching the first sub-task config is added;
    /// this class never clears it.
    /// </summary>
    public bool guideSubTask = false;
    #endregion
    private static TaskDataManager m_instance = null;
    public static TaskDataManager Instance 
    {
        get
        {
            return m_instance;
        }
    }
    /// <summary>
    /// Each construction replaces Instance, so Instance is the newest object and is null before the
    /// first one.
    /// </summary>
    public TaskDataManager()
    {
        m_instance = this;
    }
    //id / TaskInfo
    private Dictionary<uint, TaskInfo> m_taskInfoDic = new Dictionary<uint, TaskInfo>();
    //任务排序，优先级:只以服务器任务id，主，支网
    public List<TaskInfo> taskList = new List<TaskInfo>();
    //已经完成的任务
    private Dictionary<uint, TaskInfo> m_finishedDic = new Dictionary<uint, TaskInfo>();
    private void OnEnable()
    {
        RegistEvent(GameEvent.WebEvent.kMSGIDX_REP_SHOW_TASK_LIST_INFO, new RegistFunction(OnHandleTaskListInfo));
        RegistEvent(GameEvent.WebEvent.kMSGIDX_REP_TASK_CHANGE, new RegistFunction(OnHandleTaskChange));
        RegistEvent(GameEvent.EventTask.TASK_ADD, new RegistFunction(OnHandleTaskCheck));
        RegistEvent(GameEvent.EventTask.TASK_UPDATE, new RegistFunction(OnHandleTaskCheck));
    }

    private void OnDisable()
    {
        UnRegistEvent(GameEvent.WebEvent.kMSGIDX_REP_SHOW_TASK_LIST_INFO, new RegistFunction(OnHandleTaskListInfo));
        UnRegistEvent(GameEvent.WebEvent.kMSGIDX_REP_TASK_CHANGE, new RegistFunction(OnHandleTaskChange));
        UnRegistEvent(GameEvent.EventTask.TASK_ADD, new RegistFunction(OnHandleTaskCheck));
        UnRegistEvent(GameEvent.EventTask.TASK_UPDATE, new RegistFunction(OnHandleTaskCheck));
    }

    #region 内部
    /// <summary>
    /// The collections are cleared before the null check, so a null message leaves them empty and
    /// SetIsInit is not called. Example: entries id 1 finished, id 2 cancelled and id 3 open give
    /// m_finishedDic {1} and taskList [3]. For duplicate finished ids, the first entry is kept.
    /// </summary>
    private object OnHandleTaskListInfo(object pSender)
    {
        taskList.Clear();
        m_taskInfoDic.Clear();
        m_finishedDic.Clear();
        RepShowTaskList repInfo = (RepShowTaskList)pSender;
        if (repInfo == null)
        {
            return null;
        }
        for (int i = 0; i < repInfo.num; ++i)
        {
            uint id = repInfo.list[i].id;
            if (repInfo.list[i].state == zenvodor.app.task.TaskState.kTaskStateCancel)
            {
                continue;
            }
            if (repInfo.list[i].state == zenvodor.app.task.TaskState.kTaskStateFinish)
            {
                TaskInfo hasInfo;
                if (!m_finishedDic.TryGetValue(id, out hasInfo))
                {
                    hasInfo = new TaskInfo();
                    hasInfo.setData(repInfo.list[i]);
                    m_finishedDic.Add(id, hasInfo);
                }
            }
            else
            {
                TaskInfo hasInfo;
                if (!m_taskInfoDic.TryGetValue(repInfo.list[i].id, out hasInfo))
                {
                    hasInfo = new TaskInfo();
                }
                hasInfo.setData(repInfo.list[i]);
                m_taskInfoDic[hasInfo.id] = hasInfo;
                taskList.Add(hasInfo);
            }
        }
        SetIsInit(true);

        return null;
    }

    //可以被外部 [TaskGuideManager] 读取配置;
    public override bool GetIsInit()
    {
        return true;
    }

    private object OnHandleTaskChange(object pSender)
    {
        zenvodor.protocol.ss2c.RepTaskChange info = (zenvodor.protocol.ss2c.RepTaskChange)pSender;
        if (info == null)
        {
            return null;
        }
        // Looked up before the switch but used only by the update branch.
        TaskInfo hasInfo = GetTaskInfo(info.taskID);
        switch ((zenvodor.app.task.TaskUpdataEvent)info.updata_event)
        {
            // The drawn task is moved to the finished set and info.info is added as an open or
            // finished task.
            case zenvodor.app.task.TaskUpdataEvent.kAccdClientAward://领取任务奖励
                base.SendEvent(GameEvent.EventTask.TASK_DRAW_AWARD, info.taskID);
                RemoveTask(info.taskID);
                AddTask(info.info);
                break;
            case zenvodor.app.task.TaskUpdataEvent.kUpdateInfo://刷新任务信息
                // An update for an id that is not an open task is logged and dropped, with no
                // event.
                if (hasInfo == null)
                {
                    LogManager.LogError("OnHandleTaskChange->updata_event = " + info.updata_event + ", id = " + info.info.id + ",state = " + info.info.state);
                    return null;
                }
                hasInfo.UpdateState(info.info.state);
                hasInfo.UpdateProgress(info.info.progress_count);
                base.SendEvent(GameEvent.EventTask.TASK_UPDATE, hasInfo);
                break;
            default:
                Debug.LogError("[alan]服->OnHandleTaskChange->非法的的任务类型" + info.updata_event);
                break;
        }
        return null;
    }
    /// <summary>
    /// Runs on TASK_ADD and TASK_UPDATE. A task that can be drawn and whose config has open_Bmw ==
    /// 1 sets GlobalConst.isFirstEnter.
    /// </summary>
    private object OnHandleTaskCheck(object pSender)
    {
        TaskInfo update = (TaskInfo)pSender;
        if (update != null && update.isDrawState && update.config.open_Bmw == 1)
        {
            GlobalConst.isFirstEnter = true;
        }
        return null;
    }
    //移除任务
    void RemoveTask(uint id)
    {
        if (id == 0)
        {
            return;
        }
        TaskInfo hasInfo;
        if (m_finishedDic.TryGetValue(id, out hasInfo))
        {
            LogManager.Log("已经完成的任务 ID = " + id);
            return;
        }
        if (m_taskInfoDic.TryGetValue(id, out hasInfo))
        {
            taskList.Remove(hasInfo);
            m_taskInfoDic.Remove(id);
            m_finishedDic.Add(id, hasInfo);
            base.SendEvent(GameEvent.EventTask.TASK_DEL, hasInfo);
        }
        else
        {
            Debug.LogError("删除错误,不存在的ID = " + id);
        }
    }
    //添加任务
    void AddTask(zenvodor.protocol.ss2c.TaskInfo2c newInfo)
    {
        if (newInfo == null)
        {
            Debug.LogError("AddTask 任务信息不能为空");
            return;
        }
        TaskInfo hasInfo;
        if (newInfo.state == zenvodor.app.task.TaskState.kTaskStateFinish)
        {
            if (!m_finishedDic.TryGetValue(newInfo.id, out hasInfo))
            {
                hasInfo = new TaskInfo();
                hasInfo.setData(newInfo);
                m_finishedDic.Add(newInfo.id, hasInfo);
            }
            return;
        }

        if (!m_taskInfoDic.TryGetValue(newInfo.id, out hasInfo))
        {
            hasInfo = new TaskInfo();
            hasInfo.setData(newInfo);
            m_taskInfoDic.Add(newInfo.id, hasInfo);
            taskList.Add(hasInfo);
            // m_SubList[0] is read only for MainType 1 tasks, so the list must be non-empty by
            // then.
            if (hasInfo.MainType == 1 && hasInfo.id == DataConfigTask.Singleton().m_SubList[0].ID)
            {
                guideSubTask = true;
            }

            base.SendEvent(GameEvent.EventTask.TASK_ADD, hasInfo);
        }
        else
        {
            Debug.LogError("AddTask 已经存在的任务,不能重复添加 id = " + newInfo.id);
        }
    }
    #endregion

    #region 外部接口
    /// <summary>
    /// 请求领取奖励
    /// </summary>
    /// <param name="id">任务ID</param>
    /// <param name="type">任务类型</param>
    /// <param name="pos">献祭何石头什么，只有任务类型是献祭时候有效64（即LotterSoul1）56（LotterSoul2）48（LotterSoul3）</param>
    /// <param name="showWarn">错误则显示提示</param>
    public void ReqGetTaskAward(uint id, byte type, uint pos, bool showWarn = true)
    {
        TaskNetManager.Instance.ReqGetTaskAward(id, type, pos);
    }
   
    /// <summary>
    /// 接收任务
    /// </summary>
    /// <param name="id"></param>
    /// <param name="showWarn">错误则显示提示</param>
    /// <returns></returns>
    public bool CanAcceptTask(uint id, bool showWarn = true)
    {
        if (CheckTask(id, showWarn) == null)
        {
            return false;
        }
        return true;
    }
    /// <summary>
    /// 献祭任务
    /// </summary>
    /// <param name="id"></param>
    /// <param name="showWarn">错误则显示提示</param>
    /// <returns></returns>
    public bool CanPutInTask(uint id, bool showWarn = true)
    {
        if (CheckTask(id, showWarn) == null)
        {
            return false;
        }
        return true;
    }
    /// <summary>
    /// 退出任务
    /// </summary>
    /// <param name="id"></param>
    /// <param name="showWarn">错误则显示提示</param>
    /// <returns></returns>
    public bool CanQuitTask(uint id, bool showWarn = true)
    {
        if (CheckTask(id, showWarn) == null)
        {
            return false;
        }
        return true;
    }

    //返回是否存在此任务
    public TaskInfo CheckTask(uint id, bool showWarn = true)
    {
        TaskInfo hasInfo = GetTaskInfo(id);
        string msg = string.Empty;
        if (hasInfo == null)
        {
            LogManager.LogError("无法获取任务数据,id = " + id);
            return null;
        }
        else
        {
            return hasInfo;
        }
    }
    /// <summary>
    /// 是否可以领取任领取奖励
    /// </summary>
    /// <param name="id"></param>
    /// <param name="showWarn">错误则显示提示</param>
    /// <returns></returns>
    public bool CanDrawTaskAward(uint id, bool showWarn = true)
    {
        TaskInfo hasInfo = CheckTask(id, showWarn);
        if (hasInfo == null)
        {
            return false;
        }
        string msg = string.Empty;
        if (!hasInfo.isDrawState)
        {
            if (showWarn)
            {
                msg = Localization.Get("TASK_1");
                TipManager.Instance.ShowTip(msg);
            }
            return false;
        }
        return true;
    }
    #endregion
    #region 调用接口
    //获取指定ID配置信息
    public TaskInfo GetTaskInfo(uint id)
    {
        TaskInfo hasInfo;
        if (m_taskInfoDic.TryGetValue(id, out hasInfo))
        {
            return hasInfo;
        }
        return null;
    }
    //任务是否有完成了没提交的
    public bool HasFinishTask()
    {
        foreach (TaskInfo info in m_taskInfoDic.Values)
        {
            if (info.isDrawState)
            {
                return true;
            }
        }
        return false;
    }

    public bool NeedPlayEffect()
    {
        foreach (TaskInfo info in m_taskInfoDic.Values)
        {
            if (info.isDrawState || info.config.needShowEffect)
            {
                return true;
            }
        }
        return false;
    }

    //主线任务是否有完成了的
    public bool MainFinishTask(bool isMain = true)
    {
        foreach (TaskInfo info in m_taskInfoDic.Values)
        {
            if (info.isDrawState)
            {
                if (!isMain)
                {
                    return true;
                }

                if (info.MainType == 0)
                {
                    return true;
                }
            }
        }
        return false;
    }

    //获取当前主线任务数据
    public TaskInfo GetMainTask()
    {
        foreach (TaskInfo info in m_taskInfoDic.Values)
        {
            if (info.MainType == 0)//当前主线任务
            {
                return info;
            }
        }
        return null;
    }
    //是否开启了引导的完成的任务
    public TaskInfo GetFinishedTaskAndGuide()
    {
        taskList.Sort(new TaskSort());
        for (int i = 0; i < taskList.Count; i++)
        {
            if (taskList[i].isDrawState && taskList[i].config.EndGuide != 0)
            {
                return taskList[i];
            }
        }
        return null;
    }

    //判断是否是当前主线任务
    public bool IsCurrentMainTask(uint id)
    {
        TaskInfo temp = GetMainTask();
        if (temp != null)
        {
            return id == temp.id;
        }
        return false;
    }

    //是否已经完成主线任务
    public bool IsPassMainTask(uint id)
    {
        TaskInfo temp = GetMainTask();
        if (temp == null || temp.id > id)
        {
            return true;
        }
        return false;
    }
    #endregion
}
