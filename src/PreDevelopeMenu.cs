/*
 * Empty menu component that derives from DevelopeMenuBase and adds no members.
 */
using UnityEngine;

public class PreDevelopeMenu : DevelopeMenuBase
{
}
