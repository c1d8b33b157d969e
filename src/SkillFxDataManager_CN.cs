/*
 * Declares a subclass of SkillFxDataManager that adds no members of its own.
 */
using UnityEngine;
using CsvHelper;

public class SkillFxDataManager_CN : SkillFxDataManager {}
