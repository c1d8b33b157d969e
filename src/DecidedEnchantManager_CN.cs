/*
 * Adds no members; its static lookups and singleton are those of DecidedEnchantManager.
 */
using UnityEngine;

public class DecidedEnchantManager_CN : DecidedEnchantManager {
}
