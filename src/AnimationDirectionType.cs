/// <summary>
/// Tween groups of directed animations (the group number of AnimationUtil.PlayTweenWithChildren).
/// </summary>
public enum AnimationDirectionType
{
	Left,
	Right,
}
