using UnityEngine;





// This script must be attached every character who participates in the season scroll or the boss raid.
[RequireComponent(typeof(ResourceTemplate))]
public class CharacterOutlineOnOff : MonoBehaviour
{
	public ResourceTemplate.MaterialMode materialMode = ResourceTemplate.MaterialMode.None;
	
	/// <summary>
	/// Retries every frame until the outline applies, then removes itself; None or AlreadyApplied
	/// remove it at once.
	/// </summary>
	void Update()
	{
		if(materialMode > ResourceTemplate.MaterialMode.None && 
			materialMode < ResourceTemplate.MaterialMode.AlreadyApplied)
		{
			// Any graphic quality other than 0 turns the outline on.
			var result = GameRule.CharacterOutlineOnOff(gameObject, (GameConfig.instance.optionGraphicQuality != 0) ? true : false, materialMode);
			
			if(result == true)	materialMode = ResourceTemplate.MaterialMode.AlreadyApplied;
		}
		
		if( materialMode == ResourceTemplate.MaterialMode.None						|| 
			materialMode == ResourceTemplate.MaterialMode.AlreadyApplied)
			Destroy(this);
	}
}
