// Plain stand-in of the social posting (Twitter) plugin's types, which the game names only in its TwitterManagerInterface (no class implements it).
/// <summary>
/// The plugin's event dispatcher contract that the game's Twitter manager interface extends.
/// </summary>
public interface IDispatcher
{
}

/// <summary>
/// A post in progress, as PostWithAuthCheck would hand it back.
/// </summary>
public class TwitterPostingTask
{
}

/// <summary>
/// The signed-in user's profile.
/// </summary>
public class TwitterUserInfo
{
}
