/*
 * Orders the costumes inside one creature group: costumes not owned and tagged new come first,
 * then the rest by costumeName ascending.
 */
using System.Collections.Generic;

public class CostumeSort : IComparer<CostumeShowElementData>
{
    public CostumeSort()
    {
    }

    public int Compare(CostumeShowElementData left, CostumeShowElementData right)
    {
        int result = 0;

        result = CompareIsNew(left, right);
        if (result != 0)
        {
            return result;
        }

        result = string.Compare(left.costumeData.costumeName, right.costumeData.costumeName);
        return result;
    }

    public int CompareIsNew(CostumeShowElementData left, CostumeShowElementData right)
    {
        // A null entry sorts after a non-null one.
        if ((left == null) && (right != null))
            return 1;
        if ((left != null) && (right == null))
            return -1;
        
        // 보유x && 신상품
        bool leftIsNew = InventoryCostumeManager.instance.GetItem(left.costumeData.costumeNumber) == null && left.shopData.iconTag == 1;
        bool rightIsNew = InventoryCostumeManager.instance.GetItem(right.costumeData.costumeNumber) == null && right.shopData.iconTag == 1;

        if (leftIsNew && !rightIsNew)
            return -1;
        if (!leftIsNew && rightIsNew)
            return 1;

        return 0;
    }
}
