/*
 * Serializable struct of three public int fields, ptA, ptB and ptY, all zero in a default
 * instance.
 */
using System;

[Serializable]
public struct TilePoint
{
	public int ptA;

	public int ptB;

	public int ptY;
}
