/*
 * Subclass of ShipyardDataManager that adds no members of its own.
 */
using UnityEngine;

public class ShipyardDataManager_CN : ShipyardDataManager
{
}
