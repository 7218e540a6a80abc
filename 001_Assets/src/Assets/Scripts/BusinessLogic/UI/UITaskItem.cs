/*
 * One row in the task list. ShowInfo writes the task id into the tag, which UITask.OnActivation
 * reads back, and shows the success flag, type name and title. While enabled, the row listens for
 * TASK_UPDATE and redraws itself from TaskDataManager when the update is for its own task.
 */
using UnityEngine;
using zenvodor.app.task;

public class UITaskItem : Controller{
    public UILabel m_sprTaskType;
    public UISprite m_sprTaskFlag;
    public UILabel m_txtTitle;

    public UIActivityTagItem m_tag;

    public TaskInfo m_info;
    private UITagInfo tagInfo;

    void Start() {

        if (m_tag && m_tag.m_uiTog) {
            // Stops a click on the selected entry from clearing its selection.
            m_tag.m_uiTog.canCancelSelect = false;
        }
    }

    void OnEnable() {
        RegistEvent(GameEvent.EventTask.TASK_UPDATE, OnHandleTaskUpdate);
    }

    void OnDisable() {
        UnRegistEvent(GameEvent.EventTask.TASK_UPDATE, OnHandleTaskUpdate);
    }

    public void ShowInfo(TaskInfo info) {

        this.m_info = info;

        if (m_info != null) {

            m_tag.tagID = (int)m_info.id;

            m_sprTaskFlag.gameObject.SetActive(m_info.state == TaskState.SUCCESS);
            m_sprTaskType.text = m_info.typeName;
            m_txtTitle.text = m_info.config.Name;
        }
        else {

            m_txtTitle.text = string.Empty;
        }
    }

    protected object OnHandleTaskUpdate(object pSender) {

        TaskInfo taskInfo = (TaskInfo)pSender;

        if (m_info != null && m_info.id == taskInfo.id) {

            TaskInfo info = TaskDataManager.Instance.GetTaskInfo(m_info.id);
            ShowInfo(info);
        }

        return null;
    }
}
