/*
 * Grows an input field's background sprites and collider as its label wraps onto more lines. Awake
 * switches the label to ResizeHeight, records each background sprite's starting height and
 * subscribes OnInputValueChanged to onChange, and OnDestroy unsubscribes it.
 */
using System.Collections.Generic;
using UnityEngine;

[RequireComponent(typeof(UIInput))]
public class InputAutoResizer : MonoBehaviour
{
	[SerializeField] private GameObject[] refGameObjectsForColliderResize = null;
	[SerializeField] private UISprite[] uiBackgroundImages = null;
	
	private UIInput uiInput;
	private Dictionary<UISprite, int> _bgImageSnapshotDic = new Dictionary<UISprite, int>();

	void Awake()
	{
		uiInput = gameObject.GetComponent<UIInput>();
		if ( uiInput != null && uiInput.label != null )
		{
			uiInput.label.overflowMethod = UILabel.Overflow.ResizeHeight;
			EventDelegate.Add(uiInput.onChange, OnInputValueChanged);
		}
		if ( uiBackgroundImages != null )
		{
			foreach ( UISprite uiSprite in uiBackgroundImages )
			{
				// Each sprite may appear only once, since Dictionary.Add throws on a duplicate
				// key.
				_bgImageSnapshotDic.Add(uiSprite, uiSprite.height);
			}
		}
	}

	void OnDestroy()
	{
		if ( uiInput != null )
		{
			EventDelegate.Remove(uiInput.onChange, OnInputValueChanged);
		}
	}

	void OnInputValueChanged()
	{
		if ( uiBackgroundImages != null )
		{
			// Extra height beyond one line of text; e.g. fontSize 24 and a label height of 72 add
			// 48 to every recorded height.
			int addHeight = (uiInput.label.height - uiInput.label.fontSize);
			foreach ( UISprite uiSprite in uiBackgroundImages )
			{
				uiSprite.height = _bgImageSnapshotDic[uiSprite] + addHeight;
			}
		}
		
		/// NGUI에서는 현재 지원하지 않네.
		// collider 조절
		BoxCollider boxCollider = uiInput.collider as BoxCollider;
		if ( boxCollider != null )
		{
			Bounds newBounds = new Bounds(Vector3.zero, Vector3.zero);
			if ( refGameObjectsForColliderResize != null )
			{
				foreach ( GameObject go in refGameObjectsForColliderResize )
				{
					// The first widget's bounds replace the zero-size start, because encapsulating
					// into it would also stretch the bounds to include the origin.
					if ( newBounds.size == Vector3.zero )
						newBounds = NGUIMath.CalculateRelativeWidgetBounds(uiInput.transform, go.transform);
					else
						newBounds.Encapsulate(NGUIMath.CalculateRelativeWidgetBounds(uiInput.transform, go.transform));
				}
			}
			boxCollider.center = newBounds.center;
			boxCollider.size = new Vector3(newBounds.size.x, newBounds.size.y, 0);
		}
	}
}
