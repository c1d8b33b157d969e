/*
 * Recolors every widget in the widget array at once, either with a given color or with an entry of
 * the colors array. colorIndex must be within the colors array.
 */
using UnityEngine;

public class WidgetColor : MonoBehaviour
{
    [SerializeField] private UIWidget[] widget;
    [SerializeField] private Color[] colors;

	public WidgetColor() {}
	
	public void SetColor(Color color)
    {
        for (int i = 0; i < widget.Length; i++) {
            widget[i].color = color;
        }

    }

    public void SetColor(int colorIndex)
    {
        for (int i = 0; i < widget.Length; i++) {
            widget[i].color = colors[colorIndex];
        }
    }

}
