/*
 * Subclass of GuildRaidBossTableManager that declares only an empty constructor.
 */
using System.Runtime.CompilerServices;

public class GuildRaidBossTableManager_CN : GuildRaidBossTableManager
{
    
    public GuildRaidBossTableManager_CN()
    {
    }
}
