/// <summary>
/// Empty subclass of GuildAttendanceDataManager adding no members.
/// </summary>
public class GuildAttendanceDataManager_CN : GuildAttendanceDataManager
{}
