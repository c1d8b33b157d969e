/*
 * Subclass of GuildSkillInfoManager that adds nothing and inherits all its behaviour.
 */
using UnityEngine;

public class GuildSkillInfoManager_CN : GuildSkillInfoManager
{
}
