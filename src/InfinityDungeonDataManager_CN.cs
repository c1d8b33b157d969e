/*
 * Subclass of InfinityDungeonDataManager declaring no members of its own.
 */
using UnityEngine;

public class InfinityDungeonDataManager_CN : InfinityDungeonDataManager
{
}
