/*
 * With [Flags], Before and After combine, and the value 3 means both.
 */
using System;

namespace SrpEngine.EasyButtons
{
	[Flags]
	public enum ButtonSpacing
	{
		None = 0,
		Before = 1 << 0,
		After = 1 << 1,
	}
}
