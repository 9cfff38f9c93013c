/// <summary>
/// The bottom bar's tabs.
/// </summary>
public enum ButtonState
{
    home,
    rank,
    shop,
    task
}
