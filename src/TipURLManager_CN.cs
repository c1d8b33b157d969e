/*
 * Inherits all members of TipURLManager without adding any.
 */
using UnityEngine;

public class TipURLManager_CN : TipURLManager  {
	
}
