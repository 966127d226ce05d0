/*
 * Protobuf-net contract wrapping a list of RivalUserDto, serialized under tag 1.
 */
using System.Diagnostics;
using System.Collections.Generic;
using ProtoBuf;
using TorneVik.Common;

namespace TorneVik.Dice.Common.Rivalry
{
	[ProtoContract]
	[ProtobufGenericType(typeof(Response<>))]
	public class RivalsResponse
	{
		 [DebuggerBrowsable(DebuggerBrowsableState.Never)] private List<RivalUserDto> _rivals;

		 /// <summary>
		 /// This list holds RivalUserDto, unlike the UserInfo list in GetRivalsResponse.
		 /// </summary>
		 [ProtoMember(1)]
		 public List<RivalUserDto> Rivals
		 {
		 	get { return _rivals; }
		 	set { _rivals = value; }
		 }
	}
}
