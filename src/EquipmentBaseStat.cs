/*
 * Turns an equipment table row and an enchant count into nine flat stat bonuses. Each bonus is the
 * row's base value plus the matching value from the enchant row that EnchantDataManager returns.
 * The bonuses can be read back by a numeric index from 0 to 8 or by EquipStatIndex.
 */
using UnityEngine;
using System;

public class EquipmentBaseStat
{
    public float hpEquipBonus;
    public float apEquipBonus;
    public float masteryEquipBonus;
    public float crEquipBonus;
    public float drEquipBonus;
    public float dgrEquipBonus;
    public float hrEquipBonus;
    public float carEquipBonus;
    public float cadrEquipBonus;

    /// <summary>
    /// When no enchant row exists for this kind, count and grade, the method returns before
    /// assigning anything. The fields then keep their earlier values, which are zeros on a fresh
    /// instance.
    /// </summary>
    public void BuildBaseStat(EquipTable equipTable, int enchantCount)
    {
        EnchantData enchantData = EnchantDataManager.GetDataAsKind (equipTable.equipKind, enchantCount, equipTable.equipGrade);
        if (enchantData == null) {
            string errorStr = String.Format (
                "Not exist EnchantData table" +
                "(equipKind({0}), enchaneCount({1}), equipGrade({2})) from equipTable : {3}", 
                              equipTable.equipKind.ToString (), enchantCount.ToString (), equipTable.equipGrade.ToString (),
                              equipTable.equipId.ToString ("X"));

            return;
        }

        // Enchant values below zero are clamped to zero, so they can only add: a base of 100 with
        // an enchant value of -5 gives 100, and with 20 it gives 120.
        hpEquipBonus = equipTable.baseHp + Math.Max (0, enchantData.hp);
        apEquipBonus = equipTable.baseAp + Math.Max (0, enchantData.ap);
        masteryEquipBonus = equipTable.baseMastery + Mathf.Max (0f, enchantData.mastery);
        crEquipBonus = equipTable.baseCr + Mathf.Max (0f, enchantData.cr);
        drEquipBonus = equipTable.baseDr + Mathf.Max (0f, enchantData.dr);
        dgrEquipBonus = equipTable.baseDgr + Mathf.Max (0f, enchantData.dgr);
        hrEquipBonus = equipTable.baseHr + Mathf.Max (0f, enchantData.hr);
        carEquipBonus = equipTable.baseCar + Mathf.Max (0f, enchantData.car);
        cadrEquipBonus = equipTable.baseCadr + Mathf.Max (0f, enchantData.cadr);
    }

    public float GetValueAtIndex(int statIndex)
    {
        // This index order must match InventoryEquipmentData.GetValueAtIndex and the index passed
        // to StringTableManager.GetEquipStatName. Any index outside 0 to 8 yields 0.
        switch(statIndex)
        {
        case 0: return hpEquipBonus;
        case 1: return apEquipBonus;
        case 2: return masteryEquipBonus;
        case 3: return crEquipBonus;
        case 4: return drEquipBonus;
        case 5: return dgrEquipBonus;
        case 6: return hrEquipBonus;
        case 7: return carEquipBonus;
        case 8: return cadrEquipBonus;
        }

        return 0f;
    }

    public float GetValueAtIndex(EquipStatIndex statIndex)
    {
        return GetValueAtIndex((int)statIndex);
    }
}
