/*
 * Ranks equipment in nested steps: secret grade first, then whether a set group id is valid, then
 * quality, and enchantCount only when quality is equal. It is the first step of CompareOhter, and
 * a full tie falls to base.CompareValue, which returns 0.
 */
using UnityEngine;

namespace InventoryEquipSort
{    
    public class GradeTypes : InventoryEquipSort.InvenItemSortCompare 
    {
        public GradeTypes() { }

        public override int Compare(InventoryEquipmentData lhs, InventoryEquipmentData rhs)
        {
			// 先比较类型
			curType = CompareValue(lhs, rhs);
			if (curType != 0)
			{
				return (curType);
			}

			// 无差则通用条件比较
            return(base.Compare(lhs, rhs));
        }

        public override int CompareValue(InventoryEquipmentData lhs, InventoryEquipmentData rhs)
        {
            //비밀개방
            //비밀IDX < 있다   > 없다
            int score1 = Global.IsInvalidValue(lhs.data.secretegrade) ? -1 : lhs.data.secretegrade;
            // An invalid secret grade on either side counts as -1, so an invalid value against
            // grade 3 is compared as -1 versus 3.
            int score2 = Global.IsInvalidValue(rhs.data.secretegrade) ? -1 : rhs.data.secretegrade;

            if (score1 != score2)
            {
                curType = CompareType.CompareValue(score1, score2);
            }
            //세트 개방
            //세트IDX < 있다   > 없다
            else
            {

                // Only the validity of setgroupid matters, not its value, so two items from
                // different sets tie here.
                bool setGroupId1 = Global.IsValidValue(lhs.data.setgroupid);
                bool setGroupId2 = Global.IsValidValue(rhs.data.setgroupid);
                if (setGroupId1 != setGroupId2)
                {
                    curType = CompareType.CompareValue(setGroupId1, setGroupId2);
                }
                //getquality -> 인찬트
                else
                {
                    if(lhs.data.quality == rhs.data.quality) 
                        curType = CompareType.CompareValue(lhs.enchantCount, rhs.enchantCount);
                    else
                        curType = CompareType.CompareValue((int)lhs.data.quality, (int)rhs.data.quality);
                }
            }

			if (curType != 0)
			{
				return (curType);
			}

            return (base.CompareValue(lhs, rhs));
        }
    }
}
