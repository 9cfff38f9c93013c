/*
 * Binds this context to UIType.GoldGame through the base constructor.
 */
using UIFrame;
using UnityEngine;

public class GoldGameContext : BaseContext
{
    public GoldGameContext() : base(UIType.GoldGame)
    {
    }
}
