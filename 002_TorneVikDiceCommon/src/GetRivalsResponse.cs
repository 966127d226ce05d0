/*
 * Protobuf-net contract carrying a list of UserInfo rivals; only the tagged property is
 * serialized, and it reads and writes the private list directly.
 */
using System.Collections.Generic;
using System.Diagnostics;
using ProtoBuf;
using TorneVik.Common;
using TorneVik.Dice.Common;

namespace TorneVik.Dice.Common
{
	[ProtoContract]
	[ProtobufGenericType(typeof(Response<>))]
	public class GetRivalsResponse
	{
		 [DebuggerBrowsable(DebuggerBrowsableState.Never)] private List<UserInfo> _rivals;

		 /// <summary>
		 /// Tag 1 identifies this list on the wire, so renumbering it breaks peers that use the
		 /// current layout.
		 /// </summary>
		 [ProtoMember(1)]
		 public List<UserInfo> Rivals
		 {
		 	get { return _rivals; }
		 	set { _rivals = value; }
		 }
	}
}
