/*
 * Derives from ConvertTableManager and adds no members of its own.
 */
using UnityEngine;

public class ConvertTableManager_CN : ConvertTableManager {

}
