/*
 * Protobuf response carrying an array of PvE game states together with the completed achievements.
 */
using ProtoBuf;
using TorneVik.Common;

namespace TorneVik.Dice.Common
{
    [ProtoContract]
    [ProtobufGenericType(typeof(Response<>))]
    public class PvEPlayTurnResponse
    {
        private static readonly AchievementWithProgress[] EmptyAchievements = new AchievementWithProgress[0];
        private AchievementWithProgress[] _completedAchievements;

        [ProtoMember(1)]
        public PvEGameStateModel[] States { get; set; }

        [ProtoMember(2)]
        public AchievementWithProgress[] CompletedAchievements
        {
            // Falls back to the shared empty array, so reads never yield null.
            get => _completedAchievements ?? EmptyAchievements;
            set => _completedAchievements = value;
        }
    }
}
