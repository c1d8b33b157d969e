/*
 * Orders creature, equipment, rune, friend and guild member lists by a saved sort key, decides
 * which creatures a saved filter hides, builds coloured option-range texts for equipment and
 * runes, and computes combat power. Every sort reads GameConfig.instance.inverseOrder. The
 * creature, friend and guild sorts pick a different set of comparers when it is not 1, while the
 * equipment and rune sorts sort once and then reverse the list. Combat power adds weighted stats,
 * skill levels, potentials and every worn equipment and rune piece. The simulated variants swap
 * one item into its slot, recompute, and swap the old item back. The remaining helpers read
 * GameStage.instance and ArcadeDungeonManager rule flags to turn arcade dungeon rules into
 * multipliers or additive adjustments.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Text;

//카드, 캐릭터등의 정렬, 이펙트 리소스 로딩, 스킬 명중 관련등등 애매해서 분류하기 어려운 코드만 모음

public partial class GameRule : MonoBehaviour
{
    /// <summary>
    /// The Obsolete attribute is marked as an error, so any call to this overload fails to compile.
    /// The body still shows the old mapping from FriendSortType to creature comparers.
    /// </summary>
    [Obsolete("필터 분류가 안된 상태라 사용안함. SortBySortType(List<InventoryCreatureData> items, InventoryCreatureSortType sortType)을 쓰세요.", true)]
    public static void SortBySortType(List<InventoryCreatureData> invenCreatureForGUI, FriendSortType sortType, GuildRaidDay guildRaidDay = GuildRaidDay.None)
    {
        if (invenCreatureForGUI == null)
        {
            return;
        }

        // When inverseOrder is not 1, each grade and power option takes the comparer that the
        // other branch uses for its opposite option. For example, DecreaseGrade gets
        // IncreaseGradeTypes here and GradeTypes below, and Name gets NameTypesInverse instead of
        // NameTypes.
        if (GameConfig.instance.inverseOrder != 1)
        {
            switch (sortType)
            {
                case FriendSortType.DecreaseGrade:
                    invenCreatureForGUI.Sort(new InventoryCreatureSort.IncreaseGradeTypes());
                    break;
                case FriendSortType.IncreaseGrade:
                    invenCreatureForGUI.Sort(new InventoryCreatureSort.GradeTypes());
                    break;
                case FriendSortType.Rock:
                    invenCreatureForGUI.Sort(new InventoryCreatureSort.RockType());
                    break;
                case FriendSortType.Paper:
                    invenCreatureForGUI.Sort(new InventoryCreatureSort.PaperType());
                    break;
                case FriendSortType.Scissor:
                    invenCreatureForGUI.Sort(new InventoryCreatureSort.ScissorType());
                    break;
                case FriendSortType.PowerDesc:
                    invenCreatureForGUI.Sort(new InventoryCreatureSort.PowerTypesAsc());
                    break;
                case FriendSortType.PowerAsc:
                    invenCreatureForGUI.Sort(new InventoryCreatureSort.PowerTypes());
                    break;
                case FriendSortType.Name:
                    invenCreatureForGUI.Sort(new InventoryCreatureSort.NameTypesInverse());
                    break;
                case FriendSortType.GuildRaidRecommend:
                    {
                        // The recommend comparer needs the guild raid's best character list for
                        // the given day before sorting, so the list is fetched and assigned first.
                        // With guildRaidDay None, whatever GetBestCharacterForGuildRaid returns
                        // for None is what the comparer gets.
                        List<InventoryCreatureData> recommendList = GuildRaidManager.instance.GetBestCharacterForGuildRaid(guildRaidDay);
                        InventoryCreatureSort.IsSameCreatureGuildRaidRecommend guildRaidRecommend = new InventoryCreatureSort.IsSameCreatureGuildRaidRecommend();
                        guildRaidRecommend.guildRaidRecommendList = recommendList;
                        invenCreatureForGUI.Sort(guildRaidRecommend);
                    }
                    break;
                default:
                    invenCreatureForGUI.Sort(new InventoryCreatureSort.GradeTypes());
                    break;
            }
        }
        else
        {
            switch (sortType)
            {
                case FriendSortType.DecreaseGrade:
                    invenCreatureForGUI.Sort(new InventoryCreatureSort.GradeTypes());
                    break;
                case FriendSortType.IncreaseGrade:
                    invenCreatureForGUI.Sort(new InventoryCreatureSort.IncreaseGradeTypes());
                    break;
                case FriendSortType.Rock:
                    invenCreatureForGUI.Sort(new InventoryCreatureSort.RockType());
                    break;
                case FriendSortType.Paper:
                    invenCreatureForGUI.Sort(new InventoryCreatureSort.PaperType());
                    break;
                case FriendSortType.Scissor:
                    invenCreatureForGUI.Sort(new InventoryCreatureSort.ScissorType());
                    break;
                case FriendSortType.PowerDesc:
                    invenCreatureForGUI.Sort(new InventoryCreatureSort.PowerTypes());
                    break;
                case FriendSortType.PowerAsc:
                    invenCreatureForGUI.Sort(new InventoryCreatureSort.PowerTypesAsc());
                    break;
                case FriendSortType.Name:
                    invenCreatureForGUI.Sort(new InventoryCreatureSort.NameTypes());
                    break;
                case FriendSortType.GuildRaidRecommend:
                    {
                        List<InventoryCreatureData> recommendList = GuildRaidManager.instance.GetBestCharacterForGuildRaid(guildRaidDay);
                        InventoryCreatureSort.IsSameCreatureGuildRaidRecommend guildRaidRecommend = new InventoryCreatureSort.IsSameCreatureGuildRaidRecommend();
                        guildRaidRecommend.guildRaidRecommendList = recommendList;
                        invenCreatureForGUI.Sort(guildRaidRecommend);
                    }
                    break;
                default:
                    invenCreatureForGUI.Sort(new InventoryCreatureSort.GradeTypes());
                    break;
            }
        }
    }

    /// <summary>
    /// Sorts inventory creatures in place by the saved key; a null list is ignored. List.Sort is
    /// not stable, so creatures that compare equal under the chosen comparer may change their
    /// relative order between calls.
    /// </summary>
    public static void SortBySortType(List<InventoryCreatureData> items, InventoryCreatureSortType sortType)
    {
        if (items == null)
        {
            return;
        }

        // When inverseOrder is not 1, Level, Time, JobType, Name, DataId, Power and Favorite use
        // their Inverse comparers and Grade uses IncreaseGradeTypes. AttackTeam and the three job
        // filters use the same comparer in both branches.
        if (GameConfig.instance.inverseOrder != 1)
        {
            switch (sortType)
            {
                case InventoryCreatureSortType.Level:
                    items.Sort(new InventoryCreatureSort.LevelTypesInverse());
                    break;
                case InventoryCreatureSortType.Grade:
                    items.Sort(new InventoryCreatureSort.IncreaseGradeTypes());
                    break;
                case InventoryCreatureSortType.Time:
                    items.Sort(new InventoryCreatureSort.TimeTypesInverse());
                    break;
                case InventoryCreatureSortType.JobType:
                    items.Sort(new InventoryCreatureSort.JobTypesInverse());
                    break;
                case InventoryCreatureSortType.Name:
                    items.Sort(new InventoryCreatureSort.NameTypesInverse());
                    break;
                case InventoryCreatureSortType.DataId:
                    items.Sort(new InventoryCreatureSort.DataIDTypesInverse());
                    break;
                case InventoryCreatureSortType.Power:
                    items.Sort(new InventoryCreatureSort.PowerTypesInverse());
                    break;
                case InventoryCreatureSortType.AttackTeam:
                    items.Sort(new InventoryCreatureSort.AttackTeamTypes());
                    break;
                case InventoryCreatureSortType.JobRock:
                    items.Sort(new InventoryCreatureSort.RockType());
                    break;
                case InventoryCreatureSortType.JobScissor:
                    items.Sort(new InventoryCreatureSort.ScissorType());
                    break;
                case InventoryCreatureSortType.JobPaper:
                    items.Sort(new InventoryCreatureSort.PaperType());
                    break;
                case InventoryCreatureSortType.Favorite:
                    items.Sort(new InventoryCreatureSort.FavoriteTypesInverse());
                    break;
                default:
                    // An unlisted key falls back to TimeTypes in this branch and also in the other
                    // one, so the default order does not depend on inverseOrder.
                    items.Sort(new InventoryCreatureSort.TimeTypes());
                    break;
            }
        }
        else
        {
            // An inverseOrder of exactly 1 selects the plain comparers, each the counterpart of
            // the Inverse one chosen in the branch above.
            switch (sortType)
            {
                case InventoryCreatureSortType.Level:
                    items.Sort(new InventoryCreatureSort.LevelTypes());
                    break;
                case InventoryCreatureSortType.Grade:
                    items.Sort(new InventoryCreatureSort.GradeTypes());
                    break;
                case InventoryCreatureSortType.Time:
                    items.Sort(new InventoryCreatureSort.TimeTypes());
                    break;
                case InventoryCreatureSortType.JobType:
                    items.Sort(new InventoryCreatureSort.JobTypes());
                    break;
                case InventoryCreatureSortType.Name:
                    items.Sort(new InventoryCreatureSort.NameTypes());
                    break;
                case InventoryCreatureSortType.DataId:
                    items.Sort(new InventoryCreatureSort.DataIDTypes());
                    break;
                case InventoryCreatureSortType.Power:
                    items.Sort(new InventoryCreatureSort.PowerTypes());
                    break;
                case InventoryCreatureSortType.AttackTeam:
                    items.Sort(new InventoryCreatureSort.AttackTeamTypes());
                    break;
                case InventoryCreatureSortType.JobRock:
                    items.Sort(new InventoryCreatureSort.RockType());
                    break;
                case InventoryCreatureSortType.JobScissor:
                    items.Sort(new InventoryCreatureSort.ScissorType());
                    break;
                case InventoryCreatureSortType.JobPaper:
                    items.Sort(new InventoryCreatureSort.PaperType());
                    break;
                case InventoryCreatureSortType.Favorite:
                    items.Sort(new InventoryCreatureSort.FavoriteTypes());
                    break;
                default:
                    items.Sort(new InventoryCreatureSort.TimeTypes());
                    break;
            }
        }
    }

    /// <summary>
    /// Equipment by the saved key (each key's comparer, highest first), turned round when the saved
    /// order is inverse (inverseOrder other than 1, as the creatures' sort reads it).
    /// </summary>
    public static void SortBySortType(List<InventoryEquipmentData> items, InventoryEquipSortType sortType)
    {
        switch (sortType)
        {
            case InventoryEquipSortType.Grade: items.Sort(new InventoryEquipSort.GradeTypes()); break;
            case InventoryEquipSortType.Quality: items.Sort(new InventoryEquipSort.QualityTypes()); break;
            case InventoryEquipSortType.Enchant: items.Sort(new InventoryEquipSort.EncantTypes()); break;
            case InventoryEquipSortType.DataID: items.Sort(new InventoryEquipSort.DataIDTypes()); break;
            case InventoryEquipSortType.Time: items.Sort(new InventoryEquipSort.TimeTypes()); break;
            default: items.Sort(new InventoryEquipSort.InvenItemSortCompare()); break;
        }
        // Reversing after the sort flips the comparer's whole order, so elements that compared
        // equal also end up in the opposite relative order.
        if (GameConfig.instance.inverseOrder != 1)
            items.Reverse();
    }

    /// <summary>
    /// Sorts runes the same way as equipment: one comparer per key, InvenItemSortCompare for any
    /// other key, then a reversal when inverseOrder is not 1. The list is sorted in place.
    /// </summary>
    public static void SortBySortType(List<InventoryRuneData> items, InventoryRuneSortType sortType)
    {
        switch (sortType)
        {
            case InventoryRuneSortType.Grade: items.Sort(new InventoryRuneSort.GradeTypes()); break;
            case InventoryRuneSortType.Quality: items.Sort(new InventoryRuneSort.QualityTypes()); break;
            case InventoryRuneSortType.Enchant: items.Sort(new InventoryRuneSort.EncantTypes()); break;
            case InventoryRuneSortType.DataID: items.Sort(new InventoryRuneSort.DataIDTypes()); break;
            case InventoryRuneSortType.Time: items.Sort(new InventoryRuneSort.TimeTypes()); break;
            default: items.Sort(new InventoryRuneSort.InvenItemSortCompare()); break;
        }
        if (GameConfig.instance.inverseOrder != 1)
            items.Reverse();
    }

    /// <summary>
    /// Sorts friends in place for the mercenary list; a null list is ignored. The two branches
    /// differ only for the two grade options and Name. Power, the job types and the default
    /// LevelTypes are the same in both branches.
    /// </summary>
    public static void SortBySortType(List<FriendInfo> friendsForGUI, FriendSortType sortMecenaryType)
    {
        if (friendsForGUI == null)
        {
            return;
        }

        // Here DecreaseGrade sorts with IncreaseGradeTypes and IncreaseGrade with
        // DecreaseGradeTypes, the mirror of the branch below.
        if (GameConfig.instance.inverseOrder != 1)
        {
            switch (sortMecenaryType)
            {
                case FriendSortType.DecreaseGrade:
                    friendsForGUI.Sort(new FriendSort.IncreaseGradeTypes());
                    break;
                case FriendSortType.IncreaseGrade:
                    friendsForGUI.Sort(new FriendSort.DecreaseGradeTypes());
                    break;
                case FriendSortType.Rock:
                    friendsForGUI.Sort(new FriendSort.RockJobTypes());
                    break;
                case FriendSortType.Paper:
                    friendsForGUI.Sort(new FriendSort.PaperJobTypes());
                    break;
                case FriendSortType.Scissor:
                    friendsForGUI.Sort(new FriendSort.ScissorJobTypes());
                    break;
                case FriendSortType.Power:
                    friendsForGUI.Sort(new FriendSort.PowerTypes());
                    break;
                case FriendSortType.Name:
                    friendsForGUI.Sort(new FriendSort.NameTypesInverse());
                    break;
                default:
                    friendsForGUI.Sort(new FriendSort.LevelTypes());
                    break;
            }
        }
        else
        {
            switch (sortMecenaryType)
            {
                case FriendSortType.DecreaseGrade:
                    friendsForGUI.Sort(new FriendSort.DecreaseGradeTypes());
                    break;
                case FriendSortType.IncreaseGrade:
                    friendsForGUI.Sort(new FriendSort.IncreaseGradeTypes());
                    break;
                case FriendSortType.Rock:
                    friendsForGUI.Sort(new FriendSort.RockJobTypes());
                    break;
                case FriendSortType.Paper:
                    friendsForGUI.Sort(new FriendSort.PaperJobTypes());
                    break;
                case FriendSortType.Scissor:
                    friendsForGUI.Sort(new FriendSort.ScissorJobTypes());
                    break;
                case FriendSortType.Power:
                    friendsForGUI.Sort(new FriendSort.PowerTypes());
                    break;
                case FriendSortType.Name:
                    friendsForGUI.Sort(new FriendSort.NameTypes());
                    break;
                default:
                    friendsForGUI.Sort(new FriendSort.LevelTypes());
                    break;
            }
        }
    }

    /// <summary>
    /// Sorts guild members with the GuildMercenarySort comparers; a null list is ignored. Between
    /// the two branches only the grade options swap comparers, and every other key, Name included,
    /// uses the same comparer either way.
    /// </summary>
    public static void SortBySortType(List<GuildCustomMember> guildMemberList, FriendSortType sortMecenaryType)
    {
        if (guildMemberList == null)
        {
            return;
        }

        if (GameConfig.instance.inverseOrder != 1)
        {
            switch (sortMecenaryType)
            {
                case FriendSortType.DecreaseGrade:
                    guildMemberList.Sort(new GuildMercenarySort.IncreaseGradeTypes());
                    break;
                case FriendSortType.IncreaseGrade:
                    guildMemberList.Sort(new GuildMercenarySort.DecreaseGradeTypes());
                    break;
                case FriendSortType.Rock:
                    guildMemberList.Sort(new GuildMercenarySort.RockJobTypes());
                    break;
                case FriendSortType.Paper:
                    guildMemberList.Sort(new GuildMercenarySort.PaperJobTypes());
                    break;
                case FriendSortType.Scissor:
                    guildMemberList.Sort(new GuildMercenarySort.ScissorJobTypes());
                    break;
                case FriendSortType.Power:
                    guildMemberList.Sort(new GuildMercenarySort.PowerTypes());
                    break;
                case FriendSortType.Name:
                    guildMemberList.Sort(new GuildMercenarySort.NameTypes());
                    break;
                default:
                    guildMemberList.Sort(new GuildMercenarySort.LevelTypes());
                    break;
            }
        }
        else
        {
            switch (sortMecenaryType)
            {
                case FriendSortType.DecreaseGrade:
                    guildMemberList.Sort(new GuildMercenarySort.DecreaseGradeTypes());
                    break;
                case FriendSortType.IncreaseGrade:
                    guildMemberList.Sort(new GuildMercenarySort.IncreaseGradeTypes());
                    break;
                case FriendSortType.Rock:
                    guildMemberList.Sort(new GuildMercenarySort.RockJobTypes());
                    break;
                case FriendSortType.Paper:
                    guildMemberList.Sort(new GuildMercenarySort.PaperJobTypes());
                    break;
                case FriendSortType.Scissor:
                    guildMemberList.Sort(new GuildMercenarySort.ScissorJobTypes());
                    break;
                case FriendSortType.Power:
                    guildMemberList.Sort(new GuildMercenarySort.PowerTypes());
                    break;
                case FriendSortType.Name:
                    guildMemberList.Sort(new GuildMercenarySort.NameTypes());
                    break;
                default:
                    guildMemberList.Sort(new GuildMercenarySort.LevelTypes());
                    break;
            }
        }
    }

    /// <summary>
    /// Returns true when the creature must be hidden under the filter saved for filterType; a null
    /// creature is always hidden. Each InventoryFilterNotShow bit set in the saved mask hides one
    /// job type, one combat type, or the creatures that cannot awaken. The first matching bit
    /// returns, so later checks are skipped.
    /// </summary>
    public static bool NotShowByFilter(CreatureData creatureData, InventoryFilterSaveType filterType)
    {
        if (creatureData == null)
            return true;

        // GetSortOptionFilter is called again for every check, so the mask is read up to nine
        // times per creature. A bit hides a creature only when the creature's type field equals
        // that bit's enum value.
        if ((GameConfig.instance.GetSortOptionFilter(filterType) & InventoryFilterNotShow.Rock) != 0 && creatureData.creatureType == (int)EnumCreatureType.rock)
            return true;
        if ((GameConfig.instance.GetSortOptionFilter(filterType) & InventoryFilterNotShow.Scissors) != 0 && creatureData.creatureType == (int)EnumCreatureType.scissors)
            return true;
        if ((GameConfig.instance.GetSortOptionFilter(filterType) & InventoryFilterNotShow.Paper) != 0 && creatureData.creatureType == (int)EnumCreatureType.paper)
            return true;

        if ((GameConfig.instance.GetSortOptionFilter(filterType) & InventoryFilterNotShow.Defense) != 0 && creatureData.combatType == (int)CombatType.Defense)
            return true;
        if ((GameConfig.instance.GetSortOptionFilter(filterType) & InventoryFilterNotShow.Offense) != 0 && creatureData.combatType == (int)CombatType.Offense)
            return true;
        if ((GameConfig.instance.GetSortOptionFilter(filterType) & InventoryFilterNotShow.Balance) != 0 && creatureData.combatType == (int)CombatType.Balance)
            return true;
        if ((GameConfig.instance.GetSortOptionFilter(filterType) & InventoryFilterNotShow.Scope) != 0 && creatureData.combatType == (int)CombatType.Scope)
            return true;
        if ((GameConfig.instance.GetSortOptionFilter(filterType) & InventoryFilterNotShow.Support) != 0 && creatureData.combatType == (int)CombatType.Support)
            return true;

        // Relies on IsEnableAwake, so with this bit set every creature without a valid skill4 is
        // hidden.
        if ((GameConfig.instance.GetSortOptionFilter(filterType) & InventoryFilterNotShow.NotEnableAwake) != 0 && IsEnableAwake(creatureData) == false)
            return true;

        return false;
    }

    /// <summary>
    /// A creature can awaken exactly when its skill4 holds a valid value according to
    /// Global.IsInvalidValue; a null creature cannot.
    /// </summary>
    public static bool IsEnableAwake(CreatureData creatureData)
    {
        if (creatureData == null)
            return false;

        if (Global.IsInvalidValue(creatureData.skill4))
            return false;

        return true;
    }

    /// <summary>
    /// Plays a lobby appeal animation with a voice on a creature model. It does nothing without a
    /// model, without data, or when the model has no PrefabAnimationPlay component.
    /// </summary>
    public static void PlayAppealAnimationAndCommentVoice(GameObject creature3D, CreatureData creatureData)
    {
        if (creature3D == null)
        {
            return;
        }

        if (creatureData == null)
        {
            return;
        }

        PrefabAnimationPlay prefabAni = creature3D.GetComponent<PrefabAnimationPlay>();
        if (prefabAni != null)
        {
            // Returning while an animation runs keeps repeated taps from restarting the appeal
            // animation and stacking voices.
            bool bisAnimating = prefabAni.isAnimating;
            if (bisAnimating == true)
            {
                return;
            }

            prefabAni.PlayAppealAnimaion();
            // If the model played its own lobby voice, the comment voice is skipped, so only one
            // voice plays per appeal.
            bool PlayVoice = prefabAni.PlayVoiceInLobby(-1);
            if (PlayVoice == true)
            {
                return;
            }

            // Lord creatures, identified by IsLordTableID on the GameRule instance, get
            // PlayCommentVoice(999). Every other creature uses the overload that takes its data.
            if (creatureData != null)
            {
                if(instance.IsLordTableID(creatureData.creatureId))
                {
                    PlayCommentVoice(999);
                }
                else
                {
                    PlayCommentVoice(creatureData);
                }
            }
        }
    }

    /// <summary>
    /// Maps equipment to an icon index that GetEquipIconIndexColor turns into a colour. equipType
    /// 255 gives 1 and 2 gives 2, while type 1 gives 3 to 6 for secret grades B, A, S and SS. Any
    /// other case gives −1, which the colour method shows as white.
    /// </summary>
    public static int GetEquipIconIndex(EquipTable equipData)
    {
        if (equipData.equipType == 255) { return 1; }
        else if (equipData.equipType == 2) { return 2; }
        else if (equipData.equipType == 1)
        {
            switch((EquipmentSetSecreteGrade)equipData.secretegrade)
            {
                case EquipmentSetSecreteGrade.B:
                    return 3;
                case EquipmentSetSecreteGrade.A:
                    return 4;
                case EquipmentSetSecreteGrade.S:
                    return 5;
                case EquipmentSetSecreteGrade.SS:
                    return 6;
            }
        }

        return -1;
    }

    /// <summary>
    /// Each colour is built from byte RGB values divided by 255 to fit Unity's 0..1 Color range.
    /// Index −1 or any value outside 1..6 gives white.
    /// </summary>
    public static Color GetEquipIconIndexColor(int index)
    {
        switch (index)
        {
            case 1: { return new Color(151.0f / 255.0f, 167.0f / 255.0f, 169.0f / 255.0f); }
            case 2: { return new Color(160.0f / 255.0f, 173.0f / 255.0f, 77.0f / 255.0f); }
            case 3: { return new Color(71.0f / 255.0f, 188.0f / 255.0f, 241.0f / 255.0f); }
            case 4: { return new Color(239.0f / 255.0f, 140.0f / 255.0f, 76.0f / 255.0f); }
            case 5: { return new Color(255.0f / 255.0f, 137.0f / 255.0f, 228.0f / 255.0f); }
            case 6: { return new Color(255.0f / 255.0f, 227.0f / 255.0f, 41.0f / 255.0f); }

            default: { return Color.white; }
        }
    }

    /// <summary>
    /// Wraps a table text in NGUI bracket colour codes so that format placeholders stand out from
    /// the default colour. Counting the '{' characters first decides which colour each placeholder
    /// gets. With two placeholders, the first is grey and the second pink; a single placeholder is
    /// pink. Example: "A {0} to {1}" becomes "[47372B]A [828282]{0}[47372B] to
    /// [EB2EBD]{1}[47372B]". An empty input returns an empty string, without even the default
    /// colour.
    /// </summary>
    public static string GetDecoratedOptionText(string orgString, bool isMark)
    {
        string tempString = string.Empty;
        string defaultColor = "[47372B]";
        string bangColor = "[828282]";
        string percentColor = "[EB2EBD]";

        // 방어구 잠재능력의 색상지정
        int multiColor = 0;
        // Only '{' is counted, so the text is assumed to hold placeholders without nested or
        // literal braces. With three placeholders, the first gets no colour code and the last two
        // get grey and pink.
        for (int i = 0; i < orgString.Length; i++)
        {
            if (orgString[i] == '{')
                multiColor++;
        }

        for (int j = 0; j < orgString.Length; j++)
        {
            // The default colour, and the optional mark string from the string table, are added
            // once, before the first character.
            if (j == 0)
            {
                tempString += defaultColor;

                if (isMark)
                    tempString += StringTableManager.GetStringAtValue(98433);
            }

            // multiColor counts down per placeholder, so the colour chosen depends on how many
            // placeholders are still ahead, not on the placeholder's number.
            if (orgString[j] == '{')
            {
                if (multiColor == 2)
                    tempString += bangColor;
                else if (multiColor == 1)
                    tempString += percentColor;
                multiColor--;
            }

            // Every original character is copied, so the result is still a valid format string for
            // AppendFormat with the same arguments.
            tempString += orgString[j];

            // After each closing brace the default colour resumes, so only the placeholder text
            // takes the highlight colour.
            if (orgString[j] == '}')
                tempString += defaultColor;
        }
        return tempString;
    }

    /// <summary>
    /// Builds one line per option type that the equipment's category and grade can roll, showing
    /// each type's power range from lowest to highest. An empty string comes back when no option
    /// can roll.
    /// </summary>
    public static string GetEquipPossibleOptionText(EquipTable equipment)
    {
        // A row qualifies when its equip matches the item's category or is 0 (any category), and
        // its weight for the item's grade is not zero. Grades outside 1..5 leave the weight at 0,
        // so such equipment gets no rows.
        RandOptionTable[] options = Array.FindAll(RandOptionTableManager.instance.data, delegate(RandOptionTable e)
        {
            if (equipment.equipCategory == e.equip || e.equip == 0)
            {
                int weight = 0;
                if (equipment.equipGrade == 1) weight = e.weight1;
                else if (equipment.equipGrade == 2) weight = e.weight2;
                else if (equipment.equipGrade == 3) weight = e.weight3;
                else if (equipment.equipGrade == 4) weight = e.weight4;
                else if (equipment.equipGrade == 5) weight = e.weight5;
                
                if (weight != 0) return true;
            }
            return false;
        });

        // Orders rows by sort descending, then by randoptionlpower1 ascending within the same sort
        // value. This ascending order is what makes the first row of a run the minimum and the
        // last row the maximum.
        Array.Sort(options, delegate(RandOptionTable e1, RandOptionTable e2)
        {
            if (e1.sort == e2.sort)
                return e1.randoptionlpower1.CompareTo(e2.randoptionlpower1);
            else
                return e2.sort.CompareTo(e1.sort);
        });

        if (options.Length == 0)
            return string.Empty;

        // beforePower holds the power of the first row of the current run. It starts at row 0 and
        // moves to the next row after each emitted line.
        float beforePower = options[0].randoptionlpower1;

        var stringBuilder = new StringBuilder();

        // Counts the emitted lines; only the first four get the mark prefix from
        // GetDecoratedOptionText.
        int paringcount = 4;

        // 효과 읽어옴
        for (int i = 0; i < options.Length; i++)
        {
            // A line is emitted at the last row of each run of adjacent rows with the same
            // randoptiontype. Example: rows ATK 10, ATK 30, HP 5, HP 8 give "ATK 10..30" and "HP
            // 5..8". Rows of one type that are not adjacent after the sort give separate lines.
            if (i == options.Length - 1 || options[i].randoptiontype != options[i + 1].randoptiontype)
            {
                StatDisplayType type = (StatDisplayType)options[i].valueType;
                // The string key is DataFunc.ConvertHexU32 of the decimal text of 1300 + type − 1;
                // type 5 gives the text "1304". SP uses key 4915 instead, and types from ATK_TO_G
                // to HEAL_TIME add 32 to the converted key.
                int stringValue = 1300 + options[i].randoptiontype - 1;
                string id = stringValue.ToString();

                stringValue = DataFunc.ConvertHexU32(id);
                if(options[i].randoptiontype == (int)StatType.SP)
                {
                    stringValue = 4915;
                }
                else if(options[i].randoptiontype >= (int)StatType.ATK_TO_G &&
                    options[i].randoptiontype <= (int)StatType.HEAL_TIME)
                {
                    stringValue += 32;
                }

                // Both ends of the range are converted with GetPotentialDisplayValue for the row's
                // value type, so percent and flat stats are shown in their display units.
                float value1 = StringTableManager.GetPotentialDisplayValue(type, true, beforePower);
                float value2 = StringTableManager.GetPotentialDisplayValue(type, true, options[i].randoptionlpower1);

                string orgString = StringTableManager.GetStringAtValue(stringValue);
                string costString = string.Empty;

                // For the first four lines, paringcount is still positive when tested, so those
                // lines carry the mark string; later lines are only coloured.
                if (paringcount > 0)
                    costString = GetDecoratedOptionText(orgString, true);
                else
                    costString = GetDecoratedOptionText(orgString, false);

                // The decorated text is itself the format string, so {0} and {1} receive the
                // range's low and high values inside their highlight colours.
                stringBuilder.AppendFormat(costString, value1, value2);

                // The newline and the beforePower advance happen only between lines, so the text
                // has no trailing line break and the index never passes the array's end.
                if (i != options.Length - 1)
                {
                    beforePower = options[i + 1].randoptionlpower1;
                    stringBuilder.AppendLine();
                }

                paringcount--;
            }
        }

        return stringBuilder.ToString();
    }

    /// <summary>
    /// Does the same for runes: rows of the rune's grade whose slot matches or is 0 (any slot) and
    /// whose weight is not zero, grouped into one range line per runeoptiontype. No line gets the
    /// mark prefix.
    /// </summary>
    public static string GetRunePossibleOptionText(RuneTable rune)
    {
        RuneOption[] options = Array.FindAll(RuneOptionManager.instance.data, delegate(RuneOption e)
        {
            if (rune.runeGrade == e.runeGrade)
            {
                if (rune.runeSlot == e.runeSlot || e.runeSlot == 0)
                {
                    if(e.weight != 0)
                    {
                        return true;
                    }
                }
            }

            return false;
        });

        // The order is sort descending, then randoptionlpower ascending, as for equipment. Each
        // run's first and last rows therefore give its low and high values.
        Array.Sort(options, delegate(RuneOption e1, RuneOption e2)
        {
            if (e1.sort == e2.sort)
                return e1.randoptionlpower.CompareTo(e2.randoptionlpower);
            else
                return e2.sort.CompareTo(e1.sort);
        });

        if (options.Length == 0)
            return string.Empty;

        float beforePower = options[0].randoptionlpower;

        var stringBuilder = new StringBuilder();

        int paringcount = 4;

        // 효과 읽어옴
        for (int i = 0; i < options.Length; i++)
        {
            // Emits at the end of each adjacent run of the same runeoptiontype. The string key is
            // derived exactly as in the equipment version: 1300 + type − 1 through ConvertHexU32,
            // SP as 4915, and +32 for ATK_TO_G..HEAL_TIME.
            if (i == options.Length - 1 || options[i].runeoptiontype != options[i + 1].runeoptiontype)
            {
                StatDisplayType type = (StatDisplayType)options[i].valueType;
                int stringTableId = 1300 + options[i].runeoptiontype - 1;
                string id = stringTableId.ToString();

                stringTableId = DataFunc.ConvertHexU32(id);
                if (options[i].runeoptiontype == (int)StatType.SP)
                {
                    stringTableId = 4915;
                }
                else if (options[i].runeoptiontype >= (int)StatType.ATK_TO_G &&
                    options[i].runeoptiontype <= (int)StatType.HEAL_TIME)
                {
                    stringTableId += 32;
                }

                float value1 = StringTableManager.GetPotentialDisplayValue(type, true, beforePower);
                float value2 = StringTableManager.GetPotentialDisplayValue(type, true, options[i].randoptionlpower);

                string orgString = StringTableManager.GetStringAtValue(stringTableId);
                // isMark is false for every rune line, unlike the first four equipment lines.
                string costString = GetDecoratedOptionText(orgString, false);
                stringBuilder.AppendFormat(costString, value1, value2);

                if (i != options.Length - 1)
                {
                    beforePower = options[i + 1].randoptionlpower;
                    stringBuilder.AppendLine();
                }

                paringcount--;
            }
        }

        return stringBuilder.ToString();
    }

    /// <summary>
    /// Static flag shared by all callers for the life of the process. Once it is set, later
    /// out-of-range values are not reported again.
    /// </summary>
    private static bool checkedInvalidRandAgrorateValue = false;

    /// <summary>
    /// Reports a value outside 0..99 to the server with its stack, but only the first time.
    /// Example: −5 is reported with a clamped value of 0, and 150 with 99. Values from 0 to 99 pass
    /// silently.
    /// </summary>
    public static void CheckInvalidRandAgrorateValue(int randAgrorate)
    {
        if (randAgrorate < 0 ||
            randAgrorate >= 100)
        {
            if (checkedInvalidRandAgrorateValue == false)
            {
                checkedInvalidRandAgrorateValue = true;
                string errrString = string.Format("CheckInvalidRandAgrorateValue() randAgrorate < GameDefs.MinProbability || randAgrorate >= GameDefs.MaxProbability! randAgrorate : {0} ", randAgrorate);
                // The clamped value is used only for the text of the report.
                randAgrorate = Mathf.Clamp(randAgrorate, 0, 99);
                errrString = string.Format("{0}\n Clamp randAgrorate : {1}", errrString, randAgrorate);
                DebugUI.SendLogAndStackToServer(errrString, false, false);
            }
        }
    }

    /// <summary>
    /// Picks a direction from the relative grid positions of two tiles. When the tiles share a Z
    /// index, a smaller target X gives Down and any other gives Up. When they share an X index, a
    /// larger target Z gives Right and a smaller one gives Left. Example: by (3,3) and target (1,3)
    /// give Down. With either tile null or both the same, targetDir comes back unchanged.
    /// </summary>
    public static DirectionType GetReverseDirectionByTarget(GameMapTile byTile, GameMapTile targetTile, DirectionType targetDir)
    {
        if (byTile == null || targetTile == null)
        {
            return targetDir;
        }

        if (byTile == targetTile)
        {
            return targetDir; // 동일한 타일이면 입력된 것 그대로
        }

        int bytileX = byTile.indexX;
        int bytileZ = byTile.indexZ;

        int targetTileX = targetTile.indexX;
        int targetTileZ = targetTile.indexZ;

        // 동일한 행/열. Up, Down
        DirectionType finalDir = targetDir;
        // Same Z, differing X; equal X is impossible here because identical tiles returned above,
        // assuming distinct tiles have distinct indices.
        if (bytileZ == targetTileZ)
        {
            finalDir = (DirectionType)((targetTileX < bytileX) ? DirectionType.Down : DirectionType.Up);
        }
        else if (bytileX == targetTileX)
        {
            finalDir = (DirectionType)((targetTileZ > bytileZ) ? DirectionType.Right : DirectionType.Left);
        }
        // 대각선
        else if (targetTileX < bytileX && targetTileZ < bytileZ)
        {
            // Both indices smaller gives Front. X larger with Z smaller gives Right, X smaller
            // with Z larger gives Left, and both larger gives Back. These four quadrants cover
            // every diagonal case.
            finalDir = DirectionType.Front;
        }
        else if (targetTileX > bytileX && targetTileZ < bytileZ)
        {
            finalDir = DirectionType.Right;
        }
        else if (targetTileX < bytileX && targetTileZ > bytileZ)
        {
            finalDir = DirectionType.Left;
        }
        else if (targetTileX > bytileX && targetTileZ > bytileZ)
        {
            finalDir = DirectionType.Back;
        }

        return finalDir;
    }

    //보상으로 온 shopCode로 재화를 찾는 방법.
    public static string GetContentsShopCodeByRewardType(List<string> shopCodeList, ServerResourceType resourceType)
    {
        // shopCodeFirst and data are computed from the first code but are not part of the result.
        var shopCodeFirst = DataFunc.ConvertHexU32(shopCodeList[0]);
        var data = ShopContentsDataManager.GetData(shopCodeFirst);

        // Returns the first code in list order whose shop contents row exists and has the
        // requested resourceType. When no code matches, List.Find returns null.
        return shopCodeList.Find(x => { return ShopContentsDataManager.GetData(DataFunc.ConvertHexU32(x)) != null && ShopContentsDataManager.GetData(DataFunc.ConvertHexU32(x)).resourceType == (int)resourceType; });

    }


    /// <summary>
    /// Damage multiplier for cooperative attacks by stage type. PVP and DimensionBreak use
    /// GameDefs.CoopDamageRateInPVP. Arcade dungeons without the CooperationEnchant rule use the
    /// same constant. Any other stage gives 1.0. This method reads GameStage.instance without the
    /// IsInstanceExist check the other helpers make.
    /// </summary>
    public static float GetCoopDamageRate(bool isIntimacyCoop = false)
    {
        if (GameStage.instance.stageType == GameStageType.PVP || GameStage.instance.stageType == GameStageType.DimensionBreak)
        {
            return GameDefs.CoopDamageRateInPVP;
        }
        else if(GameStage.instance.stageType == GameStageType.ArcadeDungeon)
        {
            // With the rule on, the rate is 1 plus the rule's Param2 for intimacy cooperation or
            // Param1 otherwise. Example: Param1 0.3 gives 1.3.
            if (ArcadeDungeonManager.instance.GetArcadeRuleFlag(ArcadeDungeonRule.CooperationEnchant))
            {
                if (isIntimacyCoop)
                {
                    return 1.0f + ArcadeDungeonManager.instance.GetRuleValue(ArcadeDungeonRule.CooperationEnchant, (int)ArcadeRuleParam.Param2);
                }
                else
                {
                    return 1.0f + ArcadeDungeonManager.instance.GetRuleValue(ArcadeDungeonRule.CooperationEnchant, (int)ArcadeRuleParam.Param1);
                }
            }
            else
            {
                return GameDefs.CoopDamageRateInPVP;
            }            
        }
        return 1.0f;
    }

    /// <summary>
    /// AP multiplier for the current stage: 1 plus the AdjustAP rule's Param1 in an arcade dungeon
    /// where the rule is on, and 1.0 otherwise or with no stage. Example: Param1 −0.2 gives 0.8.
    /// </summary>
    public float GetStatAPAdjustByArcadeStage()
    {
        //아케이드던전
        if(!GameStage.IsInstanceExist())
        {
            return 1.0f;
        }
        if(GameStage.instance.stageType == GameStageType.ArcadeDungeon)
        {
            if(ArcadeDungeonManager.instance.GetArcadeRuleFlag(ArcadeDungeonRule.AdjustAP))
            {
                return 1.0f + ArcadeDungeonManager.instance.GetRuleValue(ArcadeDungeonRule.AdjustAP, (int)ArcadeRuleParam.Param1);
            }
        }
        return 1.0f;
    }

    /// <summary>
    /// HP multiplier built the same way from the AdjustMaxHP rule's Param1, again 1.0 outside that
    /// rule or with no stage.
    /// </summary>
    public float GetStatHPAdjustByStage()
    {
        if (!GameStage.IsInstanceExist())
        {
            return 1.0f;
        }
        if (GameStage.instance.stageType == GameStageType.ArcadeDungeon)
        {
            if(ArcadeDungeonManager.instance.GetArcadeRuleFlag(ArcadeDungeonRule.AdjustMaxHP))
            {
                return 1.0f + ArcadeDungeonManager.instance.GetRuleValue(ArcadeDungeonRule.AdjustMaxHP, (int)ArcadeRuleParam.Param1);
            }
        }
        return 1.0f;
    }

    /// <summary>
    /// Returns an additive adjustment to the job factor, not a multiplier, so 0 means no change. It
    /// is nonzero only in an arcade dungeon with JobFactorAdvAdjust on.
    /// </summary>
    public static float GetJobFactorAdjust(bool isAdvantage, bool isDisadvantage)
    {
        if (!GameStage.IsInstanceExist())
        {
            return 0.0f;
        }
        if(GameStage.instance.stageType == GameStageType.ArcadeDungeon)
        {
            // Advantage is tested first, so when both flags are true the advantage value, Param1,
            // wins. Param2 applies only when the attack is at a disadvantage without an advantage.
            if(ArcadeDungeonManager.instance.GetArcadeRuleFlag(ArcadeDungeonRule.JobFactorAdvAdjust) && isAdvantage)
            {
                return (float)ArcadeDungeonManager.instance.GetRuleValue(ArcadeDungeonRule.JobFactorAdvAdjust, (int)ArcadeRuleParam.Param1);
            }
            else if(ArcadeDungeonManager.instance.GetArcadeRuleFlag(ArcadeDungeonRule.JobFactorAdvAdjust) && isDisadvantage)
            {
                return (float)ArcadeDungeonManager.instance.GetRuleValue(ArcadeDungeonRule.JobFactorAdvAdjust, (int)ArcadeRuleParam.Param2);
            }
        }
        return 0.0f;
    }

    /// <summary>
    /// Additive direction factor adjustment: the DirectionTacticsEnchant rule's Param1 in an arcade
    /// dungeon where the rule is on, and otherwise 0.
    /// </summary>
    public static float GetDirectionFactorAdjust()
    {
        if(!GameStage.IsInstanceExist())
        {
            return 0.0f;
        }
        if (GameStage.instance.stageType == GameStageType.ArcadeDungeon)
        {
            if(ArcadeDungeonManager.instance.GetArcadeRuleFlag(ArcadeDungeonRule.DirectionTacticsEnchant))
            {
                return (float)ArcadeDungeonManager.instance.GetRuleValue(ArcadeDungeonRule.DirectionTacticsEnchant, (int)ArcadeRuleParam.Param1);
            }
        }
        return 0.0f;
    }

    /// <summary>
    /// Healing rate multiplier, 1.0 by default. With the AdjustHealAmount rule on, it returns the
    /// rule value itself, not 1 plus it as the AP and HP helpers do, so a Param1 of 0.8 gives 0.8.
    /// </summary>
    public static float AdjustHealRate()
    {
        if(!GameStage.IsInstanceExist())
        {
            return 1.0f;
        }
        if(GameStage.instance.stageType == GameStageType.ArcadeDungeon)
        {
            if(ArcadeDungeonManager.instance.GetArcadeRuleFlag(ArcadeDungeonRule.AdjustHealAmount))
            {
                return ArcadeDungeonManager.instance.GetRuleValue(ArcadeDungeonRule.AdjustHealAmount, (int)ArcadeRuleParam.Param1);
            }
        }
        return 1.0f;
    }

    #region CombatPower
    /// <summary>
    /// A creature's combat power: its stats weighted by the first row of the combat power table
    /// (statCombatpower is the percent of that sum that counts), its skill levels times
    /// skillCombatpower, the powers of its potentials, of each worn equipment and rune (upgrade
    /// power by grade, quality and enchant count, plus the powers of their random options), then
    /// the set bonuses: their constant adds, their rate multiplies. useCache reads the creature's
    /// cached value, which it fills through this call without the cache.
    /// </summary>
    public static int GetCombatPower(InventoryCreatureData creatureData, bool useCache = false)
    {
        if (creatureData == null)
        {
            return 0;
        }
        if (useCache)
        {
            return creatureData.cachedCombatPower;
        }

        // Only the first row of the combat power table is used as the weight set; without it the
        // power is 0.
        CombatPowerTable weight = CombatPowerTableManager.GetDataAtIndex(0);
        if (weight == null)
        {
            return 0;
        }

        // Each stat is recalculated through StatContainer from the creature's current data.
        // Changing equipment therefore needs UpdateDynamicData first, as the simulated versions
        // do, if those calculations read derived data.
        float statPower = StatContainer.CalculateMaxHp(creatureData) * weight.hp
            + StatContainer.CalculateMaxMp(creatureData) * weight.mp
            + StatContainer.CalculateMPR(creatureData) * weight.mpRegen
            + StatContainer.CalculateAP(creatureData) * weight.attackPoint
            + StatContainer.CalculateMovingRange(creatureData) * weight.movePoint
            + StatContainer.CalculateDR(creatureData) * weight.dr
            + StatContainer.CalculateCR(creatureData) * weight.cr
            + StatContainer.CalculateDGR(creatureData) * weight.dgrf
            + StatContainer.CalculateHR(creatureData) * weight.hr
            + StatContainer.CalculateCAR(creatureData) * weight.car
            + StatContainer.CalculateCADR(creatureData) * weight.cadr
            + StatContainer.CalculateMastery(creatureData) * weight.mastery;
        // Example: a weighted stat sum of 10000 with statCombatpower 50 contributes 5000.
        float power = statPower * weight.statCombatpower / 100f;

        // Five skill slots are read. Each valid skill adds its level times skillCombatpower, so a
        // level 3 skill with a weight of 20 adds 60.
        for (int i = 0; i < 5; i++)
        {
            int skillID = creatureData.skillId(i);
            if (Global.IsValidValue(skillID))
            {
                power += creatureData.skillLevel(skillID) * weight.skillCombatpower;
            }
        }

        foreach (PotentialData potential in creatureData.potentials)
        {
            power += GetCombatPowerOfPotential(potential);
        }

        foreach (InventoryEquipmentData equip in creatureData.GetAllEquipment())
        {
            power += GetCombatPowerOfEquipment(equip);
        }

        foreach (InventoryRuneData rune in creatureData.GetAllRune())
        {
            power += GetCombatPowerOfRune(rune);
        }

        // Set constants are added before the set rate multiplies, so the rate also scales the
        // constant. Example: power 5000, setConst 200 and setRate 0.1 give RoundToInt(5200 × 1.1)
        // = 5720.
        float setConst;
        float setRate;
        creatureData.GetEquipmentSetEffectCombatPower(out setConst, out setRate);
        // Mathf.RoundToInt rounds halves to the even integer, so 2.5 gives 2 and 3.5 gives 4.
        return Mathf.RoundToInt((power + setConst) * (1f + setRate));
    }

    /// <summary>
    /// The share of one potential in a creature's combat power: its row's power in the potential
    /// table.
    /// </summary>
    public static int GetCombatPowerOfPotential(PotentialData potential)
    {
        if (potential == null || Global.IsInvalidValue(potential.dataID))
        {
            return 0;
        }
        PotentialTable table = PotentialTableManager.GetData(potential.dataID);
        return (table != null) ? table.combatpower : 0;
    }

    /// <summary>
    /// Adds the equipment's upgrade power, read from the first CombatPowerTable2 row matching its
    /// grade and quality, to the combat power of each random option it holds. Without a matching
    /// row, only the options count.
    /// </summary>
    private static float GetCombatPowerOfEquipment(InventoryEquipmentData equip)
    {
        if (equip == null || equip.data == null)
        {
            return 0f;
        }

        float power = 0f;
        foreach (CombatPowerTable2 row in CombatPowerTable2Manager.instance.data)
        {
            if (row.grade == equip.data.equipGrade && row.quality == equip.data.quality)
            {
                // The enchant count is clamped to the columns from iUpgrade0 to iUpgrade10. A
                // negative count reads iUpgrade0, and a count beyond the range reads the
                // iUpgrade10 column.
                int upgrade = Mathf.Clamp(equip.enchantCount, 0, CombatPowerTable2.iUpgrade10 - CombatPowerTable2.iUpgrade0);
                power += Convert.ToSingle(row.GetValueAtIndex(CombatPowerTable2.iUpgrade0 + upgrade));
                break;
            }
        }

        // One option is looked up per potential slot; empty slots, for which GetRandOptionTable
        // returns null, add nothing.
        for (int i = 0; i < equip.potentials.Length; i++)
        {
            RandOptionTable option = equip.GetRandOptionTable(i);
            if (option != null)
            {
                power += option.combatpower;
            }
        }
        return power;
    }

    /// <summary>
    /// Works like the equipment version but with CombatPowerTableRune, matching the rune's grade
    /// and runeQuality. Its upgrade columns run from iUpgrade0 to iUpgrade15.
    /// </summary>
    private static float GetCombatPowerOfRune(InventoryRuneData rune)
    {
        if (rune == null || rune.data == null)
        {
            return 0f;
        }

        float power = 0f;
        foreach (CombatPowerTableRune row in CombatPowerTableRuneManager.instance.data)
        {
            if (row.grade == rune.data.runeGrade && row.quality == rune.data.runeQuality)
            {
                // Enchant counts are clamped to the iUpgrade0..iUpgrade15 column range, so runes
                // enchanted beyond it read the last column.
                int upgrade = Mathf.Clamp(rune.enchantCount, 0, CombatPowerTableRune.iUpgrade15 - CombatPowerTableRune.iUpgrade0);
                power += Convert.ToSingle(row.GetValueAtIndex(CombatPowerTableRune.iUpgrade0 + upgrade));
                break;
            }
        }

        // Each potential slot adds its RuneOption's combat power when one exists.
        for (int i = 0; i < rune.potentials.Length; i++)
        {
            RuneOption option = rune.GetRandOptionTable(i);
            if (option != null)
            {
                power += option.combatpower;
            }
        }
        return power;
    }

    /// <summary>
    /// The combat power the creature would have with item worn in place of what it wears in that
    /// slot; the creature is left as it was.
    /// </summary>
    public static int FetchSimulatedCombatPower(InventoryCreatureData creatureData, InventoryEquipmentData item)
    {
        // Without a usable item, this is simply the creature's current power, and 0 for a null
        // creature.
        if (creatureData == null || item == null || item.data == null)
        {
            return GetCombatPower(creatureData);
        }

        InventoryEquipmentData[] slots = creatureData.GetAllEquipment();
        // The slot index comes from the item's category and grade, the same mapping IsEnableEquip
        // uses. An item whose index falls outside the array would fail here.
        int index = EnumFunctions.instance.GetIndex((EquipCategory)item.data.equipCategory, (int)item.data.equipGrade);
        InventoryEquipmentData worn = slots[index];
        slots[index] = item;
        // The order matters: put the item in, update the derived data, read the power, put the
        // worn item back, and update again. Skipping the second update would leave derived stats
        // computed for the simulated item.
        creatureData.UpdateDynamicData();
        int power = GetCombatPower(creatureData);
        slots[index] = worn;
        creatureData.UpdateDynamicData();
        return power;
    }

    /// <summary>
    /// Rune version of the simulation. The slot comes from the rune's slot category with a fixed
    /// grade of 1, and the same swap, update, read, restore and update order applies.
    /// </summary>
    public static int FetchSimulatedCombatPower(InventoryCreatureData creatureData, InventoryRuneData item)
    {
        if (creatureData == null || item == null || item.data == null)
        {
            return GetCombatPower(creatureData);
        }

        InventoryRuneData[] slots = creatureData.GetAllRune();
        int index = EnumFunctions.instance.GetIndex((RuneCategory)item.data.runeSlot, 1);
        InventoryRuneData worn = slots[index];
        slots[index] = item;
        creatureData.UpdateDynamicData();
        int power = GetCombatPower(creatureData);
        slots[index] = worn;
        creatureData.UpdateDynamicData();
        return power;
    }

    /// <summary>
    /// A stat value as its label shows it: whole numbers (with thousands separators for combat
    /// power) or a percent; with isColor the text takes the colour of a gain (Win) or a loss
    /// (Lose), with isSign an arrow marks it.
    /// </summary>
    public string GetCombatString(HeroStatType statType, int value, bool isPercent = false, bool isColor = false, CombatPowerSignType colorType = CombatPowerSignType.None, bool isSign = false, CombatPowerSignType signType = CombatPowerSignType.None)
    {
        // A percent value uses the StatPercent format, combat power uses N0 with culture-dependent
        // group separators (12,345 in English), and other stats use StatInteger.
        string text;
        if (isPercent)
        {
            text = string.Format(StringTableManager.GetString(UIText.StatPercent), value);
        }
        else if (statType == HeroStatType.CombatPower)
        {
            text = value.ToString("N0");
        }
        else
        {
            text = string.Format(StringTableManager.GetString(UIText.StatInteger), value);
        }

        // The arrow is appended before colouring, so it takes the same colour as the number. A
        // signType of None adds no arrow even with isSign set.
        if (isSign && signType == CombatPowerSignType.Win)
        {
            text += "▲";
        }
        else if (isSign && signType == CombatPowerSignType.Lose)
        {
            text += "▼";
        }

        // The colour wrap is added only for Win or Lose. ResourceManager.GetCombatColor picks the
        // colour from whether the result is Win, and NGUI's "[-]" ends it.
        if (isColor && (colorType == CombatPowerSignType.Win || colorType == CombatPowerSignType.Lose))
        {
            text = string.Format("[{0}]{1}[-]", NGUIText.EncodeColor(ResourceManager.GetCombatColor(colorType == CombatPowerSignType.Win)), text);
        }
        return text;
    }
    #endregion

    /// <summary>
    /// How full the exp gauge of the current level is (0..1): maxExp is the total exp at which the
    /// level ends, needExp the exp the level takes, exp the creature's total. A level that takes no
    /// exp (the last) shows full.
    /// </summary>
    public static float GetEXPPercent(int maxExp, int exp, int needExp)
    {
        // Guards the division: a level needing 0 or negative exp reads as full.
        if (needExp <= 0)
        {
            return 1f;
        }
        // Example: maxExp 1500, needExp 500 and exp 1200 give 1 − 300 / 500 = 0.4. Exp beyond
        // either end of the level is clamped to 0 or 1.
        return Mathf.Clamp01(1f - (float)(maxExp - exp) / needExp);
    }

    /// <summary>
    /// Equipment that has a slot: a weapon, shield or accessory of a grade a creature has slots
    /// for.
    /// </summary>
    public static bool IsEnableEquip(EquipTable data)
    {
        // Categories are checked against the range from Weapon up to, but not including, Count
        // before any index lookup.
        if (data == null || data.equipCategory < (byte)EquipCategory.Weapon || data.equipCategory >= (byte)EquipCategory.Count)
        {
            return false;
        }
        int index = EnumFunctions.instance.GetIndex((EquipCategory)data.equipCategory, data.equipGrade);
        // Only indices from 0 to 14 count as a slot; any other index from GetIndex means the
        // creature has no slot for that grade.
        return index >= 0 && index < 15;
    }

    /// <summary>
    /// A rune that has a slot: weapon, shield or accessory.
    /// </summary>
    public static bool IsEnableRune(RuneTable data)
    {
        // A null rune or a slot outside the range from Weapon up to, but not including, Count has
        // no slot.
        return data != null && data.runeSlot >= (byte)RuneCategory.Weapon && data.runeSlot < (byte)RuneCategory.Count;
    }

    /// <summary>
    /// Magic equipment: a magic kind in the equipment table (golden axe 1, angel shoes 12..15).
    /// </summary>
    public static bool isMagicEquip(EquipTable data)
    {
        return data != null && data.magicequip != 0 && Global.IsValidValue(data.magicequip);
    }

    /// <summary>
    /// Random options (potentials) an item of a quality can hold: none for Normal, one more per
    /// quality up to four for Legend.
    /// </summary>
    public static int GetPossiblePotentialCount(EquipQuality quality)
    {
        return Mathf.Clamp((int)quality - (int)EquipQuality.Normal, 0, 4);
    }

    /// <summary>
    /// Same rule for runes: the quality's offset from Normal, clamped to 0..4, so Normal + 2 gives
    /// 2.
    /// </summary>
    public static int GetPossiblePotentialCount(RuneQuality quality)
    {
        return Mathf.Clamp((int)quality - (int)RuneQuality.Normal, 0, 4);
    }

    /// <summary>
    /// The arrow of one stat of an item against the item it would replace (none without one).
    /// </summary>
    public static StatUpDownType CompareEquipStat(InventoryEquipmentData equip, InventoryEquipmentData compare, int statIndex)
    {
        if (equip == null || compare == null)
        {
            return StatUpDownType.None;
        }
        return CompareStatValue(equip.GetValueAtIndex(statIndex), compare.GetValueAtIndex(statIndex));
    }

    /// <summary>
    /// Compares one stat of two runes by index, giving None when either rune is null.
    /// </summary>
    public static StatUpDownType CompareRuneStat(InventoryRuneData rune, InventoryRuneData compare, int statIndex)
    {
        if (rune == null || compare == null)
        {
            return StatUpDownType.None;
        }
        return CompareStatValue(rune.GetValueAtIndex(statIndex), compare.GetValueAtIndex(statIndex));
    }

    /// <summary>
    /// Equal values give Stay, so the arrow appears only for a strict gain or loss.
    /// </summary>
    private static StatUpDownType CompareStatValue(float value, float compareValue)
    {
        if (value > compareValue)
        {
            return StatUpDownType.Up;
        }
        return (value < compareValue) ? StatUpDownType.Down : StatUpDownType.Stay;
    }

    /// <summary>
    /// The smelting material an item is: the material whose icon the item shows.
    /// </summary>
    public SmeltMaterialType GetSmeltType(int itemID)
    {
        // An unknown item ID gives None.
        Item item = ItemManager.GetItem(itemID);
        if (item != null)
        {
            // Enum values are walked in their numeric order, and the first value whose sprite name
            // equals the item's image wins. Two types sharing a sprite would resolve to the first.
            foreach (SmeltMaterialType type in Enum.GetValues(typeof(SmeltMaterialType)))
            {
                if (type != SmeltMaterialType.None && SpriteManager.GetSmeltMaterialType(type) == item.itemImage)
                {
                    return type;
                }
            }
        }
        return SmeltMaterialType.None;
    }

    /// <summary>
    /// The option change stone an item is: the stone whose icon the item shows.
    /// </summary>
    public OptionChangeStoneType GetOptionChangeStoneType(int itemID)
    {
        // Same lookup for option change stones: the first enum value other than None whose sprite
        // matches the item image, or None when no value matches or the item does not exist.
        Item item = ItemManager.GetItem(itemID);
        if (item != null)
        {
            foreach (OptionChangeStoneType type in Enum.GetValues(typeof(OptionChangeStoneType)))
            {
                if (type != OptionChangeStoneType.None && SpriteManager.GetOptionChangeStoneType(type) == item.itemImage)
                {
                    return type;
                }
            }
        }
        return OptionChangeStoneType.None;
    }
    /// <summary>
    /// A guild flag from the server's two numbers, as PortraitIconAsGuildFlagSmall packs them (panel =
    /// trim * 256 + trim colour, logo = mark * 256 + mark colour): four strings in EditGuildMarkType
    /// order. An unset flag gives the first mark and trim in the first colours.
    /// </summary>
    public string[] ParsingGuildMark(int panel, int logo)
    {
        // Invalid values become 0, so an unset flag decodes to index 0 for both the sprite and the
        // colour.
        if (Global.IsInvalidValue(panel)) panel = 0;
        if (Global.IsInvalidValue(logo)) logo = 0;

        string[] data = new string[4];
        // Division and remainder by 256 split each number into a sprite index and a colour index.
        // Example: a panel of 515 gives trim 2 and trim colour 3.
        data[(int)EditGuildMarkType.Mark] = PortraitIconAsGuildFlagSmall.MarkSpriteName(logo / 256);
        data[(int)EditGuildMarkType.MarkColor] = (logo % 256).ToString();
        data[(int)EditGuildMarkType.Trim] = PortraitIconAsGuildFlagSmall.TrimSpriteName(panel / 256);
        data[(int)EditGuildMarkType.TrimColor] = (panel % 256).ToString();
        return data;
    }
}
