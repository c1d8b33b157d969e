/*
 * Empty MonoBehaviour with no members; PCDevelopeMenu derives from it.
 */
using UnityEngine;

public class PCDevelopeLogic : MonoBehaviour
{
}
