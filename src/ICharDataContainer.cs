/*
 * A read contract over one character's numbers, so code can use them without knowing the concrete
 * container. Most members are getters; level and the phase values are the only ones a caller
 * holding this interface can write. Slot-indexed lookups (equipment, rune, moving type and skill
 * id) sit beside one id-keyed lookup, skillLevel. Potentials can be asked about overall or from
 * equipment alone, each with its own Has check.
 */
using System.Collections.Generic;

/// <summary>
/// A character's table data, shared by the creature, monster (npc) and map object containers.
/// </summary>
public interface ICharDataContainer : IDataContainer
{
	/// <summary>
	/// Takes a slot index, as GetRune does.
	/// </summary>
	InventoryEquipmentData GetEquipment(int index);
	/// <summary>
	/// Counts equipment only, the counterpart of GetPotentialValue; HasEquipmentPotential asks
	/// whether such a potential is present at all.
	/// </summary>
	float GetEquipmentPotentialValue(PotentialType type);
	float GetPotentialValue(PotentialType type);
	InventoryRuneData GetRune(int index);
	bool HasEquipmentPotential(PotentialType type);
	bool HasPotential(PotentialType type);
	float apConstUpFromHP { get; }
	float apConstUpFromMP { get; }
	float apGradeBonus { get; }
	float apf { get; }
	int attackPoint { get; }
	int baseHp { get; }
	int baseMp { get; }
	float baseRegenMp { get; }
	float cadrConstUpFromCAR { get; }
	float cadrf { get; }
	float carConstUpFromHR { get; }
	float carf { get; }
	CharacterType characterType { get; }
	CombatType combatType { get; }
	CoopPlayType coopPlayType { get; }
	float counterAttackDamageRate { get; }
	float counterAttackRate { get; }
	float crConstUpFromDR { get; }
	float crGradeBonus { get; }
	float crf { get; }
	float criticalRate { get; }
	float defenceRate { get; }
	float dgrConstUpFromDR { get; }
	float dgrGradeBonus { get; }
	float dgrf { get; }
	float dodgeRate { get; }
	float drGradeBonus { get; }
	float drf { get; }
	/// <summary>
	/// Held as a byte, so grade ranges from 0 to 255.
	/// </summary>
	byte grade { get; }
	float hitRate { get; }
	int hpConstUpFromMP { get; }
	float hpGradeBonus { get; }
	float hpf { get; }
	float hrConstUpFromCR { get; }
	float hrGradeBonus { get; }
	float hrf { get; }
	int id { get; }
	JobType jobType { get; }
	/// <summary>
	/// The only settable member outside the phase values; writing it through this interface changes
	/// the container itself.
	/// </summary>
	int level { get; set; }
	float mastery { get; }
	byte movingRange { get; }
	/// <summary>
	/// Indexed by slot, while movingRange is a single byte value.
	/// </summary>
	MovingType movingType(int index);
	int mpConstUpFromHP { get; }
	float mpGradeBonus { get; }
	float mpf { get; }
	float mprf { get; }
	int numbering { get; }
	/// <summary>
	/// The phase values are settable, so code holding only this interface can change them.
	/// </summary>
	float phaseAP { get; set; }
	float phaseCADR { get; set; }
	float phaseCAR { get; set; }
	float phaseCR { get; set; }
	float phaseDGR { get; set; }
	float phaseDR { get; set; }
	float phaseHR { get; set; }
	float phaseMPRegen { get; set; }
	float phaseMastery { get; set; }
	float phaseMovePoint { get; set; }
	List<InventoryCostumeData> retentionCostumes { get; }
	List<InventorySoulGearData> retentionSoulGear { get; }
	/// <summary>
	/// Takes a slot index and returns a skill id.
	/// </summary>
	int skillId(int index);
	/// <summary>
	/// Keyed by skill id, not by slot, so look the id up with skillId first and pass the result
	/// here.
	/// </summary>
	byte skillLevel(int skillId);
}
