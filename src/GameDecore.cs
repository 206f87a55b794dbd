using UnityEngine;

/// <summary>
/// The script of a stage location's backdrop (Loc20, Loc21, ...): its Awake builds the backdrop from
/// the art's children, found by name, with these helpers. gameloc is the GameLocation showing it.
/// </summary>
public class GameDecore : LocDecoreBase
{
    protected GameLocation gameloc;

    protected override void Awake()
    {
        base.Awake();
        if (transform.parent != null)
        {
            gameloc = transform.parent.GetComponent<GameLocation>();
        }
    }

    /// <summary>
    /// An active copy of original under this object, at the original's local place.
    /// </summary>
    protected GameObject CopyOb(string copyName, GameObject original)
    {
        GameObject copy = Instantiate(original);
        copy.SetActive(true);
        copy.name = copyName;
        copy.transform.parent = transform;
        copy.transform.localPosition = original.transform.localPosition;
        return copy;
    }

    /// <summary>
    /// An active copy of original under goParent at (x, y, z); xs -1 mirrors it.
    /// </summary>
    protected GameObject CopyObParent(string copyName, GameObject goParent, GameObject original, float xs, float x, float y, float z)
    {
        GameObject copy = Instantiate(original);
        copy.SetActive(true);
        copy.name = copyName;
        copy.transform.parent = goParent.transform;
        copy.transform.localPosition = new Vector3(x, y, z);
        copy.transform.localScale = new Vector3(xs, 1, 1);
        return copy;
    }

    /// <summary>
    /// count copies of the child name, name_00, name_01, ..., in a row from x, step apart and y
    /// higher, each a layer at that depth; the child itself is hidden.
    /// </summary>
    protected void CopyObMultiply(string name, int count, float depth, float x, float y, float step)
    {
        GameObject original = transform.Find(name).gameObject;
        for (int i = 0; i < count; i++)
        {
            GameObject copy = CopyOb(name + "_" + i.ToString("00"), original);
            copy.transform.localPosition = original.transform.localPosition + new Vector3(x + step * i, y, 0);
            Parallax par = copy.AddComponent<Parallax>();
            par.depth = depth;
        }
        original.SetActive(false);
    }

    /// <summary>
    /// Makes the child name a layer at that depth, shifted by correctionX and correctionZ.
    /// </summary>
    protected void SetParallax(string name, float depth, float correctionX, float correctionZ, float swingY = 0, float swingSpeedY = 0, float swingPhaseY = 0)
    {
        SetParallaxY(name, depth, correctionX, 0, correctionZ, swingY, swingSpeedY, swingPhaseY);
    }

    protected void SetParallaxY(string name, float depth, float correctionX, float correctionY, float correctionZ, float swingY = 0, float swingSpeedY = 0, float swingPhaseY = 0)
    {
        Parallax par = transform.Find(name).gameObject.AddComponent<Parallax>();
        par.depth = depth;
        par.correctionX = correctionX;
        par.correctionY = correctionY;
        par.correctionZ = correctionZ;
        par.swingy = swingY;
        par.swingspeedy = swingSpeedY;
        par.swingphasay = swingPhaseY;
    }

    protected void GrassSwim(GameObject go, float strength, float speed, float phase)
    {
        ShaderSwiming.Set(go, ShaderSwiming.Mode.Top, strength, speed, phase);
    }

    /// <summary>
    /// The child name moved under parent, at (x, y, z).
    /// </summary>
    protected GameObject GOParentPos(string name, GameObject parent, float x, float y, float z)
    {
        GameObject go = transform.Find(name).gameObject;
        go.transform.parent = parent.transform;
        go.transform.localPosition = new Vector3(x, y, z);
        return go;
    }

    /// <summary>
    /// Hides the child name, a template whose copies are all made.
    /// </summary>
    protected void DisOb(string name)
    {
        transform.Find(name).gameObject.SetActive(false);
    }

    /// <summary>
    /// go gets its own copy of its material, drawn in that render queue.
    /// </summary>
    protected void SetRenderQueue(GameObject go, int queue)
    {
        Renderer rend = go.GetComponent<Renderer>();
        Material mat = Instantiate(rend.material);
        mat.renderQueue = queue;
        mat.name = "SetRenderQueue_" + queue;
        rend.sharedMaterial = mat;
    }

    /// <summary>
    /// A plant name copied from the template grass1, grass2 or grass3 (kind 0, 1 or 2), at (x, y, z)
    /// and that scale, a layer at that depth.
    /// </summary>
    protected void CreateGrass(string name, float x, float y, float z, float scale, int kind, float depth, float correctionX, float correctionZ)
    {
        GameObject grass = CopyObParent(name, gameObject, transform.Find("grass" + (kind + 1)).gameObject, 1, x, y, z);
        grass.transform.localScale = new Vector3(scale, scale, scale);
        Parallax par = grass.AddComponent<Parallax>();
        par.depth = depth;
        par.correctionX = correctionX;
        par.correctionZ = correctionZ;
    }

    /// <summary>
    /// Whether tr is within tolerance (a part of the screen's width) of the middle of the location
    /// camera's view, sideways.
    /// </summary>
    protected bool IsCenterPos(Transform tr, float tolerance)
    {
        if (Main.cam.gameCamera == null)
        {
            return false;
        }
        return Mathf.Abs(tr.position.x - Main.cam.gameCamera.transform.position.x) < tolerance * Screen.width;
    }
}
