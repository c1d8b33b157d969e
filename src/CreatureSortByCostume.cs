/*
 * Orders the creature groups of the costume list by four keys in turn: isLord groups first, then
 * groups holding at least one unowned new costume, then groups with inventory creature data, then
 * creature name ascending. A key is checked only when all earlier keys tie. For example, a
 * non-lord group with a new costume still ranks below every lord group.
 */
using System.Collections.Generic;

public class CreatureSortByCostume : IComparer<CostumeShowData>
{
    public CreatureSortByCostume()
    {
    }

    public int Compare(CostumeShowData left, CostumeShowData right)
    {
        int result = 0;

        // 로드 순서는 가장 앞으로
        result = CompareIsLord(left, right);
        if (result != 0)
        {
            return result;
        }

        result = CompareIsNew(left, right);
        if (result != 0)
        {
            return result;
        }

        // 기본 캐릭터가 상위
        result = CompareInvenData(left.invenCreatureData, right.invenCreatureData);
        if (result != 0)
        {
            return result;
        }

        // Name 순 오름차순
        result = string.Compare(left.creatureData.name, right.creatureData.name);
        return result;
    }

    public int CompareIsNew(CostumeShowData left, CostumeShowData right)
    {
        if ((left != null) && (right == null))
            return -1;
        if ((left == null) && (right != null))
            return 1;

        bool leftIsNew = false;
        bool rightIsNew = false;

        // 보유하고 있지 않은데, 신상품임
        for (int i = 0; i < left.CostumeShowElementDataList.Count; ++i)
        {
            if (InventoryCostumeManager.instance.GetItem(left.CostumeShowElementDataList[i].costumeData.costumeNumber) != null)
                continue;

            if (left.CostumeShowElementDataList[i].shopData.iconTag == 1) // 1 : 신상품
            {
                leftIsNew = true;
                break;
            }
        }

        for (int i = 0; i < right.CostumeShowElementDataList.Count; ++i)
        {
            if (InventoryCostumeManager.instance.GetItem(right.CostumeShowElementDataList[i].costumeData.costumeNumber) != null)
                continue;

            if (right.CostumeShowElementDataList[i].shopData.iconTag == 1) // 1 : 신상품
            {
                rightIsNew = true;
                break;
            }
        }

        // Only a difference counts here; two new groups or two non-new groups tie and go on to the
        // next key.
        if (leftIsNew != rightIsNew)
        {
            if (leftIsNew == true)
            {
                return -1;
            }
            if (rightIsNew == true)
            {
                return 1;
            }
        }

        return 0;
    }

    public int CompareIsLord(CostumeShowData left, CostumeShowData right)
    {
        if (left.isLord == true && right.isLord == false)
        {
            return -1;
        }
        else if (left.isLord == false && right.isLord == true)
        {
            return 1;
        }

        return 0;
    }

    public int CompareInvenData(InventoryCreatureData left, InventoryCreatureData right)
    {
        // Null inventory data sorts after non-null data, so creatures with an inventory entry
        // lead; the contents of the data are not compared.
        if (left == null && right != null)
        {
            return 1;
        }
        else if (left != null && right == null)
        {
            return -1;
        }

        return 0;
    }
}
