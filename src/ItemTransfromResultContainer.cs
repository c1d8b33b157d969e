/*
 * Singleton that holds one reusable result object per item operation, created once and reached
 * through instance. Code running an operation fills the matching result, and readers later fetch
 * it by property or, for creatures, by operation type through GetBaseCreatureAtComposeType.
 * ClearResultAsComposeType maps an operation type to the result it resets; rebirth and awakening
 * share one object. Because each result is shared, a new operation of the same type overwrites
 * what an earlier one stored.
 */
using UnityEngine;

public class ItemTransfromResultContainer
{
#region 변수
    private readonly CreatureRebirthResult _creatureRebirthResult;
    private readonly CreatureUpgradeResult _creatureUpgradeResult;
    private readonly CreatureEXPResult _creatureEXPResult;
    private readonly EquipmentGradeUPResult _equipmentGradeUPResult;
    private readonly RuneGradeUPResult _RuneGradeUPResult;
    private readonly EquipmentSmeltResult _equipmentSmeltResult;
    private readonly EquipmentOptionChangeResult _equipmentOptionChangeResult;
    private readonly EquipmentDisAssemblyResult _equipmentDisAssemblyResult;
    private readonly RuneDisAssemblyResult _RuneDisAssemblyResult;
    private readonly EquipmentTranscendResult _equipmentTranscendResult;
#endregion

    /// <summary>
    /// Private, so the static field holds the only instance; every result field is readonly and
    /// assigned once here.
    /// </summary>
    private ItemTransfromResultContainer()
    {
        _creatureRebirthResult = new CreatureRebirthResult();
        _creatureUpgradeResult = new CreatureUpgradeResult();
        _creatureEXPResult = new CreatureEXPResult();
        _equipmentGradeUPResult = new EquipmentGradeUPResult();
        _RuneGradeUPResult = new RuneGradeUPResult();
        _equipmentSmeltResult = new EquipmentSmeltResult();
        _equipmentOptionChangeResult = new EquipmentOptionChangeResult();
        _equipmentDisAssemblyResult = new EquipmentDisAssemblyResult();
        _equipmentTranscendResult = new EquipmentTranscendResult();
        _RuneDisAssemblyResult = new RuneDisAssemblyResult();
    }
    /// <summary>
    /// Set by the static field initializer, so it already exists the first time instance is read.
    /// </summary>
    private static readonly ItemTransfromResultContainer _instance = new ItemTransfromResultContainer();
#region 프로퍼티
    public CreatureRebirthResult creatureRebirthResult
    {
        get { return _creatureRebirthResult; }
    }

    public CreatureUpgradeResult creatureUpgradeResult
    {
        get { return _creatureUpgradeResult; }
    }

    public CreatureEXPResult creatureEXPResult
    {
        get { return _creatureEXPResult; }
    }

    public EquipmentGradeUPResult equipmentGradeUPResult
    {
        get { return _equipmentGradeUPResult; }
    }

    public RuneGradeUPResult RuneGradeUPResult
    {
        get { return _RuneGradeUPResult; }
    }

    public EquipmentSmeltResult equipmentSmeltResult
    {
        get { return _equipmentSmeltResult; }
    }

    public EquipmentOptionChangeResult equipmentOptionChangeResult
    {
        get { return _equipmentOptionChangeResult; }
    }

    public EquipmentDisAssemblyResult equipmentDisAssemblyResult
    {
        get { return _equipmentDisAssemblyResult; }
    }

    public RuneDisAssemblyResult RuneDisAssemblyResult
    {
        get { return _RuneDisAssemblyResult; }
    }
    
    public EquipmentTranscendResult equipmentTranscendResult
    {
        get { return _equipmentTranscendResult; }
    }
    

    public static ItemTransfromResultContainer instance
    {
        get { return _instance; }
    }
#endregion
    /// <summary>
    /// Returns null for any type without a creature result, such as the equipment types. The
    /// upgrade and EXP results hold null until their setters store a creature, and the rebirth
    /// result does so until SetCurrentBaseCreature runs.
    /// </summary>
    public InventoryCreatureData GetBaseCreatureAtComposeType(ComposeTypes type)
    {
        switch (type)
        {
            case ComposeTypes.CreaturePotentialUpgrade:
                // Reads through instance, which is this same object, since the private constructor
                // allows only one.
                return instance._creatureUpgradeResult.baseCreature;
            case ComposeTypes.CreatureEXP:
                return instance._creatureEXPResult.baseCreature;
            case ComposeTypes.CreatureRebirth:
            case ComposeTypes.CreatureAwakening:
                return instance._creatureRebirthResult.baseCreature;
            default :
                return null;
        }
    }
    
    /// <summary>
    /// CreaturePotentialUpgrade and any type without a case leave every result untouched.
    /// </summary>
    public void ClearResultAsComposeType(ComposeTypes type)
    {
        switch (type)
        {
            case ComposeTypes.CreaturePotentialUpgrade:
                break;
            case ComposeTypes.CreatureEXP:
                instance._creatureEXPResult.Clear();
                break;
            case ComposeTypes.EquipmentGradeUP:
                instance._equipmentGradeUPResult.Clear();
                break;
            case ComposeTypes.RuneGradeUP:
                instance._RuneGradeUPResult.Clear();
                break;
            case ComposeTypes.RuneDisAssembly:
                instance._RuneDisAssemblyResult.Clear();
                break;
            case ComposeTypes.EquipmentSmelt:
                instance._equipmentSmeltResult.Clear();
                break;
            case ComposeTypes.EquipmentOptionChange:
                instance._equipmentOptionChangeResult.Clear();
                break;
            // Awakening has no result object of its own, so it resets the same object as rebirth.
            case ComposeTypes.CreatureRebirth:
            case ComposeTypes.CreatureAwakening:
                instance._creatureRebirthResult.Clear();
                break;
            case ComposeTypes.EquipmentDisAssembly:
                instance._equipmentDisAssemblyResult.Clear();
                break;
            case ComposeTypes.EquipTranscend:
                instance._equipmentTranscendResult.Clear();
                break;
        }
    }
}
