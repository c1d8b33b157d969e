/*
 * Subclasses CreatureTypeManager and adds or overrides no members at all.
 */
using UnityEngine;
using CsvHelper;

public class CreatureTypeManager_CN : CreatureTypeManager
{

}
