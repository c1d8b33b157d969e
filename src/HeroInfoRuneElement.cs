/*
 * An empty MonoBehaviour component type.
 */
using UnityEngine;

public class HeroInfoRuneElement : MonoBehaviour
{
}
