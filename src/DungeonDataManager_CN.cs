/*
 * Empty subclass of DungeonDataManager that adds no members or overrides.
 */
using UnityEngine;

public class DungeonDataManager_CN : DungeonDataManager
{

}
