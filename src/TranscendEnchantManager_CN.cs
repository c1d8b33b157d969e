/*
 * Inherits all members of TranscendEnchantManager without adding any.
 */
using UnityEngine;

public class TranscendEnchantManager_CN : TranscendEnchantManager  {
	
}
