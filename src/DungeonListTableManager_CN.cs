/*
 * Empty subclass of DungeonListTableManager with no added members or overrides.
 */
using UnityEngine;

public class DungeonListTableManager_CN : DungeonListTableManager
{

}
