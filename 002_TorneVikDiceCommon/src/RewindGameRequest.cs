/*
 * Game mutation request that adds no fields beyond its base type.
 */
using TorneVik.Common;
using ProtoBuf;

namespace TorneVik.Dice.Common
{
	[ProtoContract]
	public class RewindGameRequest : MutateGameRequest
	{
	}
}
