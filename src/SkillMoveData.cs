/*
 * Plain mutable data holder grouping a move type, start and destination positions, and a tile
 * distance.
 */
using UnityEngine;

public class SkillMoveData
{
    public SkillMoveType type;
    public Vector3 startPos;
    public Vector3 destPos;
    public float tileDistance;
}
