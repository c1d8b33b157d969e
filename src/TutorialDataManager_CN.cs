/*
 * Subclasses TutorialDataManager without adding or overriding any members.
 */
using UnityEngine;


public class TutorialDataManager_CN : TutorialDataManager 
{

}
