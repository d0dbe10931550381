/*
 * Error codes whose Description text Util.GetDescription returns; 1 and 2 have no member.
 */
using System.ComponentModel;

namespace ZalreLia.ReedemRewardAPI
{
	public enum Error
	{
		[Description("Network not available or request failed")]
		E000 = 0,
		[Description("Reward already collected")]
		E003 = 3
	}
}
