/// <summary>
/// Callback signatures for download progress, passed as an int, and for success or failure.
/// </summary>
public delegate void DownloadProgressCB(int progress);
public delegate void DownloadSucceedCB(bool Succeed);
