/*
 * Subclasses VideoDataManager without adding or overriding any members.
 */
using UnityEngine;


public class VideoDataManager_CN : VideoDataManager 
{

}
