/*
 * Game mutation request with no fields beyond its MutateGameRequest base.
 */
using ProtoBuf;

namespace TorneVik.Dice.Common
{
    [ProtoContract]
    public class FinalizeGameRequest : MutateGameRequest
    {
        
    }

    
}
