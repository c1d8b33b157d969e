/*
 * Subclass of GuildRaidRewardManager that declares only an empty constructor.
 */
using System.Runtime.CompilerServices;

public class GuildRaidRewardManager_CN : GuildRaidRewardManager
{
    
    public GuildRaidRewardManager_CN()
    {
    }
}
