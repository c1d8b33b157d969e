/*
 * A MonoBehaviour type with no fields or methods declared.
 */
using UnityEngine;

public class WorldDungeonListItem : MonoBehaviour
{
}
