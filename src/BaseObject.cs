using UnityEngine;

/// <summary>
/// A scene object that gets the broadcasts of MessageMgr, and knows whether the player is in the
/// interactive part of the location.
/// </summary>
public class BaseObject : MonoBehaviour
{
    public enum InteractiveState
    {
        None,
        Start,
        End
    }

    protected InteractiveState interactiveState = InteractiveState.None;

    protected virtual void OnEnable()
    {
        MessageMgr.AddListener(gameObject);
    }

    void OnDestroy()
    {
        MessageMgr.RemoveListener(gameObject);
    }

    void StartInteractive()
    {
        interactiveState = InteractiveState.Start;
    }

    void EndInteractive()
    {
        interactiveState = InteractiveState.End;
    }
}
