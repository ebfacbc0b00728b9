/// <summary>
/// Shown when the player's car finishes behind another car.
/// </summary>
public class RaceLostScreen : BaseScreen
{
}
