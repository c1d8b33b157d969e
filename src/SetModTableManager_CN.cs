/*
 * Inherits SetModTableManager unchanged, sharing its static instance and lookups.
 */
using UnityEngine;

public class SetModTableManager_CN : SetModTableManager
{
}
