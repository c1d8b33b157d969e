/*
 * Inherits all members of TranscendOverTableManager without adding any.
 */
using UnityEngine;

public class TranscendOverTableManager_CN : TranscendOverTableManager  {
	
}
