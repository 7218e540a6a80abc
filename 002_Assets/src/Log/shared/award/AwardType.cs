using System.Runtime.InteropServices;

namespace zenvodor.app.award
{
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
		ONLINE_VACATION_TYPE
	}

	public enum OpOnlineAwardsType
	{
		OP_TYPE_ONLINE_UPDATA,
		OP_TYPE_ONLINE_ACCEPT_AWARDS
	}
}
