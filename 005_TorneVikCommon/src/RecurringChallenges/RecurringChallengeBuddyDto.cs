using ProtoBuf;

namespace TorneVik.Common.RecurringChallenges
{
	/// <summary>
	/// A buddy taking part in a recurring challenge, and their progress in it.
	/// </summary>
	[ProtoContract]
	public class RecurringChallengeBuddyDto
	{
		[ProtoMember(1)]
		public UserInfo User { get; set; }

		[ProtoMember(2)]
		public int Progress { get; set; }
	}
}
