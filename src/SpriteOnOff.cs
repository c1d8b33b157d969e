/*
 * Switches a UI element among On, Off and None looks. Assigning state activates that state's
 * GameObject group and deactivates the other two, skipping null entries. Text and color go to the
 * optional per-state labels, and OnDestroy sets a flag that holders can read through IsDestroyed.
 */
using UnityEngine;


public class SpriteOnOff : MonoBehaviour 
{
    [SerializeField] private GameObject[] _uiOnImages;
    [SerializeField] private GameObject[] _uiOffImages;
    [SerializeField] private GameObject[] _uiNoneImages;

    [SerializeField] private UILabel uiOnLabels;
    [SerializeField] private UILabel uiOffLabels;
    [SerializeField] private UILabel uiNoneLabels;

    /// <summary>
    /// Starts as None, but no images are toggled until state is first assigned.
    /// </summary>
    private ButtonState _state = ButtonState.None;

    protected GameObject[] uiOnImages { get { return _uiOnImages; } }
    protected GameObject[] uiOffImages { get { return _uiOffImages; } }
    protected GameObject[] uiNoneImages { get { return _uiNoneImages; } }

    private bool isDestroyed = false;
    public bool IsDestroyed { get { return isDestroyed; } }

    public ButtonState state
    {
        get { return _state; }
        set
        {
            _state = value;

            // The other groups are turned off before the chosen group is turned on. An object
            // listed in both the chosen group and another group therefore ends up active.
            if (_state == ButtonState.On)
            {
                foreach (GameObject go in uiOffImages) SetImageActive(go, false);
                foreach (GameObject go in uiNoneImages) SetImageActive(go, false);
                foreach (GameObject go in uiOnImages) SetImageActive(go, true);
            }
            else if (_state == ButtonState.Off)
            {
                foreach (GameObject go in uiOnImages) SetImageActive(go, false);
                foreach (GameObject go in uiNoneImages) SetImageActive(go, false);
                foreach (GameObject go in uiOffImages) SetImageActive(go, true);
            }
            else
            {
                foreach (GameObject go in uiOnImages) SetImageActive(go, false);
                foreach (GameObject go in uiOffImages) SetImageActive(go, false);
                foreach (GameObject go in uiNoneImages) SetImageActive(go, true);
            }
        }
    }

    private void SetImageActive(GameObject go, bool active)
    {
        if (go == null) return;
        go.SetActive(active);
    }

    public void PlayTweenAtOn(bool isPlay)
    {
        // Records each On image's own active flag before the tween. When stopping (isPlay false),
        // it restores that flag, so stopping the tween does not change visibility.
        foreach (GameObject go in uiOnImages)
        {
            bool temp = go.activeSelf;
            AnimationUtil.PlayTween(go, isPlay);
            if (isPlay == false) go.gameObject.SetActive(temp);
        }
    }

    public void SetOnLabel(string str)
    {
        if(uiOnLabels != null)
        {
            uiOnLabels.text = str;
        }
    }


    public string GetOnLabel()
    {
        if (uiOnLabels == null)
            return null;
        return uiOnLabels.text;
    }


    /// <summary>
    /// Unlike the text setters, this has no null check, so the On label must be assigned before
    /// calling it.
    /// </summary>
    public void OnLabelActive(bool isActive)
    {
        uiOnLabels.gameObject.SetActive(isActive);
    }

    public void SetOffLabel(string str)
    {
        if (uiOffLabels != null)
        {
            uiOffLabels.text = str;
        }
    }

    public string GetOffLabel()
    {
        if (uiOffLabels == null)
            return null;
        return uiOffLabels.text;
    }

    public void OffLabelActive(bool isActive)
    {
        uiOffLabels.gameObject.SetActive(isActive);
    }

    public void SetNoneLabel(string str)
    {
        if (uiNoneLabels != null)
        {
            uiNoneLabels.text = str;
        }
    }

    /// <summary>
    /// Writes the same text to all three labels, so it shows whichever state is active.
    /// </summary>
    public void SetLabel(string str)
    {
        SetOnLabel(str);
        SetOffLabel(str);
        SetNoneLabel(str);
    }

    public void ColorOnLabel(Color color)
    {
        if(uiOnLabels != null)
        {
            uiOnLabels.color = color;
        }
    }

    /// <summary>
    /// Lets other code tell a destroyed component apart from one that is merely inactive.
    /// </summary>
    protected void OnDestroy()
    {
        isDestroyed = true;
    }
}
