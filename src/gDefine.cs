/// <summary>
/// Shared definitions: the swipe directions GameRoot tells apart.
/// </summary>
public static class gDefine
{
    public enum Direction
    {
        Left,
        Right,
        Up,
        Down
    }
}
