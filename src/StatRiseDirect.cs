using UnityEngine;

public class StatRiseDirect : MonoBehaviour
{
}
