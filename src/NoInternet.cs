/// <summary>
/// Tells the player there is no connection.
/// </summary>
public class NoInternet : BaseWindow
{
    void PressOk()
    {
        CloseWindow();
    }
}
