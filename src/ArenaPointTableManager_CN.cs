/*
 * Adds nothing; everything is inherited from ArenaPointTableManager.
 */
using UnityEngine;

public class ArenaPointTableManager_CN : ArenaPointTableManager
{
}
