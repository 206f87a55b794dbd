using System.IO;
using UnityEngine;

/// <summary>
/// The content that stages download after the install (Tables/DownloadContent): a stage can be
/// played once each of its files is in the content folder.
/// </summary>
public static class UpdateMgr
{
    public static string GetContentPath()
    {
        return Path.Combine(Application.persistentDataPath, "Content");
    }

    public static bool IsStageReady(int stage, bool logmissing = true)
    {
        foreach (ContentInfo info in TableMgr.instance.contentinfo)
        {
            if (info.stage == stage && !File.Exists(Path.Combine(GetContentPath(), info.name)))
            {
                if (logmissing)
                {
                    Debug.Log("stage " + stage + " content missing [" + info.name + "]");
                }
                return false;
            }
        }
        return true;
    }
}
