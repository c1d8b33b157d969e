/*
 * Shows one stat line. UpdateStat writes the text to a label and sets an on/off sprite from the
 * potential flag, which defaults to Off.
 */
using UnityEngine;

public class StatWithPotenInDetailGUI : MonoBehaviour
{
    [SerializeField] private UILabel _uiStat;
    [SerializeField] private SpriteOnOff _uiOnOff;

    protected UILabel uiStat
    { get { return _uiStat; } }
    protected SpriteOnOff uiOnOff
    { get { return _uiOnOff; } }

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
    }

    /// <summary>
    /// No null checks here, so an unassigned label or sprite throws NullReferenceException.
    /// </summary>
    public void UpdateStat(string stat, ButtonState potential = ButtonState.Off)
    {
        uiStat.text = stat;
        uiOnOff.state = potential;
    }

}
