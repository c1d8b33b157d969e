/*
 * Subclasses CreatureRecruitManager and adds or overrides no members at all.
 */
using UnityEngine;
using CsvHelper;

public class CreatureRecruitManager_CN : CreatureRecruitManager
{

}
