/*
 * Subclasses CreatureRecruitStringManager and adds or overrides no members at all.
 */
using UnityEngine;
using CsvHelper;

public class CreatureRecruitStringManager_CN : CreatureRecruitStringManager
{

}
