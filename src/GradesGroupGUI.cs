using UnityEngine;

/// <summary>
/// A row of grade marks: as many marks show as the grade.
/// </summary>
public class GradesGroupGUI : MonoBehaviour
{
#pragma warning disable 649
	[SerializeField] private GameObject[] uiGradeMarks;
#pragma warning restore 649

	public void UpdateDisplay(int grade)
	{
		gameObject.SetActive(true);
		for (int i = 0; i < uiGradeMarks.Length; ++i)
			uiGradeMarks[i].SetActive(i < grade);
	}
}
