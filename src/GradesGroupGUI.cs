using UnityEngine;

/// <summary>
/// A row of grade marks: as many marks show as the grade.
/// </summary>
public class GradesGroupGUI : MonoBehaviour
{
	[SerializeField]
	private GameObject[] uiGradeMarks;

	public void UpdateDisplay(int grade)
	{
		gameObject.SetActive(true);
		for (int i = 0; i < uiGradeMarks.Length; ++i)
			uiGradeMarks[i].SetActive(i < grade);
	}
}
