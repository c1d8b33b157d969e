/*
 * Derives from AtlasTableManager and declares nothing of its own.
 */
using UnityEngine;

public class AtlasTableManager_CN : AtlasTableManager
{
}
