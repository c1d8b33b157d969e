/*
 * Inherits all members of SystemHideTableManager without adding any.
 */
using UnityEngine;

public class SystemHideTableManager_CN : SystemHideTableManager  {
	
}
