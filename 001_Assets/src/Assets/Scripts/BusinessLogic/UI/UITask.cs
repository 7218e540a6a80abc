/*
 * Shows the task window: a list of task entries sorted with TaskSort, and a detail area for the
 * selected task with its target, intro, progress bar, reward icons and action buttons. Start takes
 * the task list from TaskDataManager and calls ShowList, which reuses pooled entries by row index,
 * picks the entry to select, and passes to SetCurrentTask and ShowTaskInfo to fill the details
 * from m_taskInfo. While the window is enabled, task add, delete, update and award events either
 * rebuild the list or refresh the details. Clicks on entries come back through OnActivation, and
 * drawing an award plays a flying effect toward the main interface's gold icon.
 */
using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class UITask : UIBase {

    public GameObject m_hasTaskObj;
    public GameObject m_noTaskObj;

    public UILabel m_txtTarget;
    public UILabel m_txtIntro;

    public UIButton m_btnHandle;
    public UIButton m_btnGuide;

    public UIGrid m_taskGrid;
    public UIGrid m_awardGrid;

    public UILabel m_txtProgress;

    public UITaskItem m_itemPrefab;
    public UITaskAwardItem m_awardItemPrefab;

    public UIPanel m_mask;
    public UISprite m_rateBase;
    public GameObject m_rateCursor;

    public GameObject m_taskGuide;
    public GameObject m_taskGuide2;

    public GameObject m_DebugUI;
    public UIButton m_btnTest;
    public UIInput m_testInput;
    public UILabel m_targetValueLabel;

    private List<TaskInfo> m_taskList = new List<TaskInfo>();
    /// <summary>
    /// Maps a task id to the entry that shows it, and is overwritten on each rebuild. Only
    /// OnHandleTaskDel removes a key. OnActivation uses this map to check that a clicked tag
    /// belongs to a listed task.
    /// </summary>
    private Dictionary<uint, UITaskItem> m_itemDic = new Dictionary<uint, UITaskItem>();
    /// <summary>
    /// Pool of list entries keyed by row index. Rows beyond the current task count are hidden, not
    /// destroyed, so the pool only grows.
    /// </summary>
    private Dictionary<int, UITaskItem> m_item2Dic = new Dictionary<int, UITaskItem>();
    /// <summary>
    /// The same pooling for reward icons, keyed by reward slot index.
    /// </summary>
    private Dictionary<int, UITaskAwardItem> m_itemAwardDic = new Dictionary<int, UITaskAwardItem>();
    private TaskInfo m_taskInfo;
    /// <summary>
    /// The entry to select after a rebuild. The next rebuild or a deletion of its task deselects
    /// it.
    /// </summary>
    private UITaskItem firstItem;

    /// <summary>
    /// Looked up once in Start. PlayAwardFly and PlayGoldEff use its title panel and gold icon.
    /// </summary>
    private UIMainInterface uiMain;

    void Start() {

        m_taskGuide.SetActive(false);
        m_taskGuide2.SetActive(false);

        m_txtTarget.text = string.Empty;
        m_txtIntro.text = string.Empty;
        // Default debug value. When the debug UI is visible, ShowTaskInfo replaces it with the
        // first target value of the shown task.
        m_testInput.label.text = "1";
        m_DebugUI.gameObject.SetActive(TaskDataManager.TaskTest);

        m_taskList = TaskDataManager.Instance.taskList;

        uiMain = UIManager.Singleton().GetCurrentUIWithName("UIMainInterface") as UIMainInterface;
        ShowList();
    }

    void Update() {
    }

    void OnEnable() {
        // Handlers are registered here and removed in OnDisable, so a hidden window ignores task
        // events.
        InitButtonMessage(this.transform);

        RegistEvent(GameEvent.EventTask.TASK_ADD, OnHandleTaskAdd);
        RegistEvent(GameEvent.EventTask.TASK_DEL, OnHandleTaskDel);
        RegistEvent(GameEvent.EventTask.TASK_UPDATE, OnHandleTaskUpdate);
        RegistEvent(GameEvent.EventTask.TASK_DRAW_AWARD, OnHandleTaskDrawAward);
    }

    void OnDisable() {

        UnRegistEvent(GameEvent.EventTask.TASK_ADD, OnHandleTaskAdd);
        UnRegistEvent(GameEvent.EventTask.TASK_DEL, OnHandleTaskDel);
        UnRegistEvent(GameEvent.EventTask.TASK_UPDATE, OnHandleTaskUpdate);
        UnRegistEvent(GameEvent.EventTask.TASK_DRAW_AWARD, OnHandleTaskDrawAward);

    }

    /// <summary>
    /// Rebuilds the list. The selection is the first entry in sorted order whose task is in draw
    /// state; otherwise pooled row 0; a pending sub-task guide overrides both. For example, with
    /// three tasks where only the third can be drawn, the third entry is selected.
    /// </summary>
    private void ShowList() {

        HideList();
        m_taskGuide2.SetActive(false);

        int count = m_taskList.Count;

        UITaskItem item;
        UITaskItem guideItem = null;

        m_taskList.Sort(new TaskSort());

        m_noTaskObj.SetActive(count == 0);
        m_hasTaskObj.SetActive(count != 0);

        // Clears the previous selection before a new one is picked, so only one tag stays
        // selected.
        if (firstItem != null) {
            firstItem.m_tag.select = false;
            firstItem = null;
        }

        for (int i = 0; i < count; i++) {

            TaskInfo taskInfo = m_taskList[i];

            if (!m_item2Dic.TryGetValue(i, out item)) {
                item = CreateItem();
                m_item2Dic[i] = item;
            }

            item.name = "item" + i;
            item.gameObject.SetActive(true);
            item.m_tag.m_activation_fun = OnActivation;
            item.ShowInfo(m_taskList[i]);
            m_itemDic[taskInfo.id] = item;

            if (firstItem == null) {
                if (taskInfo.isDrawState) {
                    firstItem = item;
                }
            }

            // guideSubTask fires once: it is cleared when the main-type-1 task matching the first
            // entry of m_SubList is found, so the guide arrow appears a single time.
            if (TaskDataManager.Instance.guideSubTask) {
                if (m_taskList[i] != null && m_taskList[i].MainType == 1 && m_taskList[i].id == DataConfigTask.Singleton().m_SubList[0].ID) {

                    TaskDataManager.Instance.guideSubTask = false;
                    guideItem = item;
                }
            }
        }

        // Repositions after every entry is activated, so the grid lays out only the visible rows.
        m_taskGrid.Reposition();

        // Falls back to pooled row 0 when no task is in draw state.
        if (firstItem == null && m_item2Dic.Count > 0) {
            firstItem = m_item2Dic[0];
        }

        if (guideItem != null) {

            m_taskGuide2.SetActive(true);
            // For an entry at (300, -120, 0), the arrow is placed at (195, -185, 0) and tweens
            // down 30 units to y -215.
            Vector3 offset = new Vector3(guideItem.transform.localPosition.x - 105, guideItem.transform.localPosition.y - 65, guideItem.transform.localPosition.z);
            m_taskGuide2.transform.localPosition = offset;

            TweenPosition_Extern tween = m_taskGuide2.GetComponent<TweenPosition_Extern>();
            if (tween != null) {
                tween.from = offset;
                tween.to = new Vector3(offset.x, offset.y - 30, offset.z);
                tween.Play();
            }

            firstItem = guideItem;
        }

        SetCurrentTask();
    }

    /// <summary>
    /// Deselects and deactivates every pooled entry before a rebuild reuses them.
    /// </summary>
    private void HideList() {

        foreach (UITaskItem item in m_item2Dic.Values) {

            item.m_tag.select = false;
            item.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Instantiates an entry under the task grid and gives it the grid's layer so the grid's camera
    /// renders it.
    /// </summary>
    private UITaskItem CreateItem() {

        UITaskItem item = (UITaskItem)GameObject.Instantiate(m_itemPrefab);

        GameObjectTool.AttachToFatherWithRestore(item.gameObject, m_taskGrid.gameObject);
        NGUITools.SetLayer(item.gameObject, m_taskGrid.gameObject.layer);

        return item;
    }

    /// <summary>
    /// Copies the chosen entry's info into m_taskInfo and selects its tag. With no entry,
    /// m_taskInfo keeps its current value, and ShowTaskInfo then either fills or clears the
    /// details.
    /// </summary>
    private void SetCurrentTask() {

        if (firstItem != null) {

            m_taskInfo = firstItem.m_info;
            firstItem.m_tag.select = true;
        }

        ShowTaskInfo();

    }

    /// <summary>
    /// Fills the detail area from m_taskInfo, or hides the bar and buttons and blanks the texts
    /// when it is null.
    /// </summary>
    private void ShowTaskInfo() {

        if (m_taskInfo != null) {

            m_mask.gameObject.SetActive(true);
            m_rateCursor.gameObject.SetActive(true);
            m_rateBase.gameObject.SetActive(true);

            m_txtTarget.text = m_taskInfo.config.Target;
            m_txtIntro.text = m_taskInfo.config.Intro;

            bool isDraw = m_taskInfo.isDrawState;

            // A task in draw state always shows a full bar and 100%, whatever its progressRate is.
            if (isDraw) {
                float rate = 1;
                float pos = m_rateBase.width;
                Vector4 clipInfo = m_mask.baseClipRegion;
                m_mask.baseClipRegion = new Vector4(clipInfo.x, clipInfo.y, pos, clipInfo.w);
                m_mask.clipOffset = new Vector2(pos / 2, m_mask.clipOffset.y);
                m_txtProgress.text = "100%";

                // Puts the cursor 25 units before the bar's end.
                m_rateCursor.transform.localPosition = new Vector3(m_mask.transform.localPosition.x + pos - 25, m_rateCursor.transform.localPosition.y);
            }
            else {
                // The clip width is the bar width times the rate. With width 200 and rate 0.37,
                // pos is 74, the clip offset x is 37 and the label reads 37%.
                float rate = m_taskInfo.progressRate;
                float pos = m_rateBase.width * rate;
                Vector4 clipInfo = m_mask.baseClipRegion;
                m_mask.baseClipRegion = new Vector4(clipInfo.x, clipInfo.y, pos, clipInfo.w);

                m_mask.clipOffset = new Vector2(pos / 2, m_mask.clipOffset.y);
                m_txtProgress.text = ((int)(rate * 100)) + "%";

                // Keeps the cursor at least 25 units from the mask's left edge. For example, pos
                // 10 places it at mask x + 25.
                m_rateCursor.transform.localPosition = new Vector3(m_mask.transform.localPosition.x + (pos < 25 ? 25 : pos), m_rateCursor.transform.localPosition.y);
            }

            // The guide bubble is visible only for the task matching the first entry of
            // m_InfoList; for any other task it is faded to alpha 0.
            if (DataConfigTask.Singleton().m_InfoList[0].ID == m_taskInfo.id) {

                m_taskGuide.GetComponent<UIPanel>().alpha = 1;

                if (m_taskGuide.active) {

                    var label = m_taskGuide.GetComponentInChildren<UILabel>();
                    label.text = (isDraw ? "领取奖励" : "点击这里进行任务");
                    // Sizes the bubble background to the label's width plus 40 after the text
                    // changes.
                    m_taskGuide.GetComponentInChildren<UISprite>().width = label.width + 40;
                }
            }
            else {

                m_taskGuide.GetComponent<UIPanel>().alpha = 0;
            }

            // The guide button shows only when the config asks for a guide and the task is not in
            // draw state. The handle button shows only in draw state.
            m_btnGuide.gameObject.SetActive(m_taskInfo.config.needGuide && !isDraw);
            m_btnHandle.gameObject.SetActive(isDraw);
            ShowAwardList();

            if (m_DebugUI.activeSelf) {

                m_targetValueLabel.text = string.Empty;

                // Reads progress[i] for each target index, so progress must have at least as many
                // entries as targetValue.
                for (int i = 0; i < m_taskInfo.config.targetValue.Length; i++) {
                    int index = i + 1;
                    m_targetValueLabel.text += "第" + index + "目标=>(" + m_taskInfo.progress[i] + "/" + m_taskInfo.config.targetValue[i] + ")";
                }

                m_testInput.label.text = m_taskInfo.config.targetValue[0].ToString();
            }

        }
        else {

            m_mask.gameObject.SetActive(false);
            m_rateCursor.gameObject.SetActive(false);
            m_rateBase.gameObject.SetActive(false);

            m_btnGuide.gameObject.SetActive(false);
            m_btnHandle.gameObject.SetActive(false);

            m_txtTarget.text = string.Empty;
            m_txtIntro.text = string.Empty;
            m_txtProgress.text = string.Empty;

            HideAwardList();
        }
    }

    /// <summary>
    /// Callback set on every entry's tag. The tag's tagID holds the task id written by
    /// UITaskItem.ShowInfo. The method reads fresh info from TaskDataManager rather than the
    /// entry's cached copy, and it leaves firstItem unchanged.
    /// </summary>
    private object OnActivation(object arg) {

        UIActivityTagItem tag = arg as UIActivityTagItem;

        if (tag == null) {
            return null;
        }

        UITaskItem item;

        if (m_itemDic.TryGetValue((uint)tag.tagID, out item)) {
            m_taskInfo = TaskDataManager.Instance.GetTaskInfo((uint)tag.tagID);
            ShowTaskInfo();
        }

        return null;
    }

    /// <summary>
    /// Shows rewardCount icons taken from rewardList, so rewardList must hold at least rewardCount
    /// elements.
    /// </summary>
    private void ShowAwardList() {

        HideAwardList();

        if (m_taskInfo == null) {
            return;
        }

        UITaskAwardItem item;

        for (int i = 0; i < m_taskInfo.config.rewardCount; i++) {

            if (!m_itemAwardDic.TryGetValue(i, out item)) {
                item = CreateAwardItem();
                m_itemAwardDic[i] = item;
            }

            item.name = "award" + i;
            item.gameObject.SetActive(true);
            item.ShowInfo(m_taskInfo.config.rewardList[i]);
        }

        m_awardGrid.Reposition();
    }

    private void HideAwardList() {

        foreach (UITaskAwardItem item in m_itemAwardDic.Values) {

            item.gameObject.SetActive(false);
        }
    }

    private UITaskAwardItem CreateAwardItem() {

        UITaskAwardItem item = (UITaskAwardItem)GameObject.Instantiate(m_awardItemPrefab);

        GameObjectTool.AttachToFatherWithRestore(item.gameObject, m_awardGrid.gameObject);
        NGUITools.SetLayer(item.gameObject, m_awardGrid.gameObject.layer);

        return item;
    }

    public void OnClickClose() {
        SendEvent(GameEvent.UIEvent.EVENT_UI_HIDE_UI, "UITask");
    }

    /// <summary>
    /// Requests the award for the current task by id, main type as a byte and pos. The panel
    /// refreshes later through the TASK_DRAW_AWARD, TASK_DEL or TASK_UPDATE events.
    /// </summary>
    public void OnClickHandle() {

        LogManager.Log("点击操作按钮-----");

        if (m_taskInfo != null) {
            TaskDataManager.Instance.ReqGetTaskAward(m_taskInfo.id, (byte)m_taskInfo.MainType, m_taskInfo.pos, true);
        }
    }

    public void OnClickGuide() {
        // Delays by 0.02 s before WaitTaskClick closes the window and starts the task's guide by
        // guideID.
        Invoke("WaitTaskClick", 0.02f);
    }

    private void WaitTaskClick() {

        if (m_taskInfo != null) {
            OnClickClose();
            UIGuideManager.Singleton().showGuideById(m_taskInfo.config.guideID);
        }
    }

    /// <summary>
    /// Debug handler. In draw state it acts like the handle button; otherwise it sends the input as
    /// a uint. uint.Parse throws on empty, non-numeric or negative text.
    /// </summary>
    public void OnClickTest() {

        LogManager.Log("点击Test按钮-----");

        if (m_taskInfo.isDrawState) {
            OnClickHandle();
            return;
        }

        uint value = uint.Parse(m_testInput.label.text);
        TaskNetManager.Instance.ReqTaskTest(m_taskInfo.id, (byte)m_taskInfo.MainType, value);
    }

    protected object OnHandleTaskAdd(object pSender) {

        if (pSender is TaskInfo) {
            ShowList();
        }
        return null;
    }

    /// <summary>
    /// If the deleted task is the one on display, it clears the selection so ShowList picks again,
    /// then drops the id mapping and rebuilds.
    /// </summary>
    protected object OnHandleTaskDel(object pSender) {

        if (pSender is TaskInfo) {
            TaskInfo taskInfo = (TaskInfo)pSender;

            if (m_taskInfo != null && taskInfo.id == m_taskInfo.id) {
                m_taskInfo = null;
                firstItem.m_tag.select = false;
                firstItem = null;
            }

            m_itemDic.Remove(taskInfo.id);
            ShowList();
        }

        return null;
    }

    /// <summary>
    /// Refreshes only the details, and only when the update is for the displayed task. List entries
    /// refresh themselves through their own TASK_UPDATE handler.
    /// </summary>
    protected object OnHandleTaskUpdate(object pSender) {

        TaskInfo taskInfo = (TaskInfo)pSender;

        if (taskInfo == null) {
            return null;
        }

        if (m_taskInfo != null && m_taskInfo.id == taskInfo.id) {

            m_taskInfo = TaskDataManager.Instance.GetTaskInfo(m_taskInfo.id);
            ShowTaskInfo();
        }

        return null;
    }

    /// <summary>
    /// The payload of this event is the task id as a uint. Other payload types are ignored.
    /// </summary>
    protected object OnHandleTaskDrawAward(object pSender) {

        if (pSender is uint) {

            uint taskId = (uint)pSender;

            if (m_taskInfo != null && m_taskInfo.id == taskId) {

                CheckAwardEffect();
            }
        }

        return null;
    }

    /// <summary>
    /// For each shown reward slot, plays the fly effect for ATTR rewards whose id is 4. Slots
    /// without reward info are skipped.
    /// </summary>
    private void CheckAwardEffect() {

        if (m_taskInfo == null || m_taskInfo.config == null) {
            return;
        }

        UITaskAwardItem item;

        for (int i = 0; i < m_taskInfo.config.rewardCount; i++) {

            if (m_itemAwardDic.TryGetValue(i, out item)) {

                if (item.m_info == null) {
                    continue;
                }

                if (item.m_info.type == RewardType.ATTR && item.m_info.id == 4u) {
                    PlayAwardFly(item.gameObject);
                }
            }
        }
    }

    /// <summary>
    /// Spawns the GAIN_GOLD effect at the reward's position with z set to -3, and the effect
    /// destroys itself after 0.4 s. iTween moves it over the same 0.4 s to the gold icon.
    /// </summary>
    private void PlayAwardFly(GameObject item) {

        float useTime = 0.4f;

        Vector3 fromPos = item.transform.position;

        GameObject effect = (GameObject)GameObject.Instantiate(ResourcesManager.Singleton().LoadGameEffectObj(EffectID.GAIN_GOLD));

        effect.AddComponent("EffectAutoDestroy");
        effect.GetComponent<EffectAutoDestroy>().TimeOut = useTime;

        GameObjectTool.AttachToFatherWithRestore(effect, this.gameObject);
        NGUITools.SetLayer(effect, this.gameObject.layer);
        effect.transform.position = new Vector3(fromPos.x, fromPos.y, -3);

        Camera mainCamera = NGUITools.FindCameraForLayer(uiMain.gameObject.layer);
        // The gold icon lives under another camera. Its position goes to screen space through that
        // camera and back to world space through this window's camera, so the tween ends on the
        // icon.
        Vector3 cameraScreen = mainCamera.WorldToScreenPoint(uiMain.titlePanel.m_goldIcon.transform.position);
        Camera camera = NGUITools.FindCameraForLayer(this.gameObject.layer);
        Vector3 cameraWorld = camera.ScreenToWorldPoint(cameraScreen);
        Hashtable ht = new Hashtable();
        ht.Add("position", cameraWorld);
        ht.Add("time", useTime);
        ht.Add("easeType", iTween.EaseType.easeOutSine);

        iTween.MoveTo(effect, ht);

        // Scales the gold icon once the flight time has passed.
        Invoke("PlayGoldEff", useTime);
    }

    private void PlayGoldEff() {
        if (uiMain != null) {
            uiMain.titlePanel.PlayGoldScale(false);
        }
    }
}
