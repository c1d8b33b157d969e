/// <summary>
/// 나만의 정렬을 위한 base 클래스.
/// 
/// 정렬해야하는 것들을 상속받아, 정렬 원하는 데로 변경해주면 된다.
/// </summary>
namespace InventoryEquipSort
{
    using System.Collections.Generic;
    /// <summary>
    /// Base comparer for equipment. Each subclass puts its own key ahead of this default chain.
    /// </summary>
    public class InvenItemSortCompare : IComparer<InventoryEquipmentData>
    {        
        public int curType;
        
        /// <summary>
        /// 생성 직후를 위하여, 기본 체크.
        /// </summary>
        public virtual int Compare(InventoryEquipmentData lhs, InventoryEquipmentData rhs)
        {
            return CompareOhter(lhs, rhs);
        }
        
        public virtual int CompareValue(InventoryEquipmentData lhs, InventoryEquipmentData rhs)
        {
            return 0;
        }
        
        /// <summary>
        /// 추가 체크가 필요한 INT필드
        /// 다른 종류들의 경우 여러개의 추가 체크 필드가 필요하기 때문에 노출.
        /// </summary>
        public int CompareOhter(InventoryEquipmentData lhs, InventoryEquipmentData rhs)
        {
            // 진화단계 sort (최고등급 전설 단계로)
            curType = new GradeTypes().CompareValue(lhs, rhs);
            if (curType != 0)
            {
                return (curType);
            }
            
            // dataId 정렬
            curType= new DataIDTypes().CompareValue(lhs, rhs);
            if (curType != 0)
            {

                return (curType);
            }

            // 인찬트 레벨 정렬
            curType = new EncantTypes().CompareValue(lhs, rhs);
            if (curType != 0)
            {
                return (curType);
            }

            // 시간으로 정렬
            curType = new TimeTypes().CompareValue(lhs, rhs);
            if (curType != 0)
            {
                return (curType);
            }
			
            //품질정렬.
            curType = new QualityTypes().CompareValue(lhs, rhs);
            if (curType != 0)
            {
				return (curType);
			}

            // 호출여부로 정렬
            curType = new UsedTypes().CompareValue(lhs, rhs);
            if (curType != 0)
            {
                return (curType);
            }


			return curType;
        }
    }
}
