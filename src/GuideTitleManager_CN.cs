/// <summary>
/// Empty subclass of GuideTitleManager that declares nothing of its own.
/// </summary>
public class GuideTitleManager_CN : GuideTitleManager
{}
