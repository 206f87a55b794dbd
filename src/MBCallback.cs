using System;
using UnityEngine;

/// <summary>
/// A callback that belongs to a script: once the script is destroyed it is no longer called.
/// </summary>
public class MBCallback
{
    private MonoBehaviour owner;
    private Action action;

    public MBCallback(MonoBehaviour owner, Action action)
    {
        this.owner = owner;
        this.action = action;
    }

    public void Call()
    {
        if (owner != null)
        {
            action();
        }
    }
}

public class MBCallback<T>
{
    private MonoBehaviour owner;
    private Action<T> action;

    public MBCallback(MonoBehaviour owner, Action<T> action)
    {
        this.owner = owner;
        this.action = action;
    }

    public void Call(T value)
    {
        if (owner != null)
        {
            action(value);
        }
    }
}
