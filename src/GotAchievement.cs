/// <summary>
/// Tells the player of an achievement.
/// </summary>
public class GotAchievement : BaseWindow
{
    public PlayerAchievData achiev;
}
