using UnityEngine;

/// <summary>
/// A window opened by WindowsMgr: its body is the "Window" child. It fades in when shown and out
/// when closed, and gets the messages sent to it while it is enabled. The back key closes the top
/// window once it is shown.
/// </summary>
public class BaseWindow : MonoBehaviour
{
    public bool movetoshow = true;
    protected Transform bodytr;
    protected bool isShow;

    void Start()
    {
        bodytr = transform.Find("Window");
        Init();
        if (movetoshow)
        {
            MoveToShow();
        }
        else
        {
            isShow = true;
        }
    }

    void Update()
    {
        if (isShow && WindowsMgr.window == gameObject && Input.GetKeyDown(KeyCode.Escape))
        {
            OnPressEscape();
        }
        DoUpdate();
    }

    protected virtual void Init()
    {
    }

    protected virtual void DoUpdate()
    {
    }

    protected virtual void MoveToShow()
    {
        bodytr.MoveAlpha(0f, 1f, WindowsMgr.GetMoveWindowDuration(), () => { isShow = true; });
    }

    protected virtual void CloseWindow()
    {
        CloseWindowFinally(false);
    }

    /// <summary>
    /// Closes the window whatever it is doing; immediately skips the fade-out.
    /// </summary>
    protected void CloseWindowFinally(bool immediately)
    {
        isShow = false;
        if (immediately)
        {
            WindowsMgr.RemoveWindow(gameObject);
        }
        else
        {
            bodytr.MoveAlpha(0f, WindowsMgr.GetMoveWindowDuration(), () => WindowsMgr.RemoveWindow(gameObject));
        }
    }

    protected virtual void OnPressEscape()
    {
        CloseWindow();
    }

    /// <summary>
    /// Opens T over this window; this one is on top again when T closes.
    /// </summary>
    protected void SetPreviousWindow<T>(bool movetoshow = false, bool hideprevious = false) where T : BaseWindow
    {
        WindowsMgr.ActiveWindow<T>(movetoshow, hideprevious);
    }

    protected virtual void OnEnable()
    {
        MessageMgr.AddListener(gameObject);
    }

    protected virtual void OnDisable()
    {
        MessageMgr.RemoveListener(gameObject);
    }
}
