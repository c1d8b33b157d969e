/*
 * Inherits all of SetItemDescManager unchanged, including its static instance.
 */
using UnityEngine;

public class SetItemDescManager_CN : SetItemDescManager
{
}
