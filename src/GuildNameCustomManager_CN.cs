/*
 * Subclass of GuildNameCustomManager that adds only an empty constructor.
 */
using System.Runtime.CompilerServices;

public class GuildNameCustomManager_CN : GuildNameCustomManager
{
    
    public GuildNameCustomManager_CN()
    {
    }
}
