using System;

/// <summary>
/// One draw result; exactly which inventory field is set depends on serverResourceType.
/// </summary>
public class GachaResultItem
{
    public ServerResourceType serverResourceType;   // 결과 정보 구해올 서버 타입
    public InventoryEquipmentData inventoryEquip;   // 인벤토리 장비
    public InventoryMonsterData inventoryMonster;   // 인벤토리 몬스터
    public InventoryItemData inventoryItem;         // 인벤토리 아이템
    public InventoryRuneData inventoryRune;         // 인벤토리 룬
    public TicketData ticketDatas;                  // 도전권 정보

    public string itemName;                         // 아이템 명
    public int count = 1;                            // 수량
    public EquipQuality equipQuality = EquipQuality.Normal;         // 이템 등급
    public GachaEquipPropertyType equipProperty = GachaEquipPropertyType.None; // 장비 속성

    // 등급 돌아 왔음. 프리미엄 뽑기에서도 활용.
    public int grade
    {
        // Checked in order equipment, rune, item, ticket; the first non-null field decides.
        get
        {
            if (inventoryEquip != null)
            {
                switch (inventoryEquip.data.secretegrade)
                {
                    // Secret grades 2 and 3 both map to 2; unknown values fall back to 0.
                    case 0:
                        return 0; // 일반 등급
                    case 1:
                        return 1; // 영웅 등급
                    case 2:
                    case 3:
                        return 2; // 전설 등급
                    default:
                        return 0; // out of index
                }
            }
            else if (inventoryRune != null)
            {
                // Rune grades 1–2 map to 0, 3 to 1, 4 to 2, 5–6 to 3.
                switch (inventoryRune.data.runeGrade)
                {
                    case 1:
                    case 2:
                        return 0; // 일반 등급
                    case 3:
                        return 1; // 영웅 이상 등급
                    case 4:
                        return 2; // 전설 이상 등급
                    case 5:
                        return 3; // 신화 이상 등급
                    case 6:
                        return 3; // 신화 이상 등급
                    default:
                        return 0; // out of index
                }
            } 
            else if (inventoryItem != null)
            {
                // Only the listed item ids get a higher grade; every other item is 0.
                int id = inventoryItem.data.itemid;
                switch (id)
                {
                    case 1376257:     //코코7
                        return 1; // 영웅 이상 등급
                    case 1441793:     //역코1
                        return 3; // 신화 이상 등급
                    case 1507329:     //역코2
                    case 2555905:     //조각모음
                        return 3; // 신화 이상 등급
                    default:
                        return 0; // 일반 등급
                }
            }
            else if(ticketDatas != null)
            {
                int nDecId = DataFunc.ConvertDecToHex(ticketDatas.id);
                string hexId = nDecId.ToString();
                // Takes the first digit of the converted id; a leading 1 gives 1, anything else 3.
                string subHexId = hexId.Substring(0, 1);

                if(subHexId.Contains("1"))
                    return 1; // 영웅 이상 등급
                else
                    return 3; // 신화 이상 등급
            }
            // With no data set, 255 is returned, outside the 0–3 range above.
            return byte.MaxValue; // out of index
        }
    }

}
