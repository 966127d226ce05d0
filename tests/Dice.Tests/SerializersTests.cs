/*
 * Round-trips protocol messages through the client's protobuf TypeModel to check that responses,
 * nested game state and errors survive serialization. One static model is loaded once and shared
 * by every test through RoundTrip.
 */
using System.Collections.Generic;
using System.IO;
using ProtoBuf.Meta;
using TorneVik.Common;
using TorneVik.Dice.Common;
using Xunit;

namespace Dice.Tests
{
    public class SerializersTests
    {
        // Loaded by assembly and type name, as Bootstrap.Awake does.
        static readonly TypeModel Model = (TypeModel)System.Activator.CreateInstance("Dice.Client.Serializers", "Dice.Client.Serializers").Unwrap();

        /// <summary>
        /// Writes the value into a memory stream and reads it back as the same type T.
        /// </summary>
        static T RoundTrip<T>(T value)
        {
            var stream = new MemoryStream();
            Model.Serialize(stream, value);
            // Rewinding is required, because reading from the end of the stream would find no data
            // to deserialize.
            stream.Position = 0;
            return (T)Model.Deserialize(stream, null, typeof(T));
        }

        [Fact]
        public void LoginResponseRoundTrips()
        {
            var sent = Response.Success(new UserLoginResponse { Id = 42, Name = "guest42", Email = "g@example.org", FirstLoginForGame = true });

            var read = RoundTrip(sent);

            Assert.True(read.IsSuccess);
            Assert.Equal(42, read.Data.Id);
            Assert.Equal("guest42", read.Data.Name);
            Assert.Equal("g@example.org", read.Data.Email);
            Assert.True(read.Data.FirstLoginForGame);
        }

        [Fact]
        public void GameWithPlayersRollsAndCategoriesRoundTrips()
        {
            // GameBoard mixes negative and positive entries and Rolls is a list of lists, so the
            // test covers arrays, nesting and a bool left at its default.
            var state = new ClientGameState
            {
                TurnCount = 3,
                GameBoard = new[] { 3, -1, 9, -1, -1, -1, -1, -1, -1, -1, -1, -1, 25 },
                Rolls = new List<List<Roll>> { new List<Roll> { new Roll { Die = 5, Kept = true }, new Roll { Die = 2 } } }
            };
            var game = new GameDto
            {
                GameId = "g1",
                CurrentPlayerId = 7,
                Status = GameStatus.InProgress,
                Player1 = new PlayerDto { UserId = 7, Name = "ann", Score = 37, State = state },
                Player2 = new PlayerDto { UserId = 8, Name = "bob", Score = 12 }
            };

            var read = RoundTrip(Response.Success(new GameGetResponse { Game = game, BonusRollCount = 2 })).Data;

            Assert.Equal("g1", read.Game.GameId);
            Assert.Equal(GameStatus.InProgress, read.Game.Status);
            Assert.Equal(2, read.BonusRollCount);
            Assert.Equal("bob", read.Game.Player2.Name);
            Assert.Equal(37, read.Game.Player1.Score);
            // Assert.Equal compares the two int arrays element by element, not by reference.
            Assert.Equal(state.GameBoard, read.Game.Player1.State.GameBoard);
            Assert.Equal(5, read.Game.Player1.State.Rolls[0][0].Die);
            Assert.True(read.Game.Player1.State.Rolls[0][0].Kept);
            Assert.False(read.Game.Player1.State.Rolls[0][1].Kept);
        }

        [Fact]
        public void FailedResponseKeepsItsError()
        {
            var read = RoundTrip(Response.Failure<GameGetResponse>(new Error(1002, "Game not found")));

            Assert.False(read.IsSuccess);
            // A failure carries no payload, so Data comes back null while the error code survives.
            Assert.Null(read.Data);
            Assert.Equal(1002, read.Error.ErrorCode);
            // The non-generic Failure overload must also read back as unsuccessful.
            Assert.False(RoundTrip(Response.Failure(new Error(1002, "Game not found"))).IsSuccess);
        }
    }
}
