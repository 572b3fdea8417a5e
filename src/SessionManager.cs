/// <summary>
/// Values kept for this run of the game only.
/// </summary>
public class SessionManager
{
    public static int currentLevel;
}
