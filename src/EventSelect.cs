/// <summary>
/// The window of the event the player has just started.
/// </summary>
public class EventSelect : BaseWindow
{
}
