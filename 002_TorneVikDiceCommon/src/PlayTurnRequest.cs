/*
 * Request to play a turn; rolls are held as nested arrays in memory but travel as one flat
 * protobuf array of five-roll groups.
 */
using ProtoBuf;
using System.Collections.Generic;

namespace TorneVik.Dice.Common
{
	[ProtoContract]
	public class PlayTurnRequest : MutateGameRequest
	{
		[ProtoMember(1)]
		public int TurnNumber { get; set; }

		/// <summary>
		/// Not serialized itself; RollsFlattened carries it on the wire.
		/// </summary>
		public Roll[][] Rolls { get; set; }

		[ProtoMember(2)]
		public Roll[] RollsFlattened
		{
			get
			{
				if (Rolls == null)
					return null;
				
				var list = new List<Roll>();
				foreach (var roll in Rolls)
					foreach (var r in roll)
						list.Add(r);

				return list.ToArray();
			}
			set
			{
				// Input of any other shape leaves Rolls unchanged; 10 values become Rolls[0] =
				// value[0..4] and Rolls[1] = value[5..9].
				if (value == null || value.Length == 0 || value.Length % 5 != 0)
					return;

				var length = value.Length / 5;
				Rolls = new Roll[length][];
				var index = 0;

				for (var i = 0; i < length; i++)
				{
					Rolls[i] = new Roll[5];
					for (var j = 0; j < 5; j++)
						Rolls[i][j] = value[index++];
				}
			}
		}

		[ProtoMember(3)]
		public int CategoryId { get; set; }

		[ProtoMember(4)] 
		public bool DisableRollValidation { get; set; }
		
		[ProtoMember(5)]
		public string StartContext { get; set; }
	}
}
