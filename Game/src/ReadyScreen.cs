/// <summary>
/// The race's screen before StartRace.
/// </summary>
public class ReadyScreen : BaseScreen
{
}
