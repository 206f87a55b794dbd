using UnityEngine;

/// <summary>
/// A pers's portrait: the body picture with a face picture over it.
/// </summary>
public class AvatarPers : MonoBehaviour
{
    private PersInfo info;

    /// <summary>
    /// Shows the pers, with its normal face unless told otherwise; null shows nobody.
    /// </summary>
    public void SetPers(PersInfo persInfo, bool normalmimic = true)
    {
        info = persInfo;
        if (info != null)
        {
            transform.Find("Texture").GetComponent<LoadTextureFromSA>().SetPath(info.Get128Path());
            if (normalmimic)
            {
                SetMimic(MimicType.Normal);
            }
        }
    }

    public void SetMimic(MimicType mimic)
    {
        if (info != null)
        {
            transform.Find("Mimic").GetComponent<LoadTextureFromSA>().SetPath(info.GetMimicPath(mimic));
        }
    }
}
