/*
 * Orders set item groups, given as integer set group ids, by looking each id up in global tables.
 * GetGrade, GetSecreteGrade, GetName and GetInstanceID scan a table for the first matching row of
 * each id and hand back defaults when none matches. Each comparer subclass feeds those values to
 * CompareType. The default chain in CompareOhter ranks by secret grade, then the id itself, then
 * set name; a subclass's Compare tests its own key and falls back to that chain. Each helper call
 * walks its table from the start.
 */
namespace EquipmentDictionaryElementSortType
{
	public class InvenItemSortCompare : System.Collections.Generic.IComparer<int>
	{
		public int curType = 0; 
		public virtual int Compare ( int lhs, int rhs)
		{		
			return CompareOhter(lhs, rhs);
		}
		
		public virtual int CompareValue(int lhs, int rhs)
		{
			return 0;
		}
		
		public int CompareOhter( int lhs, int rhs)
		{
			curType = new SecretGradeIncreaseTypes().CompareValue(lhs, rhs);
			if(this.curType != 0) 
			{
				return curType;
			}
			
			// The raw ids are compared here, so the name step below is reached only for pairs this
			// step calls equal.
			curType = new GroupIDIncreaseTypes().CompareValue(lhs, rhs);
			if(this.curType != 0) 
			{
				return curType;
			}			
			
			curType = new NameIncreaseTypes().CompareValue(lhs, rhs);
			if(this.curType != 0) 
			{
				return curType;
			}
			
			
			return curType;
		}


		/// <summary>
		/// A set's grade is taken from the first row with equipType 1 and that setgroupid, and an
		/// id with no such row gets 0. The scan stops once both sides are found. If lhsSetID equals
		/// rhsSetID, one row fills both.
		/// </summary>
		public void GetGrade (int lhsSetID,int rhsSetID, out int lhsGrade, out int rhsGrade)
		{
			lhsGrade = 0;
			bool lhsFind = false;
			
			rhsGrade = 0;
			bool rhsFind = false;
			
			for(int i=0; i<EquipTableManager.instance.data.Length; i++)
			{
				EquipTable equipTable = EquipTableManager.instance.data[i];

				// Only rows with equipType 1 count. Other rows are skipped even when their
				// setgroupid matches.
				if(equipTable.equipType != 1)
				{
					continue;
				}

				// The find flags keep the first match, so later rows of the same set cannot
				// overwrite it.
				if(!lhsFind && equipTable.setgroupid == lhsSetID)
				{
					lhsGrade = equipTable.equipGrade;
					lhsFind = true;
				}
				if(!rhsFind && equipTable.setgroupid == rhsSetID)
				{
					rhsGrade = equipTable.equipGrade;
					rhsFind = true;
				}
				
				if(rhsFind && lhsFind)
				{
					break;
				}
			}
		}
		
		/// <summary>
		/// Looks names up in the set item table instead. A missing id keeps string.Empty.
		/// </summary>
		public void GetName (int lhsSetID, int rhsSetID,out string lhsName, out string rhsName)
		{
			lhsName = string.Empty;
			bool lhsFind = false;
			
			rhsName = string.Empty;;
			bool rhsFind = false;
			
			for(int i=0; i<SetItemTableManager.instance.data.Length; i++)
			{
				SetItemTable setItemTable = SetItemTableManager.instance.data[i];
								
				if(!lhsFind && setItemTable.setgroupid == lhsSetID )
				{
					lhsName = setItemTable.setName;
					lhsFind = true;
				}
				if(!rhsFind && setItemTable.setgroupid == rhsSetID)
				{
					rhsName = setItemTable.setName;
					rhsFind = true;
				}
				
				if(lhsFind && rhsFind)
				{
					break;
				}
				
			}
		}

		/// <summary>
		/// Same scan as GetGrade but reads secretegrade, again defaulting to 0.
		/// </summary>
		public void GetSecreteGrade (int lhsSetID,int rhsSetID, out int lhsGrade, out int rhsGrade)
		{
			lhsGrade = 0;
			bool lhsFind = false;
			
			rhsGrade = 0;
			bool rhsFind = false;
			
			for(int i=0; i<EquipTableManager.instance.data.Length; i++)
			{
				EquipTable equipTable = EquipTableManager.instance.data[i];
				
				if(equipTable.equipType != 1)
				{
					continue;
				}
				
				if(!lhsFind && equipTable.setgroupid == lhsSetID)
				{
					lhsGrade = equipTable.secretegrade;
					lhsFind = true;
				}
				if(!rhsFind && equipTable.setgroupid == rhsSetID)
				{
					rhsGrade = equipTable.secretegrade;
					rhsFind = true;
				}
				
				if(rhsFind && lhsFind)
				{
					break;
				}
			}
		}

		/// <summary>
		/// Unlike the grade scan, a matching row only counts if its equipId is in the equipment
		/// dictionary. The search therefore moves on to later rows of the same set until one is
		/// found; with none, the id stays -1.
		/// </summary>
		public void GetInstanceID (int lhsSetID, int rhsSetID,out long lhsInstanceID, out long rhsInstanceID)
		{
			lhsInstanceID = -1;
			bool lhsFind = false;
			
			rhsInstanceID = -1;;
			bool rhsFind = false;
			
			for(int i=0; i<EquipTableManager.instance.data.Length; i++)
			{
				EquipTable equipTable = EquipTableManager.instance.data[i];

				if(equipTable.equipType != 1)
				{
					continue;
				}

				if(!lhsFind && equipTable.setgroupid == lhsSetID )
				{
					if( EquipmentDictionaryManager.instance.isContain(equipTable.equipId) )
					{
						lhsInstanceID = EquipmentDictionaryManager.instance.GetDictionary(equipTable.equipId);
						lhsFind = true;
					}
				}
				if(!rhsFind && equipTable.setgroupid == rhsSetID)
				{
					if( EquipmentDictionaryManager.instance.isContain(equipTable.equipId) )
					{
						rhsInstanceID = EquipmentDictionaryManager.instance.GetDictionary(equipTable.equipId);
						rhsFind = true;
					}
				}
				
				if(rhsFind && lhsFind)
				{
					break;
				}
			}
		}
	}

	// 세트아이템 전용 그룹아이디 정렬
	public class GroupIDIncreaseTypes : InvenItemSortCompare
	{
		/// <summary>
		/// Tests its own key first, then falls back to the default chain starting from secret
		/// grade.
		/// </summary>
		public override int Compare ( int lhs, int rhs)
		{
			curType = this.CompareValue (lhs, rhs);
			if(curType != 0)
			{
				return curType;
			}
			
			return base.Compare(lhs, rhs);
		}
		
		public override int CompareValue(int lhs, int rhs)
		{
			curType = CompareType.CompareValue(lhs, rhs);
			if(this.curType != 0)
			{
				return this.curType;
			}
			
			return base.CompareValue(lhs, rhs);
		}
	}
	
	/// <summary>
	/// 세트아이템 전용 등급 오름차순
	/// </summary>
	public class GradeIncreaseTypes : InvenItemSortCompare
	{
		public override int Compare ( int lhs, int rhs)
		{
			curType = this.CompareValue (lhs, rhs);
			if(curType != 0)
			{
				return curType;
			}
			
			return base.Compare(lhs, rhs);
		}
		
		public override int CompareValue(int lhs, int rhs)
		{
			int lhsGrade = 0;
			int rhsGrade = 0;
			
			// Two ids whose grades both default to 0 tie here and move on to the base comparison.
			GetGrade(lhs, rhs, out lhsGrade, out rhsGrade);
			
			curType = CompareType.CompareValue(lhsGrade, rhsGrade);
			
			if(this.curType != 0)
			{
				return this.curType;
			}
			
			return base.CompareValue(lhs, rhs);
		}		
	}

	/// <summary>
	/// 세트아이템 전용 비밀 등급 오름차순
	/// </summary>
	public class SecretGradeIncreaseTypes : InvenItemSortCompare
	{
		public override int Compare ( int lhs, int rhs)
		{
			curType = this.CompareValue (lhs, rhs);
			if(curType != 0)
			{
				return curType;
			}
			
			return base.Compare(lhs, rhs);
		}
		
		public override int CompareValue(int lhs, int rhs)
		{
			int lhsGrade = 0;
			int rhsGrade = 0;
			
			GetSecreteGrade(lhs, rhs, out lhsGrade, out rhsGrade);
			
			curType = CompareType.CompareValue(lhsGrade, rhsGrade);
			
			if(this.curType != 0)
			{
				return this.curType;
			}
			
			return base.CompareValue(lhs, rhs);
		}		
	}

	/// <summary>
	/// 세트아이템 전용 등급 내림차순(등급상승 오름차순)
	/// </summary>
	public class GradeDecreaseTypes : InvenItemSortCompare
	{
		public override int Compare ( int lhs, int rhs)
		{
			curType = this.CompareValue (lhs, rhs);
			if(curType != 0)
			{
				return curType;
			}
			
			return base.Compare(lhs, rhs);
		}
		
		public override int CompareValue(int lhs, int rhs)
		{
			int lhsGrade = 0;
			int rhsGrade = 0;
			
			GetGrade(lhs, rhs, out lhsGrade, out rhsGrade);
			
			curType = CompareType.CompareValue(lhsGrade, rhsGrade);
			
			if(this.curType != 0)
			{
				// Same grade comparison as GradeIncreaseTypes, with the sign flipped.
				return -this.curType;
			}
			
			return base.CompareValue(lhs, rhs);
		}		
	}
	
	/// <summary>
	/// 세트아이템 전용 이름 오름차순
	/// </summary>
	public class NameIncreaseTypes : InvenItemSortCompare
	{
		public override int Compare ( int lhs, int rhs)
		{
			curType = this.CompareValue (lhs, rhs);
			if(curType != 0)
			{
				return curType;
			}
			
			return base.Compare(lhs, rhs);
		}
		
		public override int CompareValue(int lhs, int rhs)
		{
			string lhsName = string.Empty;
			string rhsName = string.Empty;
			
			GetName(lhs, rhs, out lhsName, out rhsName);
			
			// Two ids with no name row both compare as string.Empty and tie.
			curType = CompareType.CompareValue(lhsName, rhsName);
			if(this.curType != 0)
			{
				return this.curType;
			}
			
			return base.CompareValue(lhs, rhs);
		}
	}

	/// <summary>
	/// 장착한 세트아이템 전용 
	/// </summary>
	public class TimeTypes : InvenItemSortCompare
	{
		public override int Compare ( int lhs, int rhs)
		{
			curType = this.CompareValue (lhs, rhs);
			if(curType != 0)
			{
				return curType;
			}
			
			return base.Compare(lhs, rhs);
		}
		
		public override int CompareValue(int lhs, int rhs)
		{
			long lhsInstanceID = 0;
			long rhsInstanceID = 0;
			
			GetInstanceID(lhs, rhs, out lhsInstanceID, out rhsInstanceID);
			
			// Any id the Global check flags as invalid becomes long.MaxValue. All such sets then
			// tie with one another and gather at the same end as the largest instance ids.
			if( Global.IsInvalidValue(lhsInstanceID) )
			{
				lhsInstanceID = long.MaxValue;
			}
			if( Global.IsInvalidValue(rhsInstanceID) )
			{
				rhsInstanceID = long.MaxValue;
			}
						
			curType = CompareType.CompareValue(lhsInstanceID, rhsInstanceID);
			
			if(this.curType != 0)
			{
				// Negated, so the instance id order is the reverse of CompareType's.
				return -this.curType;
			}
			
			return base.CompareValue(lhs, rhs);
		}		
	}

}
