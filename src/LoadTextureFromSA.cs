using UnityEngine;

/// <summary>
/// Loads a picture from the game's streaming assets into the object's UITexture. The pictures
/// are not shipped here, so the texture is blank and carries the path it was loaded from.
/// </summary>
public class LoadTextureFromSA : MonoBehaviour
{
    public void SetPath(string path, MBCallback onLoaded = null)
    {
        Texture2D texture = new Texture2D(2, 2);
        texture.name = path;
        GetComponent<UITexture>().mainTexture = texture;
        if (onLoaded != null)
        {
            onLoaded.Call();
        }
    }
}
