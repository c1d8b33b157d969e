/// <summary>
/// Inherits everything from NickNameManager and adds no members of its own.
/// </summary>
public class NickNameManager_CN : NickNameManager {
}
