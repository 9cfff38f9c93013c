namespace UIFrame
{
    /// <summary>
    /// Where a UIType is found: under the HomePage canvas, under the room manager, or the tip prefab.
    /// </summary>
    public enum Type
    {
        HomePage,
        Room,
        Tip
    }
}
