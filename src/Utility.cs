/*
 * Local wall-clock time as whole milliseconds since DateTime's epoch, with sub-millisecond ticks
 * dropped.
 */
using System;

public class Utility
{
	public static long NowMilliseconds
	{
		get
		{
			return System.DateTime.Now.Ticks / System.TimeSpan.TicksPerMillisecond;
		}
	}
}
