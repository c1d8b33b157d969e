/*
 * Tween direction and enable/disable enums; DisableCondition reuses Direction's signs, -1 for
 * reverse and 1 for forward.
 */
namespace AnimationOrTween
{
    public enum Direction : int
    {
        Reverse = -1,
        Toggle = 0,
        Forward = 1,
    }

    public enum DisableCondition : int
    {
        DisableAfterReverse = -1,
        DoNotDisable = 0,
        DisableAfterForward = 1,
    }

    public enum EnableCondition : int
    {
        DoNothing = 0,
        EnableThenPlay = 1,
    }
}
