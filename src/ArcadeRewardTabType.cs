/// <summary>
/// Tabs of the arcade reward window.
/// </summary>
public enum ArcadeRewardTabType
{
}
