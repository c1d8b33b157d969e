using UnityEngine;
using CsvHelper;

/// <summary>
/// Regional subclass; behaviour comes entirely from the base manager.
/// </summary>
public class CreatureRebirthManager_CN : CreatureRebirthManager
{

}
