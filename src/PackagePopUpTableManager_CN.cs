/*
 * Subclasses PackagePopUpTableManager without adding members, so it behaves exactly as its base.
 */
using pumpkin.db;
using pumpkin.db.ex;
using UnityEngine;

public class PackagePopUpTableManager_CN : PackagePopUpTableManager
{
}
