/*
 * Abstract base whose static showDevelopeMenu flag is shared by every derived menu.
 */
using UnityEngine;




public abstract class DevelopeMenuBase : MonoBehaviour
{
	//전역설정
	public static bool showDevelopeMenu = false;
}
