/*
 * Declares SkillLevelTableManager_CN as a subclass of SkillLevelTableManager with no added
 * members.
 */
using UnityEngine;
using CsvHelper;
public class SkillLevelTableManager_CN : SkillLevelTableManager {}
