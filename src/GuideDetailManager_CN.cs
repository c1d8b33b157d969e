/// <summary>
/// Empty subclass of GuideDetailManager with no members of its own.
/// </summary>
public class GuideDetailManager_CN : GuideDetailManager
{}
