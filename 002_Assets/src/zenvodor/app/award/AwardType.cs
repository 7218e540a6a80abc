/*
 * Describes an online-award message that pairs an award category with an operation, plus both
 * enums.
 */
using System.Runtime.InteropServices;

namespace zenvodor.app.award
{
	/// <summary>
	/// Pack = 1 removes padding, so the two int-sized enum fields occupy 8 bytes.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, Pack = 1)]
	public struct OnlineAwardsData2C
	{
		public OnlineType online_type;

		public OpOnlineAwardsType op_type;
	}

	public enum OnlineType
	{
		ONLINE_EVERYDAY_TYPE,
		ONLINE_VIP_TYPE,
		ONLINE_VACATION_TYPE,
		/// <summary>
		/// ONLINE_SIGN, kOnlineAward and kOnlineAwards all equal 0.
		/// </summary>
		ONLINE_SIGN = ONLINE_EVERYDAY_TYPE,
		kOnlineAward = ONLINE_EVERYDAY_TYPE,
		kOnlineAwards = ONLINE_EVERYDAY_TYPE,
		KVacationOnlineAwards = ONLINE_VACATION_TYPE
	}

	public enum OpOnlineAwardsType
	{
		OP_TYPE_ONLINE_UPDATA,
		OP_TYPE_ONLINE_ACCEPT_AWARDS,
		kOnlineAwards,
		KVacationOnlineAwards,
		/// <summary>
		/// OP_RECV_AWARDS and kRecvAck both equal 1.
		/// </summary>
		OP_RECV_AWARDS = OP_TYPE_ONLINE_ACCEPT_AWARDS,
		kRecvAck = OP_TYPE_ONLINE_ACCEPT_AWARDS
	}
}
