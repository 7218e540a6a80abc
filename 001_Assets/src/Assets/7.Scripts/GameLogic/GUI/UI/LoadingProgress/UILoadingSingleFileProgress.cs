/*
 * Shows progress for a single file download: while enabled it moves the slider on each per-file
 * progress event and hides itself by its own UI name when the finish event arrives.
 */
using UnityEngine;

public class UILoadingSingleFileProgress : UIBase
{
    public UILabel m_HitLabel;
    public UISlider m_Progress;


    void Start()
    {

    }

    public override void ShowUI(object pSender)
    {
        base.ShowUI(pSender);

    }

    // Update is called once per frame
    void Update()
    {

    }

    void OnEnable()
    {
        RegistEvent(GameEvent.FightingEvent.EVENT_FIGHT_DOWNDLOAD_ONE_FILE_FINISH, DoneDownload);
        RegistEvent(GameEvent.FightingEvent.EVENT_FIGHT_DOWNDLOAD_ONE_FILE_PROGRESS, DownloadProgressChanged);
    }

    void OnDisable()
    {
        UnRegistEvent(GameEvent.FightingEvent.EVENT_FIGHT_DOWNDLOAD_ONE_FILE_FINISH, DoneDownload);
        UnRegistEvent(GameEvent.FightingEvent.EVENT_FIGHT_DOWNDLOAD_ONE_FILE_PROGRESS, DownloadProgressChanged);
    }

    private object DownloadProgressChanged(object arg)
    {
        // The payload is unboxed straight to int, so any other type throws; a progress of 40 gives
        // a slider value of 0.4.
        int progress = (int)arg;
        m_Progress.value = (float)progress / 100f;
        return null;
    }

    private object DoneDownload(object arg)
    {
        SendEvent(GameEvent.UIEvent.EVENT_UI_HIDE_UI, "UILoadingSingleFileProgress");
        return null;
    }
}
