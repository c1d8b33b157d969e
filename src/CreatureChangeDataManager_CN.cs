/*
 * Derives from CreatureChangeDataManager and adds no members of its own.
 */
using UnityEngine;

public class CreatureChangeDataManager_CN : CreatureChangeDataManager {

}
