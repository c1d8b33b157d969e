/// <summary>
/// Plays, once, an animation whose type arrives as the first Awake parameter. If that animation is
/// Appeal, it switches to a looping Stand animation when the end frame is reached. The state
/// reports itself endable at any time.
/// </summary>
public class AppealState : GameStateWithAsset
{
    private AnimationType _animationType;

    protected override AnimationType animationType
    {
        get
        {
            return _animationType;
        }
    }

    protected override UnityEngine.WrapMode wrapMode
    {
        get
        {
            return UnityEngine.WrapMode.Once;
        }
    }

    public override bool IsEndable()
    {
        return true;
    }

    public override void Awake(params object[] parameters)
    {
        // The parameter must be a boxed byte. Unboxing any other boxed type, even an int, throws
        // InvalidCastException before the enum cast.
        _animationType = (AnimationType)((byte)parameters[0]);

        base.Awake(parameters);
    }

    protected override void OnEndFrame()
    {
        base.OnEndFrame();
        
        if(_animationType == AnimationType.Appeal)
        {
            PlayAnimation(AnimationType.Stand, UnityEngine.WrapMode.Loop);
        }
    }
}
