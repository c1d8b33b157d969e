/*
 * Inherits all members of TranscendTableManager without adding any.
 */
using UnityEngine;

public class TranscendTableManager_CN : TranscendTableManager  {
	
}
