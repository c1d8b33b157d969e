/*
 * Reuses the world-boss monster spawning behaviour unchanged as a separate action type.
 */
using UnityEngine;

public class WorldBossRaidBossSpawningAction : WorldBossRaidMonsterSpawningAction
{
	public WorldBossRaidBossSpawningAction ()
	{
	}
}
