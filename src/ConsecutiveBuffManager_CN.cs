/*
 * Declares no members; it only derives from ConsecutiveBuffManager.
 */
using UnityEngine;

public class ConsecutiveBuffManager_CN : ConsecutiveBuffManager {}
