/// <summary>
/// The menu's first screen.
/// </summary>
public class StartScreen : BaseScreen
{
}
