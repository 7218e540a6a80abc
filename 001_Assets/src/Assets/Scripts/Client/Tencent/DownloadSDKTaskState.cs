// 应用宝下载任务状态
public enum DownloadSDKTaskState
{
	/// <summary>
	/// Numbering starts at 1, so a zero value matches no named state.
	/// </summary>
	DownloadSDKTaskState_WAITING = 1,
	DownloadSDKTaskState_DOWNLOADING = 2,
	DownloadSDKTaskState_PAUSED = 3,
	DownloadSDKTaskState_SUCCEED = 4,
	DownloadSDKTaskState_Normal_Update_Succeed = 5,
}
