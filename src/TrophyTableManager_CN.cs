/*
 * Subclasses TrophyTableManager without adding or overriding any members.
 */
using UnityEngine;


public class TrophyTableManager_CN : TrophyTableManager 
{

}
