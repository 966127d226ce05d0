/*
 * Declares Serializers, a protobuf-net TypeModel subclass, together with a static table of the
 * client's message classes: requests with their matching responses, game events, and shared types
 * such as SkillInfo. The table is keyed by each message's runtime Type. Every entry holds the
 * value 0, so it records which types are listed rather than assigning them distinct numbers. The
 * table is built once, when the class is first used, and is shared by every Serializers instance.
 * The parameterless constructor adds nothing beyond the base TypeModel setup.
 */
using Dice;
using Dice.Client.Builds;
using ProtoBuf.Meta;
using System;
using System.Collections.Generic;
using TorneVik.Common;
using TorneVik.Common.Protos;

using Protos = Dice.Client.Builds.Protos;
namespace Dice.Client
{
    public sealed partial class Serializers : TypeModel
    {
        /// <summary>
        /// Lookups match the exact Type object, so a subclass of a listed message finds no entry.
        /// Reading an unlisted type through the indexer throws KeyNotFoundException, while
        /// TryGetValue and ContainsKey simply report that it is absent. The collection initializer
        /// calls Add for each pair, so listing a type twice throws ArgumentException during static
        /// initialization. That error surfaces as a TypeInitializationException the first time
        /// Serializers is touched. Because every value is 0, the int cannot tell entries apart, and
        /// only the presence of a key carries information. The field is readonly, which fixes the
        /// reference, but the dictionary's contents can still be changed at run time.
        /// </summary>
        readonly static Dictionary<System.Type, int> knownTypes = new Dictionary<System.Type, int>()
        {
            {  typeof(Dice.Client.Builds.Protos.ClientEvent),  0},
            {  typeof(Dice.Client.Builds.Protos.ClientRequest),  0},
            {  typeof(Dice.Client.Builds.Protos.LogicEvent),  0},
            {  typeof(Dice.Client.Builds.Protos.LogicRequest),  0},
            {  typeof(Dice.Client.Builds.Protos.QueueEnterRequest),  0},
            {  typeof(Dice.Client.Builds.Protos.QueueEnterResponse),  0},
            {  typeof(Dice.Client.Builds.Protos.QueueLeaveRequest),  0},
            {  typeof(Dice.Client.Builds.Protos.QueueLeaveResponse),  0},
            {  typeof(Dice.Client.Builds.Protos.PostRollRequest),  0},
            {  typeof(Dice.Client.Builds.Protos.PostRollResponse),  0},
            {  typeof(Dice.Client.Builds.Protos.SetKeptRequest),  0},
            {  typeof(Dice.Client.Builds.Protos.SetKeptResponse),  0},
            {  typeof(Dice.Client.Builds.Protos.ToggleKeptDieRequest),  0},
            {  typeof(Dice.Client.Builds.Protos.ToggleKeptDieResponse),  0},
            {  typeof(Dice.Client.Builds.Protos.ZoneAssignmentRequest),  0},
            {  typeof(Dice.Client.Builds.Protos.ZoneAssignmentResponse),  0},
            {  typeof(Dice.Client.Builds.Protos.ChallengeActionRequest),  0},
            {  typeof(Dice.Client.Builds.Protos.ChallengeActionResponse),  0},
            {  typeof(Dice.Client.Builds.Protos.GetScoresRequest),  0},
            {  typeof(Dice.Client.Builds.Protos.GetScoresResponse),  0},
            {  typeof(Dice.Client.Builds.Protos.SetVolumeRequest),  0},
            {  typeof(Dice.Client.Builds.Protos.SetVolumeResponse),  0},
            {  typeof(Dice.Client.Builds.Protos.ProfileRequest),  0},
            {  typeof(Dice.Client.Builds.Protos.ProfileResponse),  0},
            {  typeof(Dice.Client.Builds.Protos.ResumeGameRequest),  0},
            {  typeof(Dice.Client.Builds.Protos.ResumeGameResponse),  0},
            {  typeof(Dice.Client.Builds.Protos.SkillInfoRequest),  0},
            {  typeof(Dice.Client.Builds.Protos.SkillInfoResponse),  0},
            {  typeof(Dice.Client.Builds.Protos.SkillInfo),  0},
            {  typeof(Dice.Client.Builds.Protos.BindSkillRequest),  0},
            {  typeof(Dice.Client.Builds.Protos.BindSkillResponse),  0},
            {  typeof(Dice.Client.Builds.Protos.DebugCheatRequest),  0},
            {  typeof(Dice.Client.Builds.Protos.DebugCheatResponse),  0},
            {  typeof(Dice.Client.Builds.Protos.SendTallyRequest),  0},
            {  typeof(Dice.Client.Builds.Protos.SendTallyResponse),  0},
            {  typeof(Dice.Client.Builds.Protos.BuyRequest),  0},
            {  typeof(Dice.Client.Builds.Protos.BuyResponse),  0},
            {  typeof(Dice.Client.Builds.Protos.SetFeatureRequest),  0},
            {  typeof(Dice.Client.Builds.Protos.SetFeatureResponse),  0},
            {  typeof(Dice.Client.Builds.Protos.RolledDiceEvent),  0},
            {  typeof(Dice.Client.Builds.Protos.DoNotHaveEnoughDiceEvent),  0},
            {  typeof(Dice.Client.Builds.Protos.WaitingForPlayerEvent),  0},
            {  typeof(Dice.Client.Builds.Protos.SetKeptEvent),  0},
            {  typeof(Dice.Client.Builds.Protos.ZoneAssignmentEvent),  0},
            {  typeof(Dice.Client.Builds.Protos.GameStartCountdownEvent),  0},
            {  typeof(Dice.Client.Builds.Protos.GameStartedEvent),  0},
            {  typeof(Dice.Client.Builds.Protos.PlayerHitEvent),  0},
            {  typeof(Dice.Client.Builds.Protos.ChallengeAssignmentEvent),  0},
            {  typeof(Dice.Client.Builds.Protos.ChallengeActionEvent),  0},
            {  typeof(Dice.Client.Builds.Protos.PlayerChallengeActionEvent),  0},
            {  typeof(Dice.Client.Builds.Protos.ChallengeStartedEvent),  0},
            {  typeof(Dice.Client.Builds.Protos.ExpectingRollEvent),  0},
            {  typeof(Dice.Client.Builds.Protos.FinalScoreEvent),  0},
            {  typeof(Dice.Client.Builds.Protos.OpponentLeftEvent),  0},
            {  typeof(Dice.Client.Builds.Protos.GameSetupEvent),  0},
            {  typeof(Dice.Client.Builds.Protos.VolumeEvent),  0},
            {  typeof(Dice.Client.Builds.Protos.GamePickEvent),  0},
            {  typeof(Dice.Client.Builds.Protos.PopUpMenuEvent),  0},
            {  typeof(Dice.Client.Builds.Protos.ResumeGameEvent),  0},
            {  typeof(Dice.Client.Builds.Protos.EscapeEvent),  0},
            {  typeof(Dice.Client.Builds.Protos.SkillInfoEvent),  0},
            {  typeof(Dice.Client.Builds.Protos.BindSkillEvent),  0},
            {  typeof(Dice.Client.Builds.Protos.DebugCheatEvent),  0},
            {  typeof(Dice.Client.Builds.Protos.TallyEvent),  0},
            {  typeof(Dice.Client.Builds.Protos.BuyEvent),  0},
            {  typeof(Dice.Client.Builds.Protos.MinmapTallyEvent),  0},
            {  typeof(Dice.Client.Builds.Protos.SetFeatureEvent),  0}
        };
        /// <summary>
        /// Only the base TypeModel constructor runs here. The static table is already filled before
        /// the first instance exists, because the type initializer completes before any constructor
        /// runs.
        /// </summary>
        public Serializers()
        {

        }
    }
}
