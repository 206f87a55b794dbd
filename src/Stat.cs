/// <summary>
/// The game's switches for testing it.
/// </summary>
public static class Stat
{
    public static bool isCheatMode;
}
