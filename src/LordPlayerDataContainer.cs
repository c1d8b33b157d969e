/// <summary>
/// Reads a lord's id and five skill slots from its gender record, leaving every other value to the
/// empty container it extends.
/// </summary>
public class LordPlayerDataContainer : EmptyDataContainer
{
    public LordPlayerDataContainer(Character owner, LordGenderData data)
    {
        this.data = data;        
    }

    private LordGenderData data { get; set; }
    
    /// <summary>
    /// These members hide rather than override the base ones, so they are reached only through a
    /// LordPlayerDataContainer reference; calls through EmptyDataContainer or its interfaces still
    /// get the base id and its -1 skill ids.
    /// </summary>
    public int id { get { return data.creatureId; } set { data.creatureId = value; } }
    public int skillId(int index) 
    {
		switch ( (SkillSlot)index )
		{
			case SkillSlot.Skill0 : return data.skill0;
			case SkillSlot.Skill1 : return data.skill1; 
			case SkillSlot.Skill2 : return data.skill2; 
			case SkillSlot.Skill3 : return data.skill3; 
			case SkillSlot.Skill4 : return data.skill4; 
		}
		return -1;
    }
	public void skillId(int index, int skillId) 
	{
		switch ( (SkillSlot)index )
		{
			case SkillSlot.Skill0 : data.skill0 = skillId; break ;
			case SkillSlot.Skill1 : data.skill1 = skillId; break ;
			case SkillSlot.Skill2 : data.skill2 = skillId; break ;
			case SkillSlot.Skill3 : data.skill3 = skillId; break ;
			case SkillSlot.Skill4 : data.skill4 = skillId; break ;
		}
	}
	
	#region Dummy
	
	new public void StartGame()
	{
	}

	new public void GameOver()
	{
	}

	new public void StartCampTurn()
	{
	}

	new public void EndCampTurn()
	{
	}

	new public void StartTurn()
	{
	}

	new public void EndTurn()
	{
	}

	new public void StartSystemTurn()
	{
	}

	new public void Update()
	{
	}

    #endregion
}
