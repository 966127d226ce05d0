/*
 * Holds the data of one push notification: game and recipient ids, message type, texts and variant
 * ids for each platform, a silent flag and a free-form Params map. Uuid reads the
 * "NotificationGuid" entry from Params. It returns null when Params is null or has no such key.
 * ToString lists every field, Uuid included, for logging.
 */
using System.Collections.Generic;

namespace Dice.Client
{
	public class PushMessage
	{
		public string GameId { get; set; }
		public string Class { get; set; }
		public PushMessageType Type { get; set; }
		public int GameType { get; set; }
		public int RecipientId { get; set; }
		public string Text { get; set; }
		public string Timestamp { get; set; }
		public int PromoId { get; set; }
		public int PromoLaunchId { get; set; }

		public string AndroidText { get; set; }
		public string AndroidTitle { get; set; }
		public string IOsText { get; set; }
		public string PushId { get; set; }
		public int AndroidVariantId { get; set; }
		public int IOsVariantId { get; set; }
		public bool SilentNotification { get; set; }
		public Dictionary<string, object> Params { get; set; }

		/// <summary>
		/// Derived on each read, not stored. For example, Params holding "NotificationGuid" with a
		/// Guid value yields that Guid's ToString text.
		/// </summary>
		public string Uuid
		{
			get
			{
				string uuid = null;

				if (Params != null)
				{
					object uuidObj = null;
					if (Params.TryGetValue("NotificationGuid", out uuidObj))
					{
						uuid = uuidObj.ToString();
					}
				}
				return uuid;
			}
		}

		public override string ToString()
		{
			return string.Format("[PushMessage: GameId={0}, Class={1}, Type={2}, GameType={3}, RecipientId={4}, Text={5}, Timestamp={6}, PromoId={7}, PromoLaunchId={8}, AndroidText={9}, AndroidTitle={10}, IOsText={11}, PushId={12}, AndroidVariantId={13}, IOsVariantId={14}, SilentNotification={15}, Params={16}, Uuid={17}]", GameId, Class, Type, GameType, RecipientId, Text, Timestamp, PromoId, PromoLaunchId, AndroidText, AndroidTitle, IOsText, PushId, AndroidVariantId, IOsVariantId, SilentNotification, Params, Uuid);
		}
	}
}
