using UnityEngine;

public class CoocooBoxOpen : MonoBehaviour
{
}
