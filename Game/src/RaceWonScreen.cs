/// <summary>
/// Shown when the player's car finishes first.
/// </summary>
public class RaceWonScreen : BaseScreen
{
}
