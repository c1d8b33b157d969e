/*
 * Empty component that adds nothing to PCDevelopeLogic, which is itself empty.
 */
using UnityEngine;

public class PCDevelopeMenu : PCDevelopeLogic
{
}
