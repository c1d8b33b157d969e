/*
 * Drives one bingo cell: it shows a number and an on/off state through SpriteOnOff, and plays a
 * two-stage scale pulse when BingoManager broadcasts a number equal to its index. The cell listens
 * to that broadcast only while enabled. Grid cells get their index from the first UpdataData
 * overload. The special card takes the other overload, which sets its index to -1, and keeps its
 * number in _cardNumber. updateCardNumber and finishAnim act only after UpdateBingoCardState has
 * started the tweens, and their flags make each of them act once per pulse.
 */
using UnityEngine;

public class BingoCardItem : MonoBehaviour
{
    #region variable
    [SerializeField]
    private SpriteOnOff cardSpriteOnOff;
    public Vector3 hover = new Vector3(1f, 1f, 1f);
    public Vector3 pressed = new Vector3(1.3f, 1.3f, 1f);
    [SerializeField]
    private TweenScale _scale;
    [SerializeField]
    private TweenScale _newScale;
    /// <summary>
    /// Grid index this cell answers to; -1 marks the special card.
    /// </summary>
    private int _number;
    private bool scaleCanEnd;
    private bool newScaleCanEnd;
    /// <summary>
    /// Number shown on the special card; stays -1 on grid cells.
    /// </summary>
    public int _cardNumber = -1;
    #endregion

    #region UI Event Function
    private void OnEnable()
    {
        if (BingoManager.instance != null)
        {
            BingoManager.instance.OnUpdateBingoCardState += UpdateBingoCardState;
        }
    }

    private void OnDisable()
    {
        if (BingoManager.instance != null)
        {
            BingoManager.instance.OnUpdateBingoCardState -= UpdateBingoCardState;
        }
    }
    #endregion
    #region Function
    public void UpdataData(BingoCardInfo cardInfo, int number)
    {
        _number = number;
        cardSpriteOnOff.SetLabel(cardInfo.num.ToString());
        cardSpriteOnOff.state = cardInfo.state == 1 ? ButtonState.On : ButtonState.Off;
    }
    /// <summary>
    /// Special-card setup: the index becomes -1 so the cell answers a broadcast of -1, and the
    /// label changes only when the card is usable.
    /// </summary>
    public void UpdataData(int num, int use_able)
    {
        _number = -1;
        _cardNumber = num;
        if (use_able == 0)
        {
            cardSpriteOnOff.state = ButtonState.Off;
        }
        else
        {
            cardSpriteOnOff.state = ButtonState.On;
            cardSpriteOnOff.SetLabel(num.ToString()); 
        }
    }

    /// <summary>
    /// A pulse plays only when the card is usable and its number changed, through a call with -1
    /// that matches this card's index. The label is not set here but later in updateCardNumber, so
    /// it changes during the pulse; for example 7 to 12 stores 12 now and shows it then.
    /// </summary>
    public void UpdateCardNumber(int num, int use_able)
    {
        if (use_able == 0)
        {
            cardSpriteOnOff.state = ButtonState.Off;
        }
        else if (_cardNumber != num)
        {
            _cardNumber = num;
            cardSpriteOnOff.state = ButtonState.On;
            UpdateBingoCardState(-1);
        }
    }

    public void UpdateBingoCardState(int num)
    {
        // A broadcast of -1 pulses the special card without switching it Off; a grid cell turns
        // Off until finishAnim.
        if (_number == num)
        {
            if(num != -1)
                cardSpriteOnOff.state = ButtonState.Off;
            // The first tween grows from hover to pressed over 0.3s; the second starts at 0.4s and
            // shrinks back in 0.1s, so the pulse ends at 0.5s.
            _scale.delay = 0f;
            _scale.duration = 0.3f;
            _scale.from = hover;
            _scale.to = pressed;
            _scale.ResetToBeginning();
            _scale.PlayForward();
            scaleCanEnd = true;

            _newScale.delay = 0.4f;
            _newScale.duration = 0.1f;
            _newScale.from = pressed;
            _newScale.to = hover;
            _newScale.ResetToBeginning();
            _newScale.PlayForward();
            newScaleCanEnd = true;
        }
    }
    #endregion
    #region Coroutine
    private void playAnim()
    {

    }
    #endregion
    /// <summary>
    /// Acts only on the special card, and only once after a pulse has started.
    /// </summary>
    public void updateCardNumber()
    {
        if (_number == -1 && scaleCanEnd)
        {
            scaleCanEnd = false;
            cardSpriteOnOff.SetLabel(_cardNumber.ToString()); 
        }
    }

    /// <summary>
    /// Acts only on grid cells: it lights the cell again and, through the manager, raises the event
    /// the window uses to enable its buttons.
    /// </summary>
    public void finishAnim()
    {
        if (_number != -1 && newScaleCanEnd)
        {
            SoundManager.PlaySFX(UISoundType.CreatureTarget, this.gameObject);
            newScaleCanEnd = false;
            cardSpriteOnOff.state = ButtonState.On;
            BingoManager.instance.UpdateBingoButtonState();
        }
    }
}
