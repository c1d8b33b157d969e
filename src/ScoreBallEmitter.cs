using UnityEngine;

public class ScoreBallEmitter : MonoBehaviour
{
}
