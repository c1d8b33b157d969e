/*
 * Groups one dialogue line's character, face sprite, colour, text, voice path and placement.
 */
using UnityEngine;
/// <summary>
/// A struct, so each assignment copies all ten fields, Vector3 and Color included.
/// </summary>
public struct DialogContentData
{
	public int CreatureID;
	public GameCampType camptype;
	public string spriteName;
	public string faceName;
	public Vector3 facePosition;
	public Color spriteColor;
	public string strText;
	public string strChrName;
	public byte position;
	public string strVoicePath;
}
