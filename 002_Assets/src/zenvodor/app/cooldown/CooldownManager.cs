/*
 * Cooldown flags combine bitwise; type numbering starts at 1, so CDT_DAILY_RET is 2.
 */
using System;

namespace zenvodor.app.cooldown
{
	[Flags]
	public enum CooldownFlags
	{
		CDF_NONE = 0,
		CDF_NEEDSAVE = 1,
		CDF_NEEDSENDTOCLIENT = 2
	}

	public enum CooldownType
	{
		CDT_NORMAL = 1,
		CDT_DAILY_RET
	}
}
