/*
 * Extends the PvE game response with a list of completed achievements, stored under protobuf field
 * 201.
 */
using ProtoBuf;
using TorneVik.Common;

namespace TorneVik.Dice.Common
{
    [ProtoContract]
    [ProtobufGenericType(typeof(Response<>))]
    public class PvEMutateGameResponse : PvEGameResponse
    {
        private static readonly AchievementWithProgress[] EmptyAchievements = new AchievementWithProgress[0];
        private AchievementWithProgress[] _completedAchievements;

        [ProtoMember(201)]
        public AchievementWithProgress[] CompletedAchievements
        {
            // Never returns null: an unset or null-assigned field reads as one shared empty array,
            // so callers can iterate without checks.
            get => _completedAchievements ?? EmptyAchievements;
            set => _completedAchievements = value;
        }
    }
}
