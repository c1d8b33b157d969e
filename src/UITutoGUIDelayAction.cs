/*
 * Adds nothing to DelayAction; it only gives it a tutorial GUI action type.
 */
using UnityEngine;

public class UITutoGUIDelayAction : DelayAction
{
    public UITutoGUIDelayAction() { }

}
