/// <summary>
/// 나만의 정렬을 위한 base 클래스.
/// 
/// 정렬해야하는 것들을 상속받아, 정렬 원하는 데로 변경해주면 된다.
/// </summary>
namespace InventoryMonsterSort
{
    using System.Collections.Generic;
    /// <summary>
    /// Base comparer for album entries. Subclasses put their own key first and then fall back to
    /// CompareOhter.
    /// </summary>
    public class InvenItemSortCompare : IComparer<InventoryMonsterData>
    {        
        /// <summary>
        /// This field is shared state that changes on every comparison, so one instance must not be
        /// used by two sorts at once.
        /// </summary>
        public int curType;

        /// <summary>
        /// 생성 직후를 위하여, 기본 체크.
        /// </summary>
        public virtual int Compare(InventoryMonsterData lhs, InventoryMonsterData rhs)
        {
            return CompareOhter(lhs, rhs);
        }

        public virtual int CompareValue(InventoryMonsterData lhs, InventoryMonsterData rhs)
        {
            return 0;
        }
        
        /// <summary>
        /// 추가 체크가 필요한 INT필드
        /// 다른 종류들의 경우 여러개의 추가 체크 필드가 필요하기 때문에 노출.
        /// </summary>
        public int CompareOhter(InventoryMonsterData lhs, InventoryMonsterData rhs)
        {
            // 유틸리티부터
            curType = new UtilizationTypes().CompareValue(lhs, rhs);
            if (curType != 0)
            {
                return (curType);
            }

            // 레벨로 정렬
            curType = new LevelTypes().CompareValue(lhs, rhs);
            if (curType != 0)
            {
                return (curType);
            }
            
            // 포지션으로 정렬
            curType = new JobTypes().CompareValue(lhs, rhs);
            if (curType != 0)
            {
                return (curType);
            }
            
            // 이름 정렬
            curType = new NameTypes().CompareValue(lhs, rhs);
            if (curType != 0)
            {
                return (curType);
            }
            
            // 시간 정렬
            curType = new TimeTypes().CompareValue(lhs, rhs);
            if (curType != 0)
            {
                return (curType);
            }

            // The result is 0 only when every key ties, which includes two equal instanceIds.
            return curType;
        }
    }
}
