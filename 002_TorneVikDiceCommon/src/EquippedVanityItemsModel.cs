using System;
using System.Collections.Generic;

using ProtoBuf;

using TorneVik.Common;

namespace TorneVik.Dice.Common
{
    [ProtoContract]
    public class EquippedVanityItemsModel
    {
        /// <summary>
        /// This one instance is shared by every model built from null, so writing into it changes
        /// all of them.
        /// </summary>
        private static readonly Dictionary<string, string> Empty = new Dictionary<string, string>();

        public EquippedVanityItemsModel()
        {
        }

        public EquippedVanityItemsModel(EquippedVanityItems vanityItems)
        {
            // A null source gives an empty map rather than a null Items.
            if (vanityItems == null)
            {
                Items = Empty;
            }
            else
            {
                // Sized to the source count, so it never has to grow while copying.
                Items = new Dictionary<string, string>(vanityItems.Items.Count);
                foreach (var item in vanityItems.Items)
                {
                    // The indexer is used, so a repeated key keeps the last value instead of
                    // throwing.
                    Items[item.Key] = item.Value.AsString();
                }
            }
        }


        /// <summary>
        /// Dictionary of all vanities the client has equipped.  Key is the grouping type from DiceMasterServer.Common.VanityType, value is the unique identifying key from the Dice Client.
        /// </summary>
        [ProtoMember(1)]
        public Dictionary<string, string> Items { get; set; }
    }
}
