/*
 * Derives from ContentsRewardTableManager and adds no members of its own.
 */
using UnityEngine;

public class ContentsRewardTableManager_CN : ContentsRewardTableManager {

}
