/*
 * Plain data holder: event code, start and end dates, tick span.
 */
using System;

public class GameEventInfoBase { 

	public int eventCode;

	public DateTime startDay;
	public DateTime endDay;

	public long endToStartTicks;

	public GameEventInfoBase() {}
}
