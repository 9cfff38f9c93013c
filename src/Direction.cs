/// <summary>
/// DigitalScroll 的滚动方向
/// </summary>
public enum Direction
{
    HORIZONTAL,
    VERTICAL,
}
