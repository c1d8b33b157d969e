using UnityEngine;

public class LordMasteryUpContainer : MonoBehaviour
{
}
