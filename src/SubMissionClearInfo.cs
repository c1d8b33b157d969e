/*
 * Plain serializable struct of five public fields; a default instance holds zero in every one of
 * them.
 */
using System;

[Serializable]
public struct SubMissionClearInfo
{
	public int limitLevel;

	public JobType jobType;

	public int characterID;

	public int limitPlayerID;

	public int needMinimumCharacters;
}
