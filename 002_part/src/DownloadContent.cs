using UnityEngine;

/// <summary>
/// The window that fetches the content of a stage that is not in the content folder yet
/// (UpdateMgr); with downloadandrestrt the game starts again once it is in.
/// </summary>
public class DownloadContent : BaseWindow
{
    public enum StartType
    {
        downloadandrestrt
    }

    private StartType startType;
    private bool autostart;

    public void SetStartParam(StartType type, bool autostart = false)
    {
        startType = type;
        this.autostart = autostart;
    }

    protected override void Init()
    {
        Debug.LogFormat(this, "{0}.Init: [startType]={1} [autostart]={2}", GetType().Name, startType, autostart);
    }
}
