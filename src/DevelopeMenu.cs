/*
 * Empty menu component; it only inherits DevelopeMenuBase's static showDevelopeMenu switch.
 */
using UnityEngine;

public class DevelopeMenu : DevelopeMenuBase
{
}
