// Stand-in for the UnbiasedTime plug-in (cheat-proof clock): here simply the machine's clock.
using System;

public class UnbiasedTime
{
	public static readonly UnbiasedTime Instance = new UnbiasedTime();

	public DateTime Now() { return DateTime.Now; }
}
