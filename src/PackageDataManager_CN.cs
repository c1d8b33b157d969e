/*
 * Empty subclass of PackageDataManager that adds no members of its own.
 */
using UnityEngine;

public class PackageDataManager_CN : PackageDataManager
{
}
