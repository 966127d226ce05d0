using ProtoBuf;
using ProtoBuf.Meta;

namespace Dice.Client
{
	public sealed partial class Serializers : TypeModel
	{
	}
}
