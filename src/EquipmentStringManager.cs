/*
 * Builds display text for equipment: a name line with quality prefix, enchant count and state
 * suffix, a description of a magic effect, and multi-line stat lists. Values come from the
 * equipment tables and managers, and labels come from StringTableManager.
 * EquipmentAllStatStringWithNextEnchant follows the layout of EquipmentAllStatString but adds to
 * each base stat the change PredictionUpgradeEquipmentValue computes for a given number of further
 * enchant levels.
 */
using UnityEngine;
using System;
using System.Text;


public class EquipmentStringManager
{
	/**
     * 장비 이름 + 재련도 + 상태 스트링을 리턴 해준다.
     */
	public static string EquipmentNameWithGradeState(InventoryEquipmentData invenEquipData)
	{
		// Name and quality come from the table row for dataId, while state, enchant and transcend
		// come from the inventory entry.
		EquipTable data 		= EquipTableManager.GetData(invenEquipData.dataId);
		string returnString 	= string.Empty;
		string itemName			= data.equipName;
		string stateString		= EquipmentStateString( invenEquipData.data );
		
		// The state gets a leading space and parentheses only when non-empty, so items with no
		// state end right after the name or enchant part.
		if( Global.IsValidValue( stateString ) )
			stateString			= string.Format(" ({0})", stateString);
		
		
		string qualityString	= StringTableManager.GetEquipQualityStringWithColor( ( EquipQuality ) invenEquipData.data.quality, invenEquipData.IsTranscend());
		string enchantString 	= string.Empty;
		
		// Enchant text appears only when isGradeUP() holds; e.g. enchantCount 3 and
		// maxEnchantCount 10 give " +3/10", while count 0 gives " 0/10" without the plus.
		if (invenEquipData.isGradeUP())
		{
			enchantString 			= string.Format(" {0}{1}/{2}", 
			                                        ( invenEquipData.enchantCount > 0 ) ? "+" : string.Empty,
			                                        invenEquipData.enchantCount,
				                                    invenEquipData.maxEnchantCount);
		}
		// Pieces are joined without separators; the spaces come from the enchant and state parts
		// themselves.
		returnString			= string.Format( "{0}{1}{2}{3}", qualityString, itemName, enchantString, stateString );
		
		return returnString;
	}
	
	/// <summary>
	/// Table-only variant: there is never an enchant part and the quality is never treated as
	/// transcended.
	/// </summary>
	public static string EquipmentNameWithGradeState(EquipTable table)
	{
		string returnString 	= string.Empty;
		string itemName			= table.equipName;
		string stateString		= EquipmentStateString( table );
		
		if( Global.IsValidValue( stateString ) )
			stateString			= string.Format(" ({0})", stateString);
		string qualityString	= StringTableManager.GetEquipQualityStringWithColor( ( EquipQuality ) table.quality, false);
		string enchantString 	= string.Empty;
		
		returnString			= string.Format( "{0}{1}{2}{3}", qualityString, itemName, enchantString, stateString );
		
		return returnString;
	}

	/**
	 *  장비 세트 , 신화 정보 스트링을 리턴 해준다.
	 */	
	public static string EquipmentMagicString( EquipTable data )
	{
		if( !GameRule.isMagicEquip( data ) )
			return string.Empty;
		
		// Value 1 formats UIText.ExplainGoldenAxe with the rate; values 12 to 15 format
		// UIText.ExplainAngelShoes with the rate and a count; any other value gives an empty
		// string.
		byte returnMagic	= data.magicequip;
		if( returnMagic == 1 )
		{
			// The 0% format multiplies by 100 and rounds to a whole percent, so magicprob 0.25
			// shows as "25%".
			string rateString	= String.Format( "{0:0%}", data.magicprob );
			string returnString	= String.Format( StringTableManager.GetString( UIText.ExplainGoldenAxe ), rateString );
			
			return returnString;
		}
		else if( returnMagic == 12 || returnMagic == 13 || returnMagic == 14 || returnMagic == 15)
		{
			// The count is the value minus 10, so 13 passes "3" as the second format argument.
			int tempCnt			= returnMagic - 10;
			string rateString	= String.Format( "{0:0%}", data.magicprob );
			
			string returnString	= String.Format( StringTableManager.GetString( UIText.ExplainAngelShoes ), rateString, tempCnt.ToString() );
			
			return returnString;
		}
		
		return string.Empty;
	}
	
	/**
	 *  장비 상태 스트링을 리턴 해준다( 세트장비, 착용 중 )
	 */
	public static string EquipmentStateString(EquipTable table)
	{
		// The set check comes first, so an item that is a set item and also has a nonzero belong
		// shows only the set text.
		if (table.equipType == ( int ) EquipType.Set)	//! 세트 장비
		{
			return StringTableManager.GetString(UIText.EquipSet);
		}
		else if (table.belong != 0)						//! 착용 중
		{
			return StringTableManager.GetString(UIText.EquipBelongWear);
		}
		
		return string.Empty;
	}
	
	/**
	 * 감정 하지 않은 상태의 장비의 인덱스에 해당하는 스트링을 리턴 해준다.
	 */
	public static string EquipmentStatInUnknown(EquipTable table, int index)
	{
		// Stats come from the table alone, with no inventory entry involved.
		EquipmentBaseStat baseStat = new EquipmentBaseStat();
		baseStat.BuildBaseStat (table, 0);
			
		// Indexes at or past max give an empty string, as do stats whose value is zero or
		// negative.
		if (index >= (int)EquipStatIndex.max)
			return String.Empty;
		
		float statValue = baseStat.GetValueAtIndex((EquipStatIndex)index);
		if (statValue <= 0)
			return string.Empty;

		string statString = string.Format ("{0} : {1}",
		                                   StringTableManager.GetEquipStatName (index),
		                                   DataFunc.ConvertEquipStatToString((EquipStatIndex)index, statValue));
		return statString;
	}
	
	/**
	 * 장비의 스탯 스트링을 리턴 해준다.
	 */
	public static string EquipmentAllStatString(InventoryEquipmentData invenBaseEquipData)
	{
		// In all three sections a newline goes in only when something is already written, so
		// skipped entries leave no blank lines and there is no leading or trailing newline.
		StringBuilder statString = new StringBuilder();
		
		// 베이스 스탯
		for (int i = 0; i < (int)EquipStatIndex.max; ++i)
		{
			string stat = invenBaseEquipData.GetStatStringAtIndex((EquipStatIndex)i);
			if (Global.IsValidValue(stat))
			{
				if (statString.Length > 0)
					statString.Append("\n");
				statString.Append(stat);
			}
		}

		// 잠재력 스탯
		for (int i = 0; i < (int)EquipPotentialStatIndex.max; ++i)
		{
			string stat = invenBaseEquipData.GetPotentialStringAtIndex((EquipPotentialStatIndex)i);
			if (Global.IsValidValue(stat))
			{
				if (statString.Length > 0)
					statString.Append("\n");
				statString.Append(stat);
			}
		}

		// 특수 스탯
		string specialStat = invenBaseEquipData.GetSpecialOptionString();
		if (Global.IsValidValue(specialStat))
		{
			if (statString.Length > 0)
				statString.Append("\n");
			statString.Append(specialStat);
		}

		return statString.ToString();
	}
	
	public static string EquipmentAllStatStringWithNextEnchant(InventoryEquipmentData invenEquipData, int additionalEnchantCount)
	{
		StringBuilder statString = new StringBuilder();

		// Enchant and transcend data are looked up for the current count and for the current count
		// plus additionalEnchantCount; their difference drives the predicted values.
		EnchantData currentEnchantData = EnchantDataManager.GetDataAsKind(invenEquipData.data.equipKind, invenEquipData.enchantCount, invenEquipData.data.equipGrade);
		EnchantData predictionEnchantData = EnchantDataManager.GetDataAsKind(invenEquipData.data.equipKind, invenEquipData.enchantCount + additionalEnchantCount, invenEquipData.data.equipGrade);
		
		TranscendEnchant currentTranscendEnchant = TranscendEnchantManager.instance.GetEnchant(invenEquipData.data, invenEquipData.enchantCount);
		TranscendEnchant predictionTranscendEnchant = TranscendEnchantManager.instance.GetEnchant(invenEquipData.data, invenEquipData.enchantCount + additionalEnchantCount);

		// 베이스 스탯
		for (int i = 0; i < (int)EquipStatIndex.max; ++i)
		{
			// 스탯이 어떻게 질적 또는 양적으로 변화되는지 획득한다.
			float statAdjustedValue = PredictionUpgradeEquipmentValue(currentEnchantData, predictionEnchantData,
																		i,
																		currentTranscendEnchant, predictionTranscendEnchant);
			// Stats the prediction rejects are left out of the list entirely rather than shown
			// unchanged.
			if (Global.IsInvalidValue(statAdjustedValue))
				continue;

			// 현재 스탯이 존재하는지 체크한다.
			float value = invenEquipData.GetValueAtIndex((EquipStatIndex)i);
			// Only stats the item already has are listed, so further enchants never add a new stat
			// line.
			if (value <= 0)
				continue;

			// 스탯 보정치를 현재 스탯에 적용한다.
			value += statAdjustedValue;

			// 스탯과 이름을 결합한 스트링을 완성한다.
			string stat = string.Format ("{0} : {1}",
			                              StringTableManager.GetEquipStatName (i),
			                              DataFunc.ConvertEquipStatToString((EquipStatIndex)i, value));
			if (statString.Length > 0)
				statString.Append("\n");
			statString.Append(stat);
			
		}

		// 잠재력 스탯
		for (int i = 0; i < (int)EquipPotentialStatIndex.max; ++i)
		{
			// Potential and special option stats are shown as they are now; only base stats are
			// predicted.
			string stat = invenEquipData.GetPotentialStringAtIndex((EquipPotentialStatIndex)i);
			if (Global.IsValidValue(stat))
			{
				if (statString.Length > 0)
					statString.Append("\n");
				statString.Append(stat);
			}
		}
		
		// 특수 스탯
		string specialStat = invenEquipData.GetSpecialOptionString();
		if (Global.IsValidValue(specialStat))
		{
			if (statString.Length > 0)
				statString.Append("\n");
			statString.Append(specialStat);
		}
		
		return statString.ToString();
}
		
		/// <summary>
		/// 강화 예상 카운트에따른 장비의 스탯을 예상하여 차이점을 리턴 해준다.
		/// </summary>
		private static float PredictionUpgradeEquipmentValue(EnchantData currentEnchantData, EnchantData predictionEnchantData, int statIndex, TranscendEnchant currentTranscendEnchant, TranscendEnchant predictionTranscendEnchant)
		{
			// Returns predicted minus current for one stat, each side being the enchant value plus
			// the transcend value when present; e.g. current hp 50 + transcend 10 = 60 and
			// predicted hp 80 + transcend 10 = 90 give 30.
			float currentStatValue = 0.0f;
			float predictionStatValue = 0.0f;
			switch (statIndex)
			{
				case (int)EquipStatIndex.hp:	//! hp
				{
					// The same steps repeat in every case below, and only the field read differs;
					// an invalid current value returns -1.0f.
					if (Global.IsInvalidValue(currentEnchantData.hp))
						return -1.0f;

					currentStatValue	= currentEnchantData.hp;
					// Without enchant data for the target count, the prediction reuses the current
					// enchant value read before transcend is added, so the result is then only the
					// transcend difference.
					predictionStatValue	= ( predictionEnchantData == null ) ? currentStatValue : predictionEnchantData.hp;

					if (currentTranscendEnchant != null) currentStatValue += currentTranscendEnchant.hp;
					if (predictionTranscendEnchant != null) predictionStatValue += predictionTranscendEnchant.hp;
					
					return ( predictionStatValue - currentStatValue );
				}

				case (int)EquipStatIndex.ap:	//! 공격력
				{
					if (Global.IsInvalidValue(currentEnchantData.ap))
						return -1.0f;

					currentStatValue	= currentEnchantData.ap;
					predictionStatValue	= ( predictionEnchantData == null ) ? currentStatValue : predictionEnchantData.ap;

					if (currentTranscendEnchant != null) currentStatValue += currentTranscendEnchant.ap;
					if (predictionTranscendEnchant != null) predictionStatValue += predictionTranscendEnchant.ap;
					
					return ( predictionStatValue - currentStatValue );

				}
					
				case (int)EquipStatIndex.mastery:	//! 숙련도
				{
					if (Global.IsInvalidValue(currentEnchantData.mastery))
						return -1.0f;

					currentStatValue	= currentEnchantData.mastery;
					predictionStatValue	= ( predictionEnchantData == null ) ? currentStatValue : predictionEnchantData.mastery;

					if (currentTranscendEnchant != null) currentStatValue += currentTranscendEnchant.mastery;
					if (predictionTranscendEnchant != null) predictionStatValue += predictionTranscendEnchant.mastery;
					
					return ( predictionStatValue - currentStatValue );
				}

				case (int)EquipStatIndex.cr:	//! 치명타 공격력
				{
					if (Global.IsInvalidValue(currentEnchantData.cr))
						return -1.0f;

					currentStatValue	= currentEnchantData.cr;
					predictionStatValue	= ( predictionEnchantData == null ) ? currentStatValue : predictionEnchantData.cr;

					if (currentTranscendEnchant != null) currentStatValue += currentTranscendEnchant.cr;
					if (predictionTranscendEnchant != null) predictionStatValue += predictionTranscendEnchant.cr;
					
					return ( predictionStatValue - currentStatValue );
				}

				case (int)EquipStatIndex.dr:	//! 방어력
				{
					if (Global.IsInvalidValue(currentEnchantData.dr))
						return -1.0f;

					currentStatValue	= currentEnchantData.dr;
					predictionStatValue	= ( predictionEnchantData == null ) ? currentStatValue : predictionEnchantData.dr;

					if (currentTranscendEnchant != null) currentStatValue += currentTranscendEnchant.dr;
					if (predictionTranscendEnchant != null) predictionStatValue += predictionTranscendEnchant.dr;
					
					return ( predictionStatValue - currentStatValue );
				}

				case (int)EquipStatIndex.dgr:	//! 회피력
				{
					if (Global.IsInvalidValue(currentEnchantData.dgr))
						return -1.0f;

					currentStatValue	= currentEnchantData.dgr;
					predictionStatValue	= ( predictionEnchantData == null ) ? currentStatValue : predictionEnchantData.dgr;

					if (currentTranscendEnchant != null) currentStatValue += currentTranscendEnchant.dgr;
					if (predictionTranscendEnchant != null) predictionStatValue += predictionTranscendEnchant.dgr;
					
					return ( predictionStatValue - currentStatValue );
				}

				case (int)EquipStatIndex.hr:	//! 명중율
				{
					if (Global.IsInvalidValue(currentEnchantData.hr))
						return -1.0f;

					currentStatValue	= currentEnchantData.hr;
					predictionStatValue	= ( predictionEnchantData == null ) ? currentStatValue : predictionEnchantData.hr;

					if (currentTranscendEnchant != null) currentStatValue += currentTranscendEnchant.hr;
					if (predictionTranscendEnchant != null) predictionStatValue += predictionTranscendEnchant.hr;
					
					return ( predictionStatValue - currentStatValue );
				}
					
				case (int)EquipStatIndex.car:	//! 장비강화 배율
				{
					if (Global.IsInvalidValue(currentEnchantData.car))
						return -1.0f;

					currentStatValue	= currentEnchantData.car;
					predictionStatValue	= ( predictionEnchantData == null ) ? currentStatValue : predictionEnchantData.car;

					if (currentTranscendEnchant != null) currentStatValue += currentTranscendEnchant.car;
					if (predictionTranscendEnchant != null) predictionStatValue += predictionTranscendEnchant.car;
					
					return ( predictionStatValue - currentStatValue );
				}

				case (int)EquipStatIndex.cadr:	//! 장비 강화량 배율
				{
					if (Global.IsInvalidValue(currentEnchantData.cadr))
						return -1.0f;

					currentStatValue	= currentEnchantData.cadr;
					predictionStatValue	= ( predictionEnchantData == null ) ? currentStatValue : predictionEnchantData.cadr;

					if (currentTranscendEnchant != null) currentStatValue += currentTranscendEnchant.cadr;
					if (predictionTranscendEnchant != null) predictionStatValue += predictionTranscendEnchant.cadr;
					
					return ( predictionStatValue - currentStatValue );
				}
			}	// end of switch

			// Reached for any statIndex without a case above.
			return -1.0f;
		}
	}
