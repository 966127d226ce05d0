/*
 * Carries a theme's three background colors, kept as strings, in a protobuf-net contract.
 */
using ProtoBuf;
namespace TorneVik.Dice.Common
{
	[ProtoContract]
	public class MasterThemeModel
	{
		[ProtoMember(1)]
		public string BackgroundTopColor {get; set;}
		[ProtoMember(2)]
		public string BackgroundBottomColor {get; set;}
		[ProtoMember(3)]
		public string BackgroundStrokeColor {get; set;}
	}
}
