/// <summary>
/// Covers the view while screens are swapped.
/// </summary>
public class TransitionScreen : BaseScreen
{
}
