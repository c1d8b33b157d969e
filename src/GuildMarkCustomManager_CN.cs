/*
 * Subclass of GuildMarkCustomManager that adds only an empty constructor.
 */
using System.Runtime.CompilerServices;

public class GuildMarkCustomManager_CN : GuildMarkCustomManager
{
    
    public GuildMarkCustomManager_CN()
    {
    }
}
