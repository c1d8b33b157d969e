/*
 * Subclass of GuildMemberLimitManager that adds only an empty constructor.
 */
using System.Runtime.CompilerServices;

public class GuildMemberLimitManager_CN : GuildMemberLimitManager
{
    
    public GuildMemberLimitManager_CN()
    {
    }
}
