/// <summary>
/// Inherits everything from NightmareDungeonDataManager and adds no members of its own.
/// </summary>
public class NightmareDungeonDataManager_CN : NightmareDungeonDataManager {
}
