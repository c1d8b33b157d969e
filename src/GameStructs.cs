/*
 * Plain mutable structs hold a move speed with a camera flag, spawn id and object type, and a
 * spotlight target's tile, object and screen position.
 */
using System;

public struct movestateinfo
{
    public float movespeed;
    public bool IsCamera;
}

public struct preserveSpawnData
{
    public int dataid;
    public StageObjectType stageObjType;
    public bool isMercenary;
}

[Serializable]
public struct spotlightTargetStruct
{
    public string tileName;
    public StageObjectType targetObjType;
    public int targetObjID;
    public string targetObjTag;
    public float targetScreenX;
    public float targetScreenY;
}
