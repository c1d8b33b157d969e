/*
 * Scene dialogue panel. Each entry's 1-based position picks the one illustration slot to show and
 * all others are hidden, with the underline colour chosen by camp. Background sprites come from
 * the sub-scenario background atlas and are shown only for sub scenes.
 */
using UnityEngine;

public class DialogSceneGUI : DialogBaseGUI
{	
	[SerializeField]
	private DialogIllustItem[] _uiIllsutItems;

	[SerializeField]
	private UISprite[] uiBackground;

	/// <summary>
	/// opponentColor is used for the Opponent0 camp and playerColor for every other camp.
	/// </summary>
	public readonly Color playerColor = new Color(28/255f, 212/255f, 204/255f);
	public readonly Color opponentColor = new Color(255/255f, 112/255f, 126/255f);

	#region Field & Property
	public DialogIllustItem[] uiIllsutItems
	{
		get { return _uiIllsutItems; }
	}
	
	#endregion
	
	#region System
	
	private void Awake()
	{
	}
   
	private void OnEnable()
	{
	}
	
	private void OnDisable()
	{
	}
	
	private void Start()
	{
	}
	
	private void OnDestroy()
	{
		for (int i = 0; i < uiBackground.Length; i++)
		{
			uiBackground[i].Clear();
		}
	}
	#endregion System

	public void ShowBackground(bool subScene)
	{
		for (int i = 0; i < uiBackground.Length; i++)
		{
			// Toggles each background's parent, so everything under that parent is shown or hidden
			// too.
			uiBackground[i].transform.parent.gameObject.SetActive(subScene);
		}
	}
	public void SetBackground(string spriteName)
	{
		for (int i = 0; i < uiBackground.Length; i++)
		{
			uiBackground[i].atlas = AtlasManager.GetAtlasSelf(AtlasType.SubScenarioBackground);
			uiBackground[i].spriteName = spriteName;
		}
	}

	public override void ShowTextAsContentData(DialogContentData data)
	{

		string charName = data.strChrName;
		string imgName = data.spriteName;
		string faceName = data.faceName;
		GameCampType camptype = data.camptype;
		
		Color underlineColor = Color.clear;

		if (camptype == GameCampType.Opponent0)
		{
			underlineColor = opponentColor;
		}
		else
		{
			underlineColor = playerColor;
		}

		int imgposition = data.position;
		
		for (int i = 0; i < uiIllsutItems.Length; i++)
		{
			// Positions are 1-based: position 2 shows slot index 1, and a position of 0 or beyond
			// the slot count hides every slot.
			if ((imgposition - 1) == i)
			{
				uiIllsutItems[i].gameObject.SetActive(true);
				uiIllsutItems[i].ChangeColor(underlineColor);
				uiIllsutItems[i].ChangeIllust(imgName, faceName, data.facePosition, data.spriteColor);
				uiIllsutItems[i].ChangeName(charName);
			}
			else
				uiIllsutItems[i].gameObject.SetActive(false);
		}



	}
}
