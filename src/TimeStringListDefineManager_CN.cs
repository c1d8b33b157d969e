/*
 * Inherits all members of TimeStringListDefineManager without adding any.
 */
using UnityEngine;

public class TimeStringListDefineManager_CN : TimeStringListDefineManager  {
	
}
