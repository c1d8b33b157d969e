/*
 * Shows the ticket dungeon defeat screen. UpdateDisplay hides the emblem, activates the object,
 * marks the animation complete and then starts the emblem's tween chain.
 */
using UnityEngine;

public class TicketDungeonGameOverLoseGUI : MonoBehaviour
{
#pragma warning disable 649
	[SerializeField] private GameObject	uiEmbelm;
#pragma warning restore 649

	[HideInInspector] public bool		isAniComplete = false;

	//====================================================================================
	void Awake()
	{
	}
	//------------------------------------------------------------------------------------
	void OnEnable()
	{
	}
	//------------------------------------------------------------------------------------
	void OnDisable()
	{
	}
	//------------------------------------------------------------------------------------
	void Start()
	{
	}
	//------------------------------------------------------------------------------------
	void OnDestroy()
	{
	}

	//====================================================================================
	public void UpdateDisplay()
	{
        uiEmbelm.gameObject.SetActive(false);
        gameObject.SetActive(true);
		// isAniComplete is raised before the tween starts, so anything polling it does not wait
		// for the emblem animation.
		isAniComplete = true;

        AnimationUtil.PlayTweenWithChild(uiEmbelm, true);
    }
}
