using UnityEngine;

/// <summary>
/// The script of a location's or cutscene's art: puts effects on it.
/// </summary>
public class LocDecoreBase : MonoBehaviour
{
    protected virtual void Awake()
    {
    }

    protected virtual void Start()
    {
    }

    /// <summary>
    /// The effect prefab at that resource path, placed under parent at (x, y, z).
    /// </summary>
    public GameObject FXPrefab(string path, Transform parent, float x, float y, float z)
    {
        GameObject fx = Instantiate(Resources.Load<GameObject>(path), parent);
        fx.name = Resources.Load<GameObject>(path).name;
        fx.transform.localPosition = new Vector3(x, y, z);
        return fx;
    }

    /// <summary>
    /// Puts the water effect fx on the object at that path under this one, and returns it.
    /// </summary>
    public GameObject FXWater(string path, string fx, float a = 1f, float b = 1f, float c = 1f, bool flag = false, float d = 0f, float e = 0f, float f = 0f)
    {
        GameObject go = transform.Find(path).gameObject;
        go.GetComponent<Renderer>().material = new Material(Shader.Find(fx));
        return go;
    }
}
