/*
 * Derives from ArenaTeamListManager without adding or overriding any member.
 */
using UnityEngine;

public class ArenaTeamListManager_CN : ArenaTeamListManager
{
}
