/*
 * Switches a serialized array of GameObjects so that only the one at a chosen index is active;
 * null entries are skipped.
 */
using System;
using UnityEngine;

public class TypesOnOff : MonoBehaviour
{
	public TypesOnOff()
	{
	}

	public GameObject this[int index]
	{
		get
		{
			// Returns the raw array entry; an out-of-range index throws IndexOutOfRangeException.
			return this.uiTypesGroup[index];
		}
	}

	public void OnOnlyAtIndex(int index)
	{
		string text = string.Empty;
		for (int i = 0; i < this.uiTypesGroup.Length; i++)
		{
			if (!(this.uiTypesGroup[i] == null))
			{
				if (i == index)
				{
					this.uiTypesGroup[i].SetActive(true);
					text = this.uiTypesGroup[i].name;
				}
				else if (!text.Equals(this.uiTypesGroup[i].name))
				{
					this.uiTypesGroup[i].SetActive(false);
				}
			}
		}
	}

	[SerializeField]
	private GameObject[] uiTypesGroup;
}
