/*
 * Shows the amount from a draw, and shows a multiplier label only when the jackpot ratio is above
 * 1; Awake starts with that label hidden.
 */
using UnityEngine;

public class LaboratoryResultDirection : MonoBehaviour
{
	[SerializeField]
	private UILabel uiDrawCutsAmount;
	[SerializeField]
	private UILabel uiJackpot;

	#region MonoBehaviour
	private void Awake()
	{
		uiJackpot.gameObject.SetActive(false);
	}
	
	private void Start()
	{
	}
	
	private void OnEnable()
	{
	}
	
	private void OnDisable()
	{
	}
	
	private void OnDestroy()
	{
	}
	#endregion MonoBehaviour

	public void DirectDrawCuts(GoodsContentsType type, int drawCutsAmount, float jackpotRatio)
	{
		uiDrawCutsAmount.text = drawCutsAmount.ToString();
		if (jackpotRatio > 1f)
		{
			uiJackpot.gameObject.SetActive(true);
			// One decimal place: a ratio of 1.5 shows "x 1.5".
			uiJackpot.text = string.Format("x {0:F1}", jackpotRatio);
		}
	}
}
