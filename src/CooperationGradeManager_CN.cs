/*
 * Derives from CooperationGradeManager and adds no members of its own.
 */
using UnityEngine;

public class CooperationGradeManager_CN : CooperationGradeManager {

}
