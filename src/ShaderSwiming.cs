using UnityEngine;

/// <summary>
/// The sway of a plant's sprite, drawn by its shader: the part named by the mode swings by strength
/// at speed, starting at phase, so neighbouring plants given other phases do not sway together.
/// </summary>
public class ShaderSwiming : MonoBehaviour
{
    public enum Mode
    {
        Top
    }

    public Mode mode;
    public float strength;
    public float speed;
    public float phase;

    public static void Set(GameObject go, Mode mode, float strength, float speed, float phase)
    {
        ShaderSwiming swim = go.GetComponent<ShaderSwiming>();
        if (swim == null)
        {
            swim = go.AddComponent<ShaderSwiming>();
        }
        swim.mode = mode;
        swim.strength = strength;
        swim.speed = speed;
        swim.phase = phase;
    }
}
