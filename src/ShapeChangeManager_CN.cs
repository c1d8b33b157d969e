/*
 * Inherits ShapeChangeManager unchanged, sharing its static instance and lookups.
 */
using UnityEngine;

public class ShapeChangeManager_CN : ShapeChangeManager
{
}
