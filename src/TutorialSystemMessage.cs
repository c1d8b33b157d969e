/*
 * Shows a one-shot system message. Awake hides the object and disables its TweenPosition.
 * ShowSystemMessage activates it at z -2000, sets the label text and starts the tween. When the
 * tween finishes, the object is destroyed, so each instance shows one message.
 */
using UnityEngine;

public class TutorialSystemMessage : MonoBehaviour
{
    [SerializeField]
    private UILabel showMessageLabel;

    /** The tween position. */
    TweenPosition tweenposition;

    /**
     * Awakes this instance.
     */
    void Awake()
    {
        if (tweenposition == null)
        {
            tweenposition = gameObject.GetComponent<TweenPosition>();
        }

        gameObject.SetActive(false);
        // Assumes a TweenPosition is attached, because it is disabled without a null check.
        tweenposition.enabled = false;
    }

    /**
     * Shows the system message.
     *
     * @param      message  The message.
     */
    public void ShowSystemMessage(string message)
    {
        if (tweenposition == null)
        {
            tweenposition = gameObject.GetComponent<TweenPosition>();
        }

        gameObject.SetActive(true);
        transform.localPosition = new Vector3(0, 0, -2000);
        
        tweenposition.enabled = true;
        showMessageLabel.text = message;
        // Setting the finish callback after enabling the tween still works because the tween
        // advances in a later update.
        tweenposition.SetOnFinished(OnFinish);
    }

    /**
     * Ons the finish.
     */
    void OnFinish()
    {
        gameObject.SetActive(false);
        // Destroys the object at once, so each instance displays only one message.
        DestroyImmediate(gameObject);
    }
}
