using UnityEngine;

public class BoardContent : MonoBehaviour
{
}
