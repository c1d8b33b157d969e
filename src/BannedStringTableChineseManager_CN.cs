/*
 * Adds no members to BannedStringTableChineseManager and shares its static lookups.
 */
using UnityEngine;

public class BannedStringTableChineseManager_CN : BannedStringTableChineseManager
{
}
