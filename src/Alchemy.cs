using System.Collections.Generic;

public class Alchemy
{
	/// <summary>
	/// Defaults to -1 rather than 0, so an unset value never matches index 0.
	/// </summary>
	public long							set_equipment_index = -1;
	public ItemInfo 					item = null;				// 연금술 포인트 [point_no: 1601]
	public AlchemySetEquipmentsCount 	set_equipments_count = null;// 등급 달성 정보
	public List<EquipmentInfo> 			equipments = null;			// 설정한 장비 인덱스
}
