/*
 * Builds a new MarqueeModel by assigning each listed property from the original, so setting a
 * property on the copy leaves the original's property unchanged.
 */
using TorneVik.Common;
using UnityEngine;

namespace Dice.Client
{
    public static class MarqueeModelExtensions
    {
        /// <summary>
        /// A null orig throws NullReferenceException on the first property read, because an
        /// extension method can still be called on a null receiver.
        /// </summary>
        public static MarqueeModel Clone(this MarqueeModel orig)
        {
            return new MarqueeModel
            {
                BannerBackground = orig.BannerBackground,
                ButtonText = orig.ButtonText,
                Category = orig.Category,
                DeepLinkUrl = orig.DeepLinkUrl,
                DurationSeconds = orig.DurationSeconds,
                EndTime = orig.EndTime,
                HideDuration = orig.HideDuration,
                IconUrl = orig.IconUrl,
                Id = orig.Id,
                Rewards = orig.Rewards,
                StartTime = orig.StartTime,
                Metadata = orig.Metadata,
                Order = orig.Order,
                Subtitle = orig.Subtitle,
                Title = orig.Title
            };
        }
    }
}
