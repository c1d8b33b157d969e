/*
 * Subclass of GuildSkillDataManager that adds only an empty constructor.
 */
using System.Runtime.CompilerServices;

public class GuildSkillDataManager_CN : GuildSkillDataManager
{
    
    public GuildSkillDataManager_CN()
    {
    }
}
