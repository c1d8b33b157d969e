/*
 * Subclasses CreatureGeneManager and adds or overrides no members at all.
 */
using UnityEngine;
using CsvHelper;

public class CreatureGeneManager_CN : CreatureGeneManager
{

}
