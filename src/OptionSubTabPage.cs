using UnityEngine;

public class OptionSubTabPage : MonoBehaviour
{
}
